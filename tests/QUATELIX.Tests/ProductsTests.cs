/*
 * Drives the products dialog and the product edit form through their event handlers on fresh test
 * databases. The tests then check what the dialog lists, the messages shown, and rows in Products,
 * Updates and CompositeProducts. Products opens the dialog from MainForm, Open pairs a handler
 * click with Expect handlers for the dialogs it shows, On selects a product and clicks a button,
 * and AddLinked adds a product of cbType index 1 or 2 with checked links. The last tests call
 * FSProduct directly on an open connection.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QUATELIXMgr;
using Xunit;

namespace QUATELIX.Tests
{
    public class ProductsTests
    {
        /// <summary>
        /// Calls handler on owner and hands the dialogs it opens to next in turn. A handler that
        /// opens a dialog itself goes through Open again, because the timer of an Expect does not
        /// tick while one of its handlers runs.
        /// </summary>
        static List<string> Open(Form owner, string handler, params Action<Form>[] next)
        {
            // The handlers are registered before the click, so they are in place when the dialogs
            // open.
            List<string> shown = TestUtil.Expect(next);
            TestUtil.Click(owner, handler);
            return shown;
        }

        /// <summary>Opens Queries > Products on db and hands the dialog to products.</summary>
        static void Products(string db, Action<Form> products)
        {
            using (MainForm form = new MainForm())
            {
                form.DbName = db;
                form.Show();
                // LeftOpen returning 0 means the products dialog and every form opened from it
                // were closed.
                Assert.Equal(0, TestUtil.LeftOpen(() => Open(form, "productsToolStripMenuItem_Click", products)));
            }
        }

        static ListViewItem Item(Form dlg, string id)
        {
            // Each list item's Tag holds its FSProduct; First throws if id is not listed.
            return TestUtil.Get<ListView>(dlg, "listProducts").Items.Cast<ListViewItem>().First(i => ((FSProduct)i.Tag).productId == id);
        }

        static string[] Checked(Form dlg)
        {
            return TestUtil.Get<ListView>(dlg, "listProducts").Items.Cast<ListViewItem>().Where(i => i.Checked).Select(i => ((FSProduct)i.Tag).productId).ToArray();
        }

        /// <summary>Selects id in the products dialog and clicks button, then closes it.</summary>
        static List<string> On(string db, string id, string button, params Action<Form>[] next)
        {
            List<string> shown = null;
            // shown is set inside the callback, so it stays null if the dialog never reaches it.
            Products(db, f => { Item(f, id).Selected = true; shown = Open(f, button, next); f.Close(); });
            return shown;
        }

        static void Fill(Form dlg, string id, string name, int type)
        {
            TestUtil.Get<TextBox>(dlg, "txtProductID").Text = id;
            // The code is id + "-100" and updates are 6 months; for id NEW these come back as
            // "NEW-100|New product|6".
            TestUtil.Get<TextBox>(dlg, "txtProductCode").Text = id + "-100";
            TestUtil.Get<TextBox>(dlg, "txtProductName").Text = name;
            TestUtil.Get<NumericUpDown>(dlg, "spinUpdates").Value = 6;
            TestUtil.Get<ComboBox>(dlg, "cbType").SelectedIndex = type;
            // Setting SelectedIndex in code does not raise SelectionChangeCommitted, so its
            // handler is called directly.
            TestUtil.Click(dlg, "cbType_SelectionChangeCommitted");
        }

        static string Links(string db, string sql)
        {
            // The sql must name its column x. The values come back sorted and comma-joined, such
            // as "EDTU,VWR", or null when there are no rows.
            return (string)TestUtil.Scalar(db, "SELECT group_concat(x, ',') FROM (" + sql + " ORDER BY x)");
        }

        [Fact]
        public void ListsEveryProduct()
        {
            string[] ids = null;
            Products(TestUtil.CreateDb(), f =>
            {
                ids = TestUtil.Get<ListView>(f, "listProducts").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                f.Close();
            });
            // These are the four products CreateDb seeds.
            Assert.Equal(new[] { "EDT", "EDTU", "STE", "VWR" }, ids);
        }

        [Fact]
        public void AddsRegularProduct()
        {
            string db = TestUtil.CreateDb();
            int listed = 0;
            Products(db, f =>
            {
                Open(f, "btnAdd_Click", e => { Fill(e, "NEW", "New product", 0); TestUtil.Click(e, "btnSave_Click"); });
                listed = TestUtil.Get<ListView>(f, "listProducts").Items.Count;
                f.Close();
            });
            // The four seeded products plus NEW make 5.
            Assert.Equal(5, listed);
            Assert.Equal("NEW-100|New product|6", TestUtil.Scalar(db, "SELECT ProductCode||'|'||ProductName||'|'||MonthsUpdates FROM Products WHERE ProductID='NEW'"));
            // A regular product gets no update or bundle links, so the sum is 0.
            Assert.Equal(0L, TestUtil.Scalar(db, "SELECT (SELECT COUNT(*) FROM Updates WHERE UpdateID='NEW')+(SELECT COUNT(*) FROM CompositeProducts WHERE ProductID='NEW')"));
        }

        /// <summary>
        /// Adds a product of type 1 or 2 to db, saving first with nothing checked and then with
        /// check checked in that order; returns what the first save showed.
        /// </summary>
        static List<string> AddLinked(string db, string id, int type, params string[] check)
        {
            List<string> shown = null;
            Products(db, f =>
            {
                Open(f, "btnAdd_Click", e =>
                {
                    Fill(e, id, id + " product", type);
                    // The first save has nothing checked and shows a message. That message is
                    // closed, and its record is returned.
                    shown = Open(e, "btnSave_Click", m => m.Close());
                    foreach (string c in check)
                        Item(e, c).Checked = true;
                    TestUtil.Click(e, "btnSave_Click");
                });
                f.Close();
            });
            return shown;
        }

        [Fact]
        public void AddsUpdateOfExactlyOneProduct()
        {
            string db = TestUtil.CreateDb();
            // Checking a second product unchecks the first, so the save goes through with one.
            Assert.Equal(new[] { "|" + Messages.One_Update_Not_Checked }, AddLinked(db, "VWRU", 1, "EDT", "VWR"));
            // Only VWR, the last one checked, is stored as the product updated.
            Assert.Equal("VWR", Links(db, "SELECT ProductUpdated x FROM Updates WHERE UpdateID='VWRU'"));
        }

        [Fact]
        public void AddsBundleOfCheckedProducts()
        {
            string db = TestUtil.CreateDb();
            // A bundle keeps every product checked, here EDTU and VWR.
            Assert.Equal(new[] { "|" + Messages.Bundle_Items_Not_Checked }, AddLinked(db, "BIG", 2, "EDTU", "VWR"));
            Assert.Equal("EDTU,VWR", Links(db, "SELECT IncludedProduct x FROM CompositeProducts WHERE ProductID='BIG'"));
        }

        [Fact]
        public void EditOpensStoredLinksCheckedAndSavingReplacesThem()
        {
            string db = TestUtil.CreateDb();
            string[] update = null, bundle = null;
            int regular = -1;
            // The update is opened by double-click, as the list offers.
            Products(db, f =>
            {
                Item(f, "EDTU").Selected = true;
                // The handler is registered first: the update opens with its stored link checked,
                // and then VWR is checked and saved.
                TestUtil.Expect(e => { update = Checked(e); Item(e, "VWR").Checked = true; TestUtil.Click(e, "btnSave_Click"); });
                // OnDoubleClick is protected, so reflection raises the ListView's DoubleClick as a
                // user double-click would.
                typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(TestUtil.Get<ListView>(f, "listProducts"), new object[] { EventArgs.Empty });
                f.Close();
            });
            On(db, "STE", "btnEdit_Click",
                e => { bundle = Checked(e); Item(e, "VWR").Checked = false; Item(e, "EDTU").Checked = true; TestUtil.Click(e, "btnSave_Click"); });
            On(db, "VWR", "btnEdit_Click", e =>
            {
                // Reading the type index of VWR shows 0 for a regular product.
                regular = TestUtil.Get<ComboBox>(e, "cbType").SelectedIndex;
                TestUtil.Get<TextBox>(e, "txtProductName").Text = "Viewer Pro";
                TestUtil.Get<NumericUpDown>(e, "spinUpdates").Value = 3;
                TestUtil.Click(e, "btnSave_Click");
            });

            Assert.Equal(new[] { "EDT" }, update);
            Assert.Equal("VWR", Links(db, "SELECT ProductUpdated x FROM Updates WHERE UpdateID='EDTU'"));

            // A product read with its update links opens with the same one checked, and saving
            // replaces that link.
            using (SQLiteConnection conn = TestUtil.Open(db))
            using (FormEditProduct e = new FormEditProduct { sqlconn = conn, product = FSProduct.FindProductInfo("EDTU", conn) })
            {
                e.Show();
                // This edit form is shown before its checked items are read.
                update = Checked(e);
                Item(e, "EDT").Checked = true;
                TestUtil.Click(e, "btnSave_Click");
            }
            // VWR is the update link stored by the double-click edit above.
            Assert.Equal(new[] { "VWR" }, update);
            Assert.Equal("EDT", Links(db, "SELECT ProductUpdated x FROM Updates WHERE UpdateID='EDTU'"));
            Assert.Equal(new[] { "EDT", "VWR" }, bundle);
            Assert.Equal("EDT,EDTU", Links(db, "SELECT IncludedProduct x FROM CompositeProducts WHERE ProductID='STE'"));
            Assert.Equal(0, regular);
            Assert.Equal("Viewer Pro|3", TestUtil.Scalar(db, "SELECT ProductName||'|'||MonthsUpdates FROM Products WHERE ProductID='VWR'"));
        }

        [Fact]
        public void DeletesProductWithoutPurchasesAndRefusesOneWithPurchases()
        {
            string db = TestUtil.CreateDb();
            // OLD has no purchases, so its delete goes through without a message.
            TestUtil.Scalar(db, "INSERT INTO Products VALUES ('OLD','OLD-100','Old',0)");
            int listed = 0;
            Products(db, f => { Item(f, "OLD").Selected = true; TestUtil.Click(f, "btnDelete_Click"); listed = TestUtil.Get<ListView>(f, "listProducts").Items.Count; f.Close(); });
            List<string> shown = On(db, "EDT", "btnDelete_Click", m => m.Close());
            // Five listed products minus the deleted OLD leave 4.
            Assert.Equal(4, listed);
            Assert.Equal(0L, TestUtil.Scalar(db, "SELECT COUNT(*) FROM Products WHERE ProductID='OLD'"));
            // EDT has purchases, so its delete is refused with this message and its row stays.
            Assert.Equal(new[] { "|" + Messages.Prod_Delete_Error }, shown);
            Assert.Equal(1L, TestUtil.Scalar(db, "SELECT COUNT(*) FROM Products WHERE ProductID='EDT'"));
        }

        [Fact]
        public void FindPurchasesListsNeitherUpdatesNorBundles()
        {
            string db = TestUtil.CreateDb();
            AddLinked(db, "NEWU", 1, "EDT");
            AddLinked(db, "NEWB", 2, "VWR");
            using (SQLiteConnection conn = TestUtil.Open(db))
            {
                // GetProducts with both flags false gives "id - name" strings for EDT and VWR
                // only. GetProductList with the first flag adds updates, and with the second adds
                // bundles.
                Assert.Equal(new[] { "EDT - Editor", "VWR - Viewer" }, FSProduct.GetProducts(conn, false, false));
                Assert.Equal(new[] { "EDT", "EDTU", "NEWU", "VWR" }, FSProduct.GetProductList(conn, true, false).Select(p => p.productId));
                Assert.Equal(new[] { "EDT", "NEWB", "STE", "VWR" }, FSProduct.GetProductList(conn, false, true).Select(p => p.productId));
            }
        }

        [Fact]
        public void DeleteIsRefusedWhilePurchasedAndRemovesOnlyTheProductsOwnLinks()
        {
            string db = TestUtil.CreateDb();
            using (SQLiteConnection conn = TestUtil.Open(db))
            {
                // Both deletes are refused while purchases remain, so all 3 seeded links (EDTU's
                // update link and STE's two items) remain.
                Assert.False(FSProduct.FindProductInfo("STE", conn).Delete(conn));
                Assert.False(FSProduct.FindProductInfo("EDTU", conn).Delete(conn));
                Assert.Equal(3L, TestUtil.Scalar(db, "SELECT (SELECT COUNT(*) FROM Updates)+(SELECT COUNT(*) FROM CompositeProducts)"));
                new SQLiteCommand("DELETE FROM Purchases WHERE ProductID='EDTU'", conn).ExecuteNonQuery();
                // Once EDTU's purchases are gone its delete succeeds. Only EDTU's own update link
                // goes, and STE's bundle items are left.
                Assert.True(FSProduct.FindProductInfo("EDTU", conn).Delete(conn));
                Assert.Equal("EDT,STE,VWR", Links(db, "SELECT ProductID x FROM Products"));
                Assert.Equal(0L, TestUtil.Scalar(db, "SELECT COUNT(*) FROM Updates"));
                Assert.Equal("EDT,VWR", Links(db, "SELECT IncludedProduct x FROM CompositeProducts WHERE ProductID='STE'"));
            }
        }
    }
}

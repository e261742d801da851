/*
 * Drives the import tab of MainForm. The tests write tab-separated lines to a temporary file and
 * set the preview and error options. They answer each dialog the import opens with handlers
 * registered through TestUtil.Expect, and then count rows in the database. Line builds lines in
 * the default column order. Import wraps a run: it holds the file open for shared reading,
 * requires that no form is left open, and requires that the last form seen is the completion
 * message. Later tests rearrange the column lists by button and through the drag-drop handlers,
 * and the last two call FSCustomer's comparison and FSUtils.SplitQuoted directly.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using QUATELIXMgr;
using Xunit;

namespace QUATELIX.Tests
{
    /// <summary>
    /// The import tab run as the program joins it: btnImport_Click reads a file in lvColumns'
    /// order with the default separator, and the dialogs are answered as a user would.
    /// </summary>
    public class ImportTests
    {
        /// <summary>
        /// Reusable answers for Import's list: close a dialog, or invoke its add-new, OK or save
        /// handler by name.
        /// </summary>
        static readonly Action<Form> Close = f => f.Close();
        static readonly Action<Form> AddNew = f => TestUtil.Click(f, "btnAddNew_Click");
        static readonly Action<Form> Ok = f => TestUtil.Click(f, "btnOK_Click");
        static readonly Action<Form> Save = f => TestUtil.Click(f, "btnSave_Click");

        /// <summary>A line in the default column order (ImportColumns).</summary>
        static string Line(string product, string date, string first, string last, string address, string city,
            string state, string zip, string country, string email, string phone)
        {
            // Seventeen tab-separated fields. The empty ones are columns these tests leave blank,
            // so each value's position must match the default column order.
            return string.Join("\t", product, date, "", first, last, "", address, "", city, state, zip, country,
                email, phone, "1", "20", "");
        }

        static string John(string product, string date, string phone = "217-555-0101")
        {
            // The customer stored as CustomerID 1 in the test database, as the later counts on
            // that id show; the phone can be varied to test the phone merge.
            return Line(product, date, "John", "Smith", "12 Main St", "Springfield", "IL", "62701", "US",
                "john.smith@example.com", phone);
        }

        /// <summary>
        /// The caller supplies the database, so it can still count rows after the form is disposed.
        /// </summary>
        static MainForm Start(string db)
        {
            MainForm form = new MainForm();
            form.DbName = db;
            form.Show();
            return form;
        }

        static List<string> Import(MainForm form, bool previewAll, bool dispErrors, string[] lines, params Action<Form>[] answers)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            File.WriteAllLines(path, lines);
            // ImportFile is set on the form directly, so no file dialog is needed.
            TestUtil.Set(form, "ImportFile", path);
            TestUtil.Get<CheckBox>(form, "chkPreviewAll").Checked = previewAll;
            TestUtil.Get<CheckBox>(form, "chkDispErrors").Checked = dispErrors;
            // Answers are registered before the click; seen collects the text of each form in the
            // order the forms open.
            List<string> seen = TestUtil.Expect(answers);
            // The file stays open for reading elsewhere, as in a viewer, while it is imported.
            using (new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // Zero forms left open means every dialog the import opened was answered.
                Assert.Equal(0, TestUtil.LeftOpen(() => TestUtil.Click(form, "btnImport_Click")));
            }
            // The final form must be the completion message, whose text ends with Import_Complete.
            Assert.EndsWith(QUATELIXMgr.Resources.Messages.Import_Complete, seen.Last());
            return seen;
        }

        static long Count(string db, string sql)
        {
            // COUNT(*) comes back as a long, so callers compare with long literals.
            return (long)TestUtil.Scalar(db, "SELECT COUNT(*) FROM " + sql);
        }

        [Fact]
        public void TwoNewCustomersOnThreeLinesAllLand()
        {
            string db = TestUtil.CreateDb();
            using (MainForm form = Start(db))
            {
                // The same customer's line is used twice, the second time with another product, so
                // the second copy should match the customer the first one added.
                string bob = Line("VWR", "2026-12-02", "Bob", "Baker", "2 Pine Rd", "Denver", "CO", "80202", "US", "bob@example.com", "303-555-0102");
                List<string> seen = Import(form, false, true, new[] {
                    Line("EDT", "2026-12-01", "Alice", "Archer", "1 Oak Ave", "Albany", "NY", "12207", "US", "alice@example.com", "518-555-0101"),
                    bob, bob.Replace("VWR", "EDT") }, AddNew, AddNew, Close);

                // Two add-new dialogs plus the completion message: the third line matches the
                // customer just added and opens no dialog. Six stored customers plus two new ones
                // give 8.
                Assert.Equal(3, seen.Count);
                Assert.Equal(8L, Count(db, "Customers"));
                Assert.Equal(1L, Count(db, "Purchases NATURAL JOIN Customers WHERE LastName='Archer'"));
                Assert.Equal(2L, Count(db, "Purchases NATURAL JOIN Customers WHERE LastName='Baker' AND PurchaseDate='2026-12-02'"));
                // Nothing was rejected, so the import list stays empty.
                Assert.Empty(TestUtil.Get<ListView>(form, "listViewImport").Items);
            }
        }

        [Fact]
        public void ExistingCustomerIsTakenSilentlyOrPreselectedWithPreviewAll()
        {
            string db = TestUtil.CreateDb();
            // Customer 1 gets an alternate e-mail, and the import should still take the line as
            // that customer.
            TestUtil.Scalar(db, "UPDATE Customers SET AltEmail='js@example.org' WHERE CustomerID=1");
            using (MainForm form = Start(db))
            {
                // Without preview the matching customer is taken silently: the completion message
                // is the only form.
                Assert.Single(Import(form, false, true, new[] { John("VWR", "2026-12-03") }, Close));

                string selected = null;
                // With preview on, the choose dialog opens with the matching customer preselected;
                // each item's Tag holds a customer id as text.
                Import(form, true, true, new[] { John("VWR", "2026-12-03") }, f => {
                    ListView users = TestUtil.Get<ListView>(f, "listViewUsers");
                    selected = users.SelectedItems.Count == 1 ? users.SelectedItems[0].Tag as string : null;
                    Ok(f);
                }, Close);

                Assert.Equal("1", selected);
                // Still six customers, and two purchases on that date because the same line was
                // imported twice.
                Assert.Equal(6L, Count(db, "Customers"));
                Assert.Equal(2L, Count(db, "Purchases WHERE CustomerID=1 AND PurchaseDate='2026-12-03'"));
            }
        }

        [Fact]
        public void NewPhoneIsShownAndTheOldOneKeptAfterTheMarker()
        {
            string db = TestUtil.CreateDb();
            using (MainForm form = Start(db))
            {
                string shown = null;
                // The phone differs, so after OK an edit dialog shows the merged value: the new
                // phone, the marker, then the stored one.
                Import(form, true, true, new[] { John("VWR", "2026-12-05", "217-555-0199") }, Ok, f => {
                    shown = TestUtil.Get<TextBox>(f, "textWorkPhone").Text;
                    Save(f);
                }, Close);

                Assert.Equal("217-555-0199 OldRec>> 217-555-0101", shown);
                // Saving stores the merged text unchanged.
                Assert.Equal(shown, TestUtil.Scalar(db, "SELECT WorkPhone FROM Customers WHERE CustomerID=1"));
                Assert.Equal(1L, Count(db, "Purchases WHERE CustomerID=1 AND PurchaseDate='2026-12-05'"));
            }
        }

        [Fact]
        public void UpdateListsTheEarlierPurchaseAndIsSavedWithItsExpiration()
        {
            string db = TestUtil.CreateDb();
            using (MainForm form = Start(db))
            {
                List<string> listed = new List<string>();
                string[] bundleOwner = null;
                int found = 0;
                // Answers are used in the order the dialogs open: the choose dialog for the first
                // line, the finder it opens, the any-text search, the edit dialog, the choose
                // dialog for the second line, its edit dialog and the completion message.
                Import(form, false, true, new[] {
                    // Bruce has moved, so none of his rows is the same record; the dialog still lists them.
                    Line("EDTU", "2026-12-15", "Bruce", "Wallace", "8 George St", "Parramatta", "NSW", "2150", "AU", "bruce@example.com.au", ""),
                    Line("EDTU", "2026-12-16", "Marie", "Tremblay", "400 Rue Sainte-Catherine", "Montreal", "QC", "H3B 1A7", "CA", "marie@example.ca", "514-555-0102") }, f => {
                    // Items after the first that carry customer 3's id are that customer's stored
                    // rows; their cell texts are collected.
                    ListView users = TestUtil.Get<ListView>(f, "listViewUsers");
                    foreach (ListViewItem item in users.Items) {
                        if (item.Index > 0 && item.Tag as string == "3") {
                            listed.AddRange(item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
                        }
                    }
                    // Find customer by any text, then choose Bruce among what it lists.
                    f.BeginInvoke((Action)(() => {
                        // Any failure closes the dialog so the test ends instead of waiting on an
                        // open form, and the assertions below then fail.
                        try {
                            TestUtil.Click(f, "btnFindCustomer_Click");
                            // The first item is left out, as it was for the listed rows, so found
                            // counts only the rows after it.
                            found = users.Items.Count - 1;
                            // Last picks the row the search added for customer 3 rather than one
                            // listed at the start.
                            users.Items.Cast<ListViewItem>().Last(i => i.Tag as string == "3").Selected = true;
                            Ok(f);
                        }
                        catch (Exception) {
                            f.Close();
                        }
                    }));
                }, f => f.BeginInvoke((Action)(() => TestUtil.Click(f, "btnFindAny_Click"))), f => {
                    // Searching by last name finds the customer even though the address has
                    // changed.
                    TestUtil.Get<TextBox>(f, "textToSearch").Text = "Wallace";
                    TestUtil.Click(f, "btnFind_Click");
                }, Save, f => {
                    ListView users = TestUtil.Get<ListView>(f, "listViewUsers");
                    // Records the preselected rows as customer id and ProductID, read from the
                    // column whose key is ProductID.
                    bundleOwner = users.SelectedItems.Cast<ListViewItem>().Select(i => i.Tag + "|" + i.SubItems[users.Columns.IndexOfKey("ProductID")].Text).ToArray();
                    Ok(f);
                }, Save, Close);

                Assert.Contains("EDT", listed);
                Assert.Equal(2, found);
                // The update purchase is stored with an expiration the program sets, compared here
                // with a fixed value.
                Assert.Equal("2027-12-31", TestUtil.Scalar(db, "SELECT Expiration FROM Purchases WHERE CustomerID=3 AND ProductID='EDTU' AND PurchaseDate='2026-12-15'"));
                // For the second line, only customer 2's earlier EDT purchase is preselected.
                Assert.Equal(new[] { "2|EDT" }, bundleOwner);
                Assert.Equal(1L, Count(db, "Purchases WHERE CustomerID=2 AND ProductID='EDTU'"));
            }
        }

        [Fact]
        public void HeaderIsSkippedAndABadStateIsListedAndRejected()
        {
            string db = TestUtil.CreateDb();
            // Rejects.txt sits in the program's folder; it is deleted before and after so the read
            // sees only this run.
            string rejects = Path.Combine(Application.StartupPath, "Rejects.txt");
            File.Delete(rejects);
            using (MainForm form = Start(db))
            {
                // A header made of the default column names, taken before the extra column is
                // added; the import is expected to skip it.
                string header = string.Join("\t", TestUtil.Get<ListView>(form, "lvColumns").Items.Cast<ListViewItem>().Select(i => i.Text));
                // One more column for this form: the bad line's extra text fills the last field,
                // which Line leaves empty, and the new column.
                TestUtil.Get<ListView>(form, "lvColumns").Items.Add("CustomerNotes");
                // ZZ is not a valid state, so this line is rejected.
                string bad = Line("VWR", "2026-12-06", "Zed", "Zulu", "9 Elm St", "Nowhere", "ZZ", "00000", "US", "zed@example.com", "") + "purchase note\tcustomer note";
                // The bad line follows a parsed one and must not stop the line after it.
                Assert.Single(Import(form, false, false, new[] { header, John("VWR", "2026-12-06"), bad, John("EDT", "2026-12-06") }, Close));

                ListView list = TestUtil.Get<ListView>(form, "listViewImport");
                // The rejected line stays in the import list, its fields under their columns.
                ListViewItem rejected = Assert.Single(list.Items.Cast<ListViewItem>());
                Assert.Equal(new[] { "Zulu", "purchase note", "customer note" }, new[] { "LastName", "Notes", "Comments" }.Select(k => rejected.SubItems[list.Columns.IndexOfKey(k)].Text));
                string text = File.ReadAllText(rejects, Encoding.Unicode);
                // The rejects file holds the error text, a line break, then the rejected line as
                // read.
                Assert.Contains(QUATELIX.Messages.Invalid_State_Province + Environment.NewLine + bad, text);
                // The skipped header line is not written to the rejects file.
                Assert.DoesNotContain("ProductID", text);
                Assert.Equal(6L, Count(db, "Customers"));
                // Both good lines, the one before and the one after the bad line, were stored.
                Assert.Equal(2L, Count(db, "Purchases WHERE CustomerID=1 AND PurchaseDate='2026-12-06'"));
            }
            File.Delete(rejects);
        }

        static string[] Texts(ListView lv)
        {
            return lv.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        /// <summary>
        /// Simulates a drag-drop without the mouse. It points at the left edge of the target item,
        /// halfway down, in screen coordinates, and sets lvDragged to the source list. It then
        /// calls the target list's DragDrop handler by reflection.
        /// </summary>
        static void Drop(MainForm form, ListView from, ListView to, string text, string onto)
        {
            ListViewItem item = from.Items.Cast<ListViewItem>().First(i => i.Text == text);
            ListViewItem target = to.Items.Cast<ListViewItem>().First(i => i.Text == onto);
            target.EnsureVisible();
            // DragEventArgs carries screen coordinates; EnsureVisible first scrolls the target
            // into view so its Bounds describe a shown row.
            Point p = to.PointToScreen(new Point(target.Bounds.X + 5, target.Bounds.Y + target.Bounds.Height / 2));
            TestUtil.Set(form, "lvDragged", from);
            DragEventArgs e = new DragEventArgs(new DataObject(new[] { item }), 0, p.X, p.Y, DragDropEffects.Move, DragDropEffects.Move);
            // The handler is found as the list's Name plus _DragDrop, so renaming a list breaks
            // this lookup.
            typeof(MainForm).GetMethod(to.Name + "_DragDrop", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(form, new object[] { to, e });
        }

        /// <summary>
        /// The button must be enabled before the click, so the test fails if the selection did not
        /// enable that move.
        /// </summary>
        static void Select(MainForm form, string list, string text, string button)
        {
            TestUtil.Get<ListView>(form, list).Items.Cast<ListViewItem>().First(i => i.Text == text).Selected = true;
            Button b = TestUtil.Get<Button>(form, button);
            Assert.True(b.Enabled);
            b.PerformClick();
        }

        [Fact]
        public void ArrangedColumnsAreUsedByTheNextImportAndComeBackOnTheNextStart()
        {
            // The column lists, window size and state and the query toggle are captured here and
            // restored in finally, because this test stores them.
            var settings = QUATELIXMgr.Properties.Settings.Default;
            string[] saved = { settings.ImportColumns, settings.OtherColumns };
            Size size = settings.MainWinSize;
            FormWindowState state = settings.MainWinState;
            bool showQuery = settings.Show_Query;
            string db = TestUtil.CreateDb();
            try {
                string[] order, others;
                using (MainForm form = Start(db)) {
                    // Selecting the import tab shows the lists, so item Bounds are real for Drop.
                    TestUtil.Get<TabControl>(form, "tabControl1").SelectedTab = TestUtil.Get<TabPage>(form, "tabImport");
                    ListView cols = TestUtil.Get<ListView>(form, "lvColumns");
                    ListView avail = TestUtil.Get<ListView>(form, "lvAvailColumns");
                    // Four button moves, then three drops: within lvColumns, from the available
                    // list into it, and out of it.
                    Select(form, "lvColumns", "PurchaseDate", "btnUp");
                    Select(form, "lvColumns", "Company", "btnDown");
                    Select(form, "lvColumns", "OrderNumber", "btnRight");
                    Select(form, "lvAvailColumns", "HomePhone", "btnLeft");
                    Drop(form, cols, cols, "Email", "PurchaseDate");
                    Drop(form, avail, cols, "Mobile", "ProductID");
                    Drop(form, cols, avail, "Notes", "CustomerID");
                    order = Texts(cols);
                    others = Texts(avail);
                    // A dropped item lands before its target: Email goes before PurchaseDate, and
                    // Mobile before ProductID.
                    Assert.Equal(new[] { "Email", "PurchaseDate", "Mobile", "ProductID", "FirstName", "LastName", "Address", "Company" },
                        order.Take(8));
                    // HomePhone, moved left with the button, is appended at the end after Cost.
                    Assert.Equal(new[] { "Cost", "HomePhone" }, order.Skip(order.Length - 2));
                    Assert.Contains("OrderNumber", others);
                    Assert.Contains("Notes", others);

                    Dictionary<string, string> values = new Dictionary<string, string> {
                        { "Email", "john.smith@example.com" }, { "PurchaseDate", "2026-12-07" }, { "ProductID", "VWR" },
                        { "FirstName", "John" }, { "LastName", "Smith" }, { "Address", "12 Main St" }, { "City", "Springfield" },
                        { "StateProvince", "IL" }, { "PostalCode", "62701" }, { "Country", "US" }, { "Quantity", "4" }, { "Cost", "80" } };
                    // Builds a line in the rearranged order, with an empty field for any column
                    // that has no value.
                    string line = string.Join("\t", order.Select(c => values.ContainsKey(c) ? values[c] : ""));
                    Assert.Single(Import(form, false, true, new[] { line }, Close));
                    // A row with the given quantity and cost shows that the fields were read in
                    // the new order.
                    Assert.Equal(80.0, TestUtil.Scalar(db, "SELECT Cost FROM Purchases WHERE CustomerID=1 AND ProductID='VWR' AND PurchaseDate='2026-12-07' AND Quantity=4"));
                    // Closing before Reload lets the arranged lists reach the stored settings that
                    // the second form starts from.
                    form.Close();
                }
                settings.Reload();
                using (MainForm form = Start(db)) {
                    Assert.Equal(order, Texts(TestUtil.Get<ListView>(form, "lvColumns")));
                    Assert.Equal(others, Texts(TestUtil.Get<ListView>(form, "lvAvailColumns")));
                }
            }
            finally {
                settings.ImportColumns = saved[0];
                settings.OtherColumns = saved[1];
                settings.MainWinSize = size;
                settings.MainWinState = state;
                settings.Show_Query = showQuery;
                settings.Save();
            }
        }

        [Fact]
        public void SameRecordNeedsAgreeingEmailsAndDiffKeepsStoredValues()
        {
            // Comparison and diff run on objects built in memory, with no database.
            FSCustomer stored = new FSCustomer { id = 1, firstName = "John", lastName = "Smith", address = "12 Main St", city = "Springfield",
                email = "john@example.com", workPhone = "217-555-0101" };

            // Punctuation and spacing alone: the same record and nothing to show.
            FSCustomer same = new FSCustomer(stored) { id = -1, address = "12 Main St.", workPhone = "(217) 555-0101", email = " john@example.com " };
            Assert.True(same.IsRecordTheSame(stored));
            Assert.False(same.CreateDiffRecord(stored));
            Assert.Equal("john@example.com", same.email);

            // The stored alternate e-mail agrees too; another e-mail or a missing last name does not.
            Assert.True(new FSCustomer(stored) { email = "old@example.com" }.IsRecordTheSame(new FSCustomer(stored) { altEmail = "old@example.com" }));
            Assert.False(new FSCustomer(stored) { email = "new@example.com" }.IsRecordTheSame(stored));
            Assert.False(new FSCustomer(stored) { altEmail = "alt@example.com" }.IsRecordTheSame(stored));
            // Two records with an empty last name are not taken as the same, even when every other
            // field agrees.
            Assert.False(new FSCustomer(stored) { lastName = "" }.IsRecordTheSame(new FSCustomer(stored) { lastName = "" }));

            // A new e-mail moves the stored one to AltEmail, a new phone keeps the stored one after
            // the marker, and a punctuation-only difference leaves the stored value for Update.
            FSCustomer moved = new FSCustomer(stored) { id = -1, email = "john@new.example.com", workPhone = "217-555-0199", address = "12 Main St.", city = "" };
            // The diff takes the stored id, and the empty city takes the stored value too.
            Assert.True(moved.CreateDiffRecord(stored));
            Assert.Equal(new[] { "1", "john@new.example.com", "john@example.com", "217-555-0199 OldRec>> 217-555-0101", "12 Main St", "Springfield" },
                new[] { moved.id.ToString(), moved.email, moved.altEmail, moved.workPhone, moved.address, moved.city });
        }

        [Fact]
        public void SplitQuotedKeepsSeparatorsInsideQuotes()
        {
            // The delimiter given as the escape text \t splits on a real tab, and the quotes are
            // stripped from the fields.
            Assert.Equal(new[] { "x\ty", "", "a b" }, FSUtils.SplitQuoted("\"x\ty\"\t\t\"a b\"", "\\t"));
            Assert.Equal(new[] { "Keller, GmbH", "", "Berlin" }, FSUtils.SplitQuoted("\"Keller, GmbH\",\"\",Berlin", ","));
            // A field ends where the text ends; only a delimiter before the end leaves an empty one.
            Assert.Equal(new[] { "a", "b" }, FSUtils.SplitQuoted("a b", null));
            Assert.Equal(new[] { "a", "" }, FSUtils.SplitQuoted("a,", ","));
        }
    }
}

/*
 * Drives the manager's dialogs end to end against a database built fresh by TestUtil.CreateDb.
 * Most tests open MainForm on it and queue one handler per expected form with TestUtil.Expect, in
 * the order the forms appear. They then click a menu or toolbar item and check the grid or the
 * database through TestUtil.Scalar. Controls, fields and handlers are named by strings, so a
 * renamed one fails only when the tests run. The criteria tests instead show one find dialog
 * alone, click Find, and count rows with the CommandText it built appended to a fixed query.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using QUATELIXMgr;
using Xunit;

namespace QUATELIX.Tests
{
    /// <summary>
    /// The dialogs' jobs, each started from MainForm as the program starts it, and the criteria
    /// their Find buttons build.
    /// </summary>
    public class DialogTests
    {
        /// <summary>
        /// Already ends in a WHERE clause, so Count appends a dialog's criteria with AND.
        /// </summary>
        const string CountPurchases = "SELECT COUNT(*) FROM Purchases,Customers WHERE Purchases.CustomerID=Customers.CustomerID";

        /// <summary>
        /// Each call makes its own database and sets DbName before Show, as Program.Main does with
        /// a first argument. The caller disposes the form with using.
        /// </summary>
        static MainForm Start(out string db)
        {
            db = TestUtil.CreateDb();
            MainForm form = new MainForm();
            form.DbName = db;
            form.Show();
            return form;
        }

        static T C<T>(Form f, string name) => TestUtil.Get<T>(f, name);

        static void Type(Form f, string box, string text) => C<TextBox>(f, box).Text = text;

        static void Check(Form f, string box, bool value) => C<CheckBox>(f, box).Checked = value;

        /// <summary>
        /// A null value leaves the date at today but unchecks the picker; the range tests pass null
        /// for an open end.
        /// </summary>
        static void Date(Form f, string picker, DateTime? value)
        {
            C<DateTimePicker>(f, picker).Value = value ?? DateTime.Today;
            C<DateTimePicker>(f, picker).Checked = value.HasValue;
        }

        /// <summary>
        /// Selects the first item whose text starts with the prefix. With no match FindIndex gives
        /// -1, which clears the selection.
        /// </summary>
        static void Pick(ComboBox cb, string prefix) => cb.SelectedIndex = cb.Items.Cast<object>().ToList().FindIndex(o => o.ToString().StartsWith(prefix));

        /// <summary>Clicks a menu, toolbar or popup item; gridRow is the row under the mouse.</summary>
        static void Menu(MainForm form, string item, int gridRow = -1)
        {
            // The private gridRow is set first, so the handler that PerformClick runs at once sees
            // that row.
            TestUtil.Set(form, "gridRow", gridRow);
            TestUtil.Get<ToolStripItem>(form, item).PerformClick();
        }

        static void Query(MainForm form, string sql)
        {
            // The grid holds this query's result before any popup item acts on one of its rows.
            TestUtil.Get<RichTextBox>(form, "rchtxtQuery").Text = sql;
            TestUtil.Click(form, "btnExecute_Click");
        }

        /// <summary>Runs the action where numbers are written with a decimal comma.</summary>
        static void WithDecimalComma(Action action)
        {
            // Under de-DE, "24,5" typed in a dialog means 24.5. The finally block restores the
            // culture even when the action throws.
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                action();
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        static DataGridView Grid(MainForm form) => TestUtil.Get<DataGridView>(form, "queryGridView");

        static List<object> Column(MainForm form, string name) => Grid(form).Rows.Cast<DataGridViewRow>().Select(r => r.Cells[name].Value).ToList();

        /// <summary>
        /// Runs the action on a later tick once the condition holds, e.g. when a dialog that
        /// closed is shown again (Expect hands over only new forms).
        /// </summary>
        static void When(Func<bool> condition, Action action)
        {
            // Polls every 100 ms on a Windows Forms timer. Stopping before the action means the
            // action runs once; if the condition never holds, the timer keeps ticking.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                if (condition())
                {
                    timer.Stop();
                    action();
                }
            };
            timer.Start();
        }

        /// <summary>Answers a Mono MessageBox with Yes, then handles the dialog it reopens.</summary>
        static Action<Form> YesThen(Func<Form> dlg, Action<Form> action) => box =>
        {
            // The title is taken before Yes is clicked. The wait then needs the dialog visible
            // with a new title, so the action gets the reopened dialog, not the one closing.
            string oldTitle = dlg().Text;
            When(() => dlg().Visible && dlg().Text != oldTitle, () => action(dlg()));
            // The button is found by its text, so this relies on the box's English Yes label.
            box.Controls.OfType<Button>().First(b => b.Text == "Yes").PerformClick();
        };

        /// <summary>
        /// Forms arrive in order: the add dialog with a state but no country, two Yes boxes that
        /// each reopen it, and the final message box. The dialog is titled Invalid_Country first,
        /// then Invalid_State_Province after US is picked. "il" is stored as IL, and the two
        /// comma-separated addresses split into Email and AltEmail.
        /// </summary>
        [Fact]
        public void AddCustomerAsksAgainUntilStateAndCountryAreValid()
        {
            using (MainForm form = Start(out string db))
            {
                Form dlg = null;
                bool drawn = false;
                List<string> titles = new List<string>();
                List<string> shown = TestUtil.Expect(
                    f =>
                    {
                        dlg = f;
                        // Read before typing, to show the fields are already visible when the
                        // handler runs.
                        drawn = C<TextBox>(f, "textLastName").Visible;
                        Type(f, "textLastName", "Newman");
                        Type(f, "textEmail", "a@x.com, b@y.com");
                        Type(f, "textStateProvince", "Bavaria");
                        TestUtil.Click(f, "btnSave_Click");
                    },
                    YesThen(() => dlg, f =>
                    {
                        titles.Add(f.Text);
                        Pick(C<ComboBox>(f, "cbCountry"), "US: ");
                        TestUtil.Click(f, "btnSave_Click");
                    }),
                    YesThen(() => dlg, f =>
                    {
                        titles.Add(f.Text);
                        Type(f, "textStateProvince", "il");
                        TestUtil.Click(f, "btnSave_Click");
                    }),
                    m => m.Close());
                Assert.Equal(0, TestUtil.LeftOpen(() => Menu(form, "menuEditAddCustomer")));
                Assert.True(drawn);
                Assert.Equal(new[] { Messages.Invalid_Country, Messages.Invalid_State_Province }, titles);
                Assert.Contains(QUATELIXMgr.Resources.Messages.Customer_Added, shown[3]);
                Assert.Equal("IL|US|a@x.com|b@y.com", TestUtil.Scalar(db, "SELECT Province_State || '|' || CountryID || '|' || Email || '|' || AltEmail FROM Customers WHERE LastName='Newman'"));
            }
        }

        /// <summary>
        /// S% with purchases hidden gives only Smith and no ProductID column. City alone lists that
        /// customer's two products. John plus Find any hands over to the text dialog, which finds
        /// Anna.
        /// </summary>
        [Fact]
        public void FindCustomersWithAndWithoutPurchasesOrByAnyText()
        {
            using (MainForm form = Start(out string db))
            {
                TestUtil.Expect(f => { Type(f, "textLastName", "S%"); Check(f, "chkShowPurchases", false); TestUtil.Click(f, "btnFind_Click"); });
                Assert.Equal(0, TestUtil.LeftOpen(() => Menu(form, "findCustomerToolStripMenuItem")));
                Assert.Equal(new object[] { "Smith" }, Column(form, "LastName"));
                Assert.Null(Grid(form).Columns["ProductID"]);

                TestUtil.Expect(f => { Type(f, "textCity", "Sydney"); TestUtil.Click(f, "btnFind_Click"); });
                Menu(form, "tbFindCustomer");
                Assert.Equal(new object[] { "EDTU", "EDT" }, Column(form, "ProductID"));

                TestUtil.Expect(
                    f =>
                    {
                        Type(f, "textFirstName", "John");
                        // Posted with BeginInvoke so the click runs after this handler returns;
                        // the next handler then gets the text dialog it opens.
                        f.BeginInvoke((Action)(() => TestUtil.Click(f, "btnFindAny_Click")));
                    },
                    f => { Type(f, "textToSearch", "Keller"); TestUtil.Click(f, "btnFind_Click"); });
                Menu(form, "tbFindCustomer");
                Assert.Equal(new object[] { "Anna" }, Column(form, "FirstName"));
            }
        }

        /// <summary>
        /// Find with no criterion shows a Select_Criterion box. Once that box closes, the dialog is
        /// still visible with DialogResult None. The range is then entered later date first, and
        /// both purchases inside it are found.
        /// </summary>
        [Fact]
        public void FindPurchasesAsksForACriterionThenFindsTheRange()
        {
            using (MainForm form = Start(out string db))
            {
                Form dlg = null;
                List<string> shown = TestUtil.Expect(
                    f =>
                    {
                        dlg = f;
                        f.BeginInvoke((Action)(() => C<Button>(f, "btnFind").PerformClick()));
                    },
                    m =>
                    {
                        m.Close();
                        When(() => dlg.Visible && dlg.DialogResult == DialogResult.None, () =>
                        {
                            Date(dlg, "datePurchase", new DateTime(2026, 9, 30));
                            Date(dlg, "datePurchaseTo", new DateTime(2026, 8, 1));
                            C<Button>(dlg, "btnFind").PerformClick();
                        });
                    });
                Assert.Equal(0, TestUtil.LeftOpen(() => Menu(form, "findPurchasesToolStripMenuItem")));
                Assert.Contains(Messages.Select_Criterion, shown[1]);
                Assert.Equal(new object[] { "2026-09-09", "2026-08-19" }, Column(form, "PurchaseDate"));
            }
        }

        /// <summary>
        /// "keller" finds customer 4 despite the case. With purchase notes checked, the order
        /// number matches two purchases; they are sorted before comparing because grid order is not
        /// fixed.
        /// </summary>
        [Fact]
        public void FindTextInCustomerFieldsOrPurchaseNotes()
        {
            using (MainForm form = Start(out string db))
            {
                TestUtil.Expect(f => { Type(f, "textToSearch", "keller"); TestUtil.Click(f, "btnFind_Click"); });
                Menu(form, "findTextToolStripMenuItem");
                Assert.Equal(new object[] { 4L }, Column(form, "CustomerID"));

                TestUtil.Expect(f => { Type(f, "textToSearch", "OO519462"); Check(f, "chkPurchaseNotes", true); TestUtil.Click(f, "btnFind_Click"); });
                Menu(form, "tbFindText");
                Assert.Equal(new object[] { "EDT", "VWR" }, Column(form, "ProductID").OrderBy(o => o));
            }
        }

        /// <summary>
        /// Row 0 of the date-descending query is customer 3's EDTU purchase. One save updates
        /// purchase and customer fields. The regrid shows quantity 2 in row 0 and the new city in
        /// row 1, another purchase of the same customer. A customer with no purchase, from the
        /// outer join, gets a dialog with a single tab page.
        /// </summary>
        [Fact]
        public void OpenRowEditsCustomerAndPurchaseOrTheCustomerOnly()
        {
            using (MainForm form = Start(out string db))
            {
                Query(form, "SELECT PurchaseDate,ProductID,Quantity,Customers.* FROM Purchases NATURAL JOIN Customers WHERE CustomerID=3 ORDER BY PurchaseDate DESC;");
                TestUtil.Expect(f =>
                {
                    Type(f, "textCity", "Newcastle");
                    C<NumericUpDown>(f, "spinQty").Value = 2;
                    Type(f, "txtPurchaseNote", "renewed");
                    Type(f, "textCost", "24,5");
                    TestUtil.Click(f, "btnSave_Click");
                });
                Assert.Equal(0, TestUtil.LeftOpen(() => WithDecimalComma(() => Menu(form, "popupOpen", 0))));
                Assert.Equal("2|renewed|Newcastle|24.5", TestUtil.Scalar(db, "SELECT Quantity || '|' || Notes || '|' || City || '|' || Cost FROM Purchases NATURAL JOIN Customers WHERE ProductID='EDTU'"));
                Assert.Equal(2L, Grid(form).Rows[0].Cells["Quantity"].Value);
                Assert.Equal("Newcastle", Grid(form).Rows[1].Cells["City"].Value);

                TestUtil.Scalar(db, "INSERT INTO Customers (CustomerID, LastName, CountryID) VALUES (7, 'Loner', 'FR');");
                Query(form, "SELECT PurchaseDate,ProductID,Customers.* FROM Customers LEFT OUTER JOIN Purchases ON Customers.CustomerID=Purchases.CustomerID WHERE LastName='Loner';");
                int pages = 0;
                TestUtil.Expect(f =>
                {
                    pages = C<TabControl>(f, "tabControl1").TabPages.Count;
                    Type(f, "textCompany", "Loner SARL");
                    TestUtil.Click(f, "btnSave_Click");
                });
                Menu(form, "popupOpen", 0);
                Assert.Equal(1, pages);
                Assert.Equal(new object[] { "Loner SARL" }, Column(form, "Company"));
            }
        }

        /// <summary>
        /// Row 0 supplies customer 6, and the picker opens on today. The saved purchase holds
        /// today's date, quantity 2, reseller 5 and cost 24.5. Show all then lists STE before the
        /// older EDT and VWR.
        /// </summary>
        [Fact]
        public void AddPurchaseForTheRowsCustomerIsDatedTodayAndShownWithAll()
        {
            using (MainForm form = Start(out string db))
            {
                Query(form, "SELECT * FROM Customers WHERE CustomerID=6;");
                DateTime shownDate = DateTime.MinValue;
                TestUtil.Expect(f =>
                {
                    shownDate = C<DateTimePicker>(f, "datePurchase").Value;
                    Pick(C<ComboBox>(f, "cbProduct"), "STE - ");
                    C<NumericUpDown>(f, "spinQty").Value = 2;
                    Pick(C<ComboBox>(f, "cbReseller"), "Rita Reseller");
                    Type(f, "textCost", "24,5");
                    TestUtil.Click(f, "btnSave_Click");
                });
                Assert.Equal(0, TestUtil.LeftOpen(() => WithDecimalComma(() => Menu(form, "menuEditAddPurchase", 0))));
                Assert.Equal(DateTime.Today, shownDate.Date);
                Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd") + "|2|5|24.5", TestUtil.Scalar(db, "SELECT PurchaseDate || '|' || Quantity || '|' || ResellerID || '|' || Cost FROM Purchases WHERE CustomerID=6 AND ProductID='STE'"));

                Assert.Equal(0, TestUtil.LeftOpen(() => Menu(form, "popupShowAllForCustomer", 0)));
                Assert.Equal(new object[] { "STE", "EDT", "VWR" }, Column(form, "ProductID"));
            }
        }

        /// <summary>
        /// Moving ActiveControl off the city box before Find acts like leaving the field. The city
        /// typed there is then offered by the text dialog's box.
        /// </summary>
        [Fact]
        public void FindDialogsOfferWhatWasTypedBefore()
        {
            using (MainForm form = Start(out string db))
            {
                TestUtil.Expect(f =>
                {
                    f.ActiveControl = C<TextBox>(f, "textCity");
                    f.ActiveControl.Text = "Springfield";
                    f.ActiveControl = C<Button>(f, "btnFind");
                    TestUtil.Click(f, "btnFind_Click");
                });
                Menu(form, "findCustomerToolStripMenuItem");
                AutoCompleteStringCollection offered = null;
                TestUtil.Expect(f => { offered = C<TextBox>(f, "textToSearch").AutoCompleteCustomSource; f.Close(); });
                Menu(form, "findTextToolStripMenuItem");
                Assert.Contains("Springfield", offered.Cast<string>());
            }
        }

        /// <summary>
        /// The dialog gets the purchase directly. An amount that does not parse makes the save
        /// handler throw, wrapped in TargetInvocationException, and the last name typed beforehand
        /// is not copied into the purchase.
        /// </summary>
        [Fact]
        public void AmountThatIsNoNumberLeavesTheRecordAsItWas()
        {
            FSPurchase purchase = new FSPurchase { product = "EDT", purchaseDate = DateTime.Today };
            purchase.customer.lastName = "Smith";
            using (FormEditPurchase dlg = new FormEditPurchase { m_purchase = purchase })
            {
                dlg.Show();
                Type(dlg, "textLastName", "Jones");
                Type(dlg, "textCost", "twenty");
                Assert.Throws<TargetInvocationException>(() => TestUtil.Click(dlg, "btnSave_Click"));
            }
            Assert.Equal("Smith", purchase.customer.lastName);
        }

        /// <summary>
        /// Next(2) over three items returns 0 with 2 fetched, then 1 with 1 fetched: S_OK for a
        /// full batch, S_FALSE for a short one. got ends as c, b because the second call wrote only
        /// slot 0 and left b there from the first.
        /// </summary>
        [Fact]
        public void HistoryEnumeratorTellsHowManyItFetched()
        {
            AutoCompleteStringCollection history = new AutoCompleteStringCollection();
            history.AddRange(new[] { "a", "b", "c" });
            FSControlsLib.FSEnumStringCollection strings = new FSControlsLib.FSEnumStringCollection(history);
            string[] got = new string[2];
            // Four bytes for the count the enumerator writes, freed in finally.
            IntPtr fetched = Marshal.AllocHGlobal(4);
            try
            {
                Assert.Equal(0, strings.Next(2, got, fetched));
                Assert.Equal(2, Marshal.ReadInt32(fetched));
                Assert.Equal(1, strings.Next(2, got, fetched));
                Assert.Equal(1, Marshal.ReadInt32(fetched));
                Assert.Equal(new[] { "c", "b" }, got);
            }
            finally
            {
                Marshal.FreeHGlobal(fetched);
            }
        }

        /// <summary>Rows matched by the CommandText that the dialog's Find button builds.</summary>
        static long Count<T>(string db, string from, Action<T> fill) where T : Form, new()
        {
            using (T dlg = new T())
            {
                // The lists are set before Show, so the combo boxes that fill and the tests index
                // into hold known items.
                if (dlg is FormFindPurchase purchases)
                    purchases.Products = new List<string> { "EDT - Editor", "VWR - Viewer" };
                if (dlg is FormFindCustomer customers)
                    customers.Countries = new List<string> { "DE: Germany", "US: United States" };
                dlg.Show();
                fill(dlg);
                TestUtil.Click(dlg, "btnFind_Click");
                // Reads CommandText as a property if the dialog has one, else as a field. An empty
                // result means no criteria, and the base query runs alone.
                string where = (string)(typeof(T).GetProperty("CommandText")?.GetValue(dlg) ?? typeof(T).GetField("CommandText").GetValue(dlg));
                return (long)TestUtil.Scalar(db, where.Length > 0 ? from + " AND " + where : from);
            }
        }

        /// <summary>
        /// Sets the picker pair named by picker and picker + "To", then the product index; null
        /// leaves that end open.
        /// </summary>
        static Action<FormFindPurchase> Range(string picker, DateTime? from, DateTime? to, int product = 0) => d =>
        {
            Date(d, picker, from);
            Date(d, picker + "To", to);
            C<ComboBox>(d, "cbProduct").SelectedIndex = product;
        };

        [Fact]
        public void FindPurchaseCriteria()
        {
            string db = TestUtil.CreateDb();
            DateTime feb = new DateTime(2027, 2, 1), may = new DateTime(2027, 5, 31), jan15 = new DateTime(2026, 1, 15);
            // Expiration bounds give 3 in either order, and an open end on either side gives 2.
            // Product 1 gives 8, or 7 with updates excluded. A reversed purchase range with
            // product 1 still gives 3.
            Assert.Equal(3, Count(db, CountPurchases, Range("dateExpiration", feb, may)));
            Assert.Equal(3, Count(db, CountPurchases, Range("dateExpiration", may, feb)));
            Assert.Equal(2, Count(db, CountPurchases, Range("datePurchase", jan15, null)));
            Assert.Equal(2, Count(db, CountPurchases, Range("datePurchase", null, jan15)));
            Assert.Equal(8, Count(db, CountPurchases, Range("datePurchase", null, null, 1)));
            Assert.Equal(7, Count<FormFindPurchase>(db, CountPurchases, d => { Range("datePurchase", null, null, 1)(d); Check(d, "chkIncludeUpdates", false); }));
            Assert.Equal(6, Count(db, CountPurchases, Range("datePurchase", null, null, 2)));
            Assert.Equal(3, Count(db, CountPurchases, Range("datePurchase", new DateTime(2026, 3, 31), new DateTime(2026, 1, 1), 1)));
        }

        [Fact]
        public void FindCustomerAndTextCriteria()
        {
            string db = TestUtil.CreateDb(), c = "SELECT COUNT(*) FROM Customers WHERE 1", p = CountPurchases;
            // The quote in O'Brien must survive into the built SQL for the count of 1. The e-mail
            // box matches AltEmail, and two filled boxes together match nothing.
            TestUtil.Scalar(db, "INSERT INTO Customers (CustomerID, LastName, CountryID, AltEmail) VALUES (7, 'O''Brien', 'DE', 'alt@example.com');");
            Assert.Equal(1, Count<FormFindCustomer>(db, c, d => Type(d, "textLastName", "O'Brien")));
            Assert.Equal(7, Count<FormFindCustomer>(db, c, d => C<ComboBox>(d, "cbCountry").SelectedIndex = 0));
            Assert.Equal(2, Count<FormFindCustomer>(db, c, d => C<ComboBox>(d, "cbCountry").SelectedIndex = 1));
            Assert.Equal(1, Count<FormFindCustomer>(db, c, d => Type(d, "textEmail", "alt@example.com")));
            Assert.Equal(0, Count<FormFindCustomer>(db, c, d => { Type(d, "textEmail", "alt@example.com"); Type(d, "textLastName", "Smith"); }));

            // "rembl" matches part of a field. "Main St" matches only with addresses included. In
            // purchase notes, Smith gives 0 and NK#% gives 2.
            Assert.Equal(1, Count<FormFindText>(db, c, d => Type(d, "textToSearch", "rembl")));
            Assert.Equal(0, Count<FormFindText>(db, c, d => Type(d, "textToSearch", "Main St")));
            Assert.Equal(1, Count<FormFindText>(db, c, d => { Type(d, "textToSearch", "Main St"); Check(d, "chkAddress", true); }));
            Assert.Equal(0, Count<FormFindText>(db, p, d => { Type(d, "textToSearch", "Smith"); Check(d, "chkPurchaseNotes", true); }));
            Assert.Equal(2, Count<FormFindText>(db, p, d => { Type(d, "textToSearch", "NK#%"); Check(d, "chkPurchaseNotes", true); }));
        }
    }
}

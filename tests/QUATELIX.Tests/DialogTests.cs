using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using QUATELIXMgr;
using Xunit;

namespace QUATELIX.Tests
{
    /// <summary>
    /// The dialogs' jobs, each started from MainForm as the program starts it.
    /// </summary>
    public class DialogTests
    {
        static MainForm Start(out string db)
        {
            db = TestUtil.CreateDb();
            MainForm form = new MainForm();
            form.DbName = db;
            form.Show();
            return form;
        }

        static DataGridView Grid(MainForm form)
        {
            return TestUtil.Get<DataGridView>(form, "queryGridView");
        }

        static void Query(MainForm form, string sql)
        {
            TestUtil.Get<RichTextBox>(form, "rchtxtQuery").Text = sql;
            TestUtil.Click(form, "btnExecute_Click");
        }

        static void PopupOnRow(MainForm form, string item, int row)
        {
            TestUtil.Set(form, "gridRow", row);
            TestUtil.Get<ToolStripMenuItem>(form, item).PerformClick();
        }

        static T C<T>(Form f, string name)
        {
            return TestUtil.Get<T>(f, name);
        }

        static void Pick(ComboBox cb, string prefix)
        {
            cb.SelectedIndex = cb.Items.Cast<object>().ToList().FindIndex(o => o.ToString().StartsWith(prefix));
        }

        static List<object> Column(MainForm form, string name)
        {
            return Grid(form).Rows.Cast<DataGridViewRow>().Select(r => r.Cells[name].Value).ToList();
        }

        /// <summary>
        /// Runs the action on a later tick once the condition holds, e.g. when a dialog that
        /// closed is shown again (Expect hands over only new forms).
        /// </summary>
        static void When(Func<bool> condition, Action action)
        {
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

        static void WhenShownAgain(Form f, Action<Form> action)
        {
            string oldTitle = f.Text;
            When(() => f.Visible && f.Text != oldTitle, () => action(f));
        }

        /// <summary>Clicks a Mono MessageBox button by its text, e.g. "Yes".</summary>
        static void Answer(Form box, string button)
        {
            box.Controls.OfType<Button>().First(b => b.Text == button).PerformClick();
        }

        [Fact]
        public void AddCustomerAsksAgainUntilStateAndCountryAreValid()
        {
            MainForm form = Start(out string db);
            using (form)
            {
                Form dlg = null;
                List<string> titles = new List<string>();
                List<string> shown = TestUtil.Expect(
                    f =>
                    {
                        dlg = f;
                        C<TextBox>(f, "textFirstName").Text = "Nina";
                        C<TextBox>(f, "textLastName").Text = "Newman";
                        C<TextBox>(f, "textStateProvince").Text = "Bavaria";
                        TestUtil.Click(f, "btnSave_Click");
                    },
                    m =>
                    {
                        WhenShownAgain(dlg, f =>
                        {
                            titles.Add(f.Text);
                            Pick(C<ComboBox>(f, "cbCountry"), "US: ");
                            TestUtil.Click(f, "btnSave_Click");
                        });
                        Answer(m, "Yes");
                    },
                    m =>
                    {
                        WhenShownAgain(dlg, f =>
                        {
                            titles.Add(f.Text);
                            C<TextBox>(f, "textStateProvince").Text = "il";
                            TestUtil.Click(f, "btnSave_Click");
                        });
                        Answer(m, "Yes");
                    },
                    m => m.Close());
                TestUtil.Get<ToolStripMenuItem>(form, "menuEditAddCustomer").PerformClick();

                Assert.Equal(new[] { Messages.Invalid_Country, Messages.Invalid_State_Province }, titles);
                Assert.Contains(QUATELIXMgr.Resources.Messages.Customer_Added, shown[3]);
                Assert.Equal("IL|US", TestUtil.Scalar(db, "SELECT Province_State || '|' || CountryID FROM Customers WHERE LastName='Newman'"));
            }
        }

        [Fact]
        public void FindCustomersWithAndWithoutPurchases()
        {
            MainForm form = Start(out string db);
            using (form)
            {
                TestUtil.Expect(f =>
                {
                    C<TextBox>(f, "textLastName").Text = "S%";
                    C<CheckBox>(f, "chkShowPurchases").Checked = false;
                    TestUtil.Click(f, "btnFind_Click");
                });
                TestUtil.Get<ToolStripMenuItem>(form, "findCustomerToolStripMenuItem").PerformClick();
                Assert.Equal(new object[] { "Smith" }, Column(form, "LastName"));
                Assert.Null(Grid(form).Columns["ProductID"]);

                TestUtil.Expect(f =>
                {
                    C<TextBox>(f, "textCity").Text = "Sydney";
                    TestUtil.Click(f, "btnFind_Click");
                });
                TestUtil.Get<ToolStripButton>(form, "tbFindCustomer").PerformClick();
                Assert.Equal(new object[] { "EDTU", "EDT" }, Column(form, "ProductID"));
            }
        }

        [Fact]
        public void FindAnyTextReplacesTheCustomerSearch()
        {
            MainForm form = Start(out string db);
            using (form)
            {
                TestUtil.Expect(
                    f =>
                    {
                        C<TextBox>(f, "textFirstName").Text = "John";
                        f.BeginInvoke((Action)(() => TestUtil.Click(f, "btnFindAny_Click")));
                    },
                    f =>
                    {
                        C<TextBox>(f, "textToSearch").Text = "Keller";
                        TestUtil.Click(f, "btnFind_Click");
                    });
                TestUtil.Get<ToolStripMenuItem>(form, "findCustomerToolStripMenuItem").PerformClick();
                Assert.Equal(new object[] { "Anna" }, Column(form, "FirstName"));
                Assert.Null(Grid(form).Columns["ProductID"]);
            }
        }

        [Fact]
        public void FindPurchasesAsksForACriterionThenFindsTheRange()
        {
            MainForm form = Start(out string db);
            using (form)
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
                            DateTimePicker from = C<DateTimePicker>(dlg, "datePurchase"), to = C<DateTimePicker>(dlg, "datePurchaseTo");
                            from.Value = new DateTime(2026, 9, 30);
                            from.Checked = true;
                            to.Value = new DateTime(2026, 8, 1);
                            to.Checked = true;
                            C<Button>(dlg, "btnFind").PerformClick();
                        });
                    });
                TestUtil.Get<ToolStripMenuItem>(form, "findPurchasesToolStripMenuItem").PerformClick();
                Assert.Contains(Messages.Select_Criterion, shown[1]);
                Assert.Equal(new object[] { "2026-09-09", "2026-08-19" }, Column(form, "PurchaseDate"));
            }
        }

        [Fact]
        public void FindTextInCustomerFieldsOrPurchaseNotes()
        {
            MainForm form = Start(out string db);
            using (form)
            {
                TestUtil.Expect(f =>
                {
                    C<TextBox>(f, "textToSearch").Text = "keller";
                    TestUtil.Click(f, "btnFind_Click");
                });
                TestUtil.Get<ToolStripMenuItem>(form, "findTextToolStripMenuItem").PerformClick();
                Assert.Equal(new object[] { 4L }, Column(form, "CustomerID"));

                TestUtil.Expect(f =>
                {
                    C<TextBox>(f, "textToSearch").Text = "OO519462";
                    C<CheckBox>(f, "chkPurchaseNotes").Checked = true;
                    TestUtil.Click(f, "btnFind_Click");
                });
                TestUtil.Get<ToolStripButton>(form, "tbFindText").PerformClick();
                Assert.Equal(new object[] { "EDT", "VWR" }, Column(form, "ProductID").OrderBy(o => o));
            }
        }

        [Fact]
        public void OpenRowEditsCustomerAndPurchase()
        {
            MainForm form = Start(out string db);
            using (form)
            {
                Query(form, "SELECT PurchaseDate,ProductID,Quantity,Expiration,OrderNumber,Customers.* FROM Purchases,Customers WHERE Purchases.CustomerID=Customers.CustomerID AND Customers.CustomerID=3 ORDER BY PurchaseDate DESC;");
                TestUtil.Expect(f =>
                {
                    C<TextBox>(f, "textCity").Text = "Newcastle";
                    C<NumericUpDown>(f, "spinQty").Value = 2;
                    C<TextBox>(f, "txtPurchaseNote").Text = "renewed";
                    TestUtil.Click(f, "btnSave_Click");
                });
                PopupOnRow(form, "popupOpen", 0);
                Assert.Equal("Newcastle", TestUtil.Scalar(db, "SELECT City FROM Customers WHERE CustomerID=3"));
                Assert.Equal("2|renewed", TestUtil.Scalar(db, "SELECT Quantity || '|' || Notes FROM Purchases WHERE CustomerID=3 AND ProductID='EDTU'"));
                Assert.Equal(2L, Grid(form).Rows[0].Cells["Quantity"].Value);
                Assert.Equal("Newcastle", Grid(form).Rows[1].Cells["City"].Value);

                TestUtil.Scalar(db, "INSERT INTO Customers (CustomerID, FirstName, LastName, CountryID) VALUES (7, 'Lea', 'Loner', 'FR');");
                Query(form, "SELECT PurchaseDate,ProductID,Quantity,Expiration,OrderNumber,Customers.* FROM Customers LEFT OUTER JOIN Purchases ON Customers.CustomerID=Purchases.CustomerID WHERE LastName='Loner' ORDER BY PurchaseDate DESC;");
                int pages = 0;
                TestUtil.Expect(f =>
                {
                    pages = C<TabControl>(f, "tabControl1").TabPages.Count;
                    C<TextBox>(f, "textCompany").Text = "Loner SARL";
                    TestUtil.Click(f, "btnSave_Click");
                });
                PopupOnRow(form, "popupOpen", 0);
                Assert.Equal(1, pages);
                Assert.Equal(new object[] { "Loner SARL" }, Column(form, "Company"));
            }
        }

        [Fact]
        public void AddPurchaseForTheRowsCustomerIsDatedToday()
        {
            MainForm form = Start(out string db);
            using (form)
            {
                Query(form, "SELECT * FROM Customers WHERE CustomerID=6;");
                DateTime shownDate = DateTime.MinValue;
                TestUtil.Expect(f =>
                {
                    shownDate = C<DateTimePicker>(f, "datePurchase").Value;
                    Pick(C<ComboBox>(f, "cbProduct"), "STE - ");
                    TestUtil.Click(f, "btnSave_Click");
                });
                TestUtil.Set(form, "gridRow", 0);
                TestUtil.Get<ToolStripMenuItem>(form, "menuEditAddPurchase").PerformClick();
                Assert.Equal(DateTime.Today, shownDate.Date);
                Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), TestUtil.Scalar(db, "SELECT PurchaseDate FROM Purchases WHERE CustomerID=6 AND ProductID='STE'"));

                PopupOnRow(form, "popupShowAllForCustomer", 0);
                Assert.Equal(new object[] { "STE", "EDT", "VWR" }, Column(form, "ProductID"));
            }
        }

        [Fact]
        public void FindDialogsOfferWhatWasTypedBefore()
        {
            MainForm form = Start(out string db);
            using (form)
            {
                TestUtil.Expect(f =>
                {
                    f.ActiveControl = C<TextBox>(f, "textCity");
                    f.ActiveControl.Text = "Springfield";
                    f.ActiveControl = C<Button>(f, "btnFind");
                    TestUtil.Click(f, "btnFind_Click");
                });
                TestUtil.Get<ToolStripMenuItem>(form, "findCustomerToolStripMenuItem").PerformClick();
                AutoCompleteStringCollection offered = null;
                TestUtil.Expect(f =>
                {
                    offered = C<TextBox>(f, "textToSearch").AutoCompleteCustomSource;
                    f.Close();
                });
                TestUtil.Get<ToolStripMenuItem>(form, "findTextToolStripMenuItem").PerformClick();
                Assert.Contains("Springfield", offered.Cast<string>());
            }
        }

        /// <summary>Rows matched by the CommandText that the dialog's Find button builds.</summary>
        static long Count<T>(string db, string from, Action<T> fill) where T : Form, new()
        {
            using (T dlg = new T())
            {
                if (dlg is FormFindPurchase purchases)
                    purchases.Products = new List<string> { "EDT - Editor", "VWR - Viewer" };
                if (dlg is FormFindCustomer customers)
                    customers.Countries = new List<string> { "DE: Germany", "US: United States" };
                dlg.Show();
                fill(dlg);
                TestUtil.Click(dlg, "btnFind_Click");
                string where = (string)(typeof(T).GetProperty("CommandText")?.GetValue(dlg) ?? typeof(T).GetField("CommandText")?.GetValue(dlg));
                return (long)TestUtil.Scalar(db, where.Length > 0 ? from + " AND " + where : from);
            }
        }

        [Fact]
        public void FindPurchaseCriteria()
        {
            string db = TestUtil.CreateDb(), p = "SELECT COUNT(*) FROM Purchases,Customers WHERE Purchases.CustomerID=Customers.CustomerID";
            Func<string, DateTime, DateTime?, Action<FormFindPurchase>> dates = (name, a, b) => d =>
            {
                C<DateTimePicker>(d, name).Value = a;
                C<DateTimePicker>(d, name).Checked = true;
                C<DateTimePicker>(d, name + "To").Value = b ?? a;
                C<DateTimePicker>(d, name + "To").Checked = b.HasValue;
            };
            Assert.Equal(3, Count(db, p, dates("dateExpiration", new DateTime(2027, 2, 1), new DateTime(2027, 5, 31))));
            Assert.Equal(3, Count(db, p, dates("dateExpiration", new DateTime(2027, 5, 31), new DateTime(2027, 2, 1))));
            Assert.Equal(2, Count(db, p, dates("datePurchase", new DateTime(2026, 1, 15), null)));
            Assert.Equal(2, Count<FormFindPurchase>(db, p, d =>
            {
                C<DateTimePicker>(d, "datePurchaseTo").Value = new DateTime(2026, 1, 15);
                C<DateTimePicker>(d, "datePurchaseTo").Checked = true;
            }));
            Assert.Equal(8, Count<FormFindPurchase>(db, p, d => C<ComboBox>(d, "cbProduct").SelectedIndex = 1));
            Assert.Equal(7, Count<FormFindPurchase>(db, p, d =>
            {
                C<ComboBox>(d, "cbProduct").SelectedIndex = 1;
                C<CheckBox>(d, "chkIncludeUpdates").Checked = false;
            }));
            Assert.Equal(6, Count<FormFindPurchase>(db, p, d => C<ComboBox>(d, "cbProduct").SelectedIndex = 2));
            Assert.Equal(3, Count<FormFindPurchase>(db, p, d =>
            {
                dates("datePurchase", new DateTime(2026, 3, 31), new DateTime(2026, 1, 1))(d);
                C<ComboBox>(d, "cbProduct").SelectedIndex = 1;
            }));
        }

        [Fact]
        public void FindCustomerAndTextCriteria()
        {
            string db = TestUtil.CreateDb(), c = "SELECT COUNT(*) FROM Customers WHERE 1", p = "SELECT COUNT(*) FROM Purchases,Customers WHERE Purchases.CustomerID=Customers.CustomerID";
            TestUtil.Scalar(db, "INSERT INTO Customers (CustomerID, LastName, CountryID, AltEmail) VALUES (7, 'O''Brien', 'DE', 'alt@example.com');");
            Assert.Equal(1, Count<FormFindCustomer>(db, c, d => C<TextBox>(d, "textLastName").Text = "O'Brien"));
            Assert.Equal(7, Count<FormFindCustomer>(db, c, d => C<ComboBox>(d, "cbCountry").SelectedIndex = 0));
            Assert.Equal(2, Count<FormFindCustomer>(db, c, d => C<ComboBox>(d, "cbCountry").SelectedIndex = 1));
            Assert.Equal(1, Count<FormFindCustomer>(db, c, d => C<TextBox>(d, "textEmail").Text = "alt@example.com"));
            Assert.Equal(0, Count<FormFindCustomer>(db, c, d =>
            {
                C<TextBox>(d, "textEmail").Text = "alt@example.com";
                C<TextBox>(d, "textLastName").Text = "Smith";
            }));

            Assert.Equal(1, Count<FormFindText>(db, c, d => C<TextBox>(d, "textToSearch").Text = "rembl"));
            Assert.Equal(0, Count<FormFindText>(db, c, d => C<TextBox>(d, "textToSearch").Text = "Main St"));
            Assert.Equal(1, Count<FormFindText>(db, c, d =>
            {
                C<TextBox>(d, "textToSearch").Text = "Main St";
                C<CheckBox>(d, "chkAddress").Checked = true;
            }));
            Assert.Equal(0, Count<FormFindText>(db, p, d =>
            {
                C<TextBox>(d, "textToSearch").Text = "Smith";
                C<CheckBox>(d, "chkPurchaseNotes").Checked = true;
            }));
            Assert.Equal(2, Count<FormFindText>(db, p, d =>
            {
                C<TextBox>(d, "textToSearch").Text = "NK#%";
                C<CheckBox>(d, "chkPurchaseNotes").Checked = true;
            }));
        }
    }
}

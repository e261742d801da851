/*
 * Tests the receipt and invoice PDFs in two ways. End to end, MainForm runs a query into the grid,
 * and its menu handler shows the fields form and then saves. The external pdftotext tool turns the
 * saved PDF into text, which regexes then check. Directly, FSPurchase.LoadOrderInfo reads
 * purchases inserted into a fresh database, and the tests check its order number, customer PO,
 * title and the label and amount rows of the returned table. The MakePdf overloads wrap the first
 * way; Order and Line wrap the second.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using QUATELIXMgr;
using Xunit;

namespace QUATELIX.Tests
{
    public class PdfTests
    {
        /// <summary>
        /// String.Format in the second MakePdf overload fills {0} with the customer ID and {1} with
        /// the purchase date.
        /// </summary>
        const string Query = "SELECT PurchaseDate,ProductID,Quantity,Expiration,OrderNumber,Customers.* FROM Purchases,Customers " +
            "WHERE Purchases.CustomerID=Customers.CustomerID AND Customers.CustomerID={0} AND PurchaseDate=\"{1}\";";

        /// <summary>
        /// Runs the query, picks the grid row and makes the receipt/invoice; the fields form and
        /// then the save dialog are accepted (or the fields form cancelled) with the file name
        /// preset on the form's save dialog. Returns the PDF's text, or null when none was written.
        /// </summary>
        static string MakePdf(string query, out List<string> shown, bool save = true, string db = null)
        {
            // A fresh GUID name in the temp folder keeps tests apart, and File.Exists on it later
            // tells whether anything was saved.
            string pdf = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
            using (MainForm form = new MainForm())
            {
                form.DbName = db ?? TestUtil.CreateDb();
                form.Show();
                TestUtil.Get<RichTextBox>(form, "rchtxtQuery").Text = query;
                TestUtil.Click(form, "btnExecute_Click");
                // Row 0 is the row the menu handler acts on.
                TestUtil.Set(form, "gridRow", 0);
                // Saving answers the fields form and then the save dialog; otherwise the one form
                // shown is closed, and no handler is left waiting for the next test's forms.
                Action<Form> first = f =>
                {
                    // The file name is set while the fields form is showing, and the accept click
                    // is queued with BeginInvoke, so it runs after this handler returns.
                    if (f is FieldsForm && save)
                        TestUtil.Get<SaveFileDialog>(f, "savePdfDlg").FileName = pdf;
                    f.BeginInvoke((Action)(() => { if (f is FieldsForm && save) f.AcceptButton.PerformClick(); else f.Close(); }));
                };
                // Expect takes one handler per form in the order they show and returns a record of
                // each form shown. When saving, a second handler accepts the next form by its
                // AcceptButton.
                shown = save ? TestUtil.Expect(first, f => f.BeginInvoke((Action)f.AcceptButton.PerformClick)) : TestUtil.Expect(first);
                // LeftOpen returning 0 means every form the menu handler opened was closed again.
                Assert.Equal(0, TestUtil.LeftOpen(() => TestUtil.Click(form, "makeReceiptInvoiceToolStripMenuItem_Click")));
            }
            if (!File.Exists(pdf))
                return null;
            // The -layout option keeps each label and its amount on one text line, which regexes
            // such as Total\s+\S*74\.00 rely on. The wait is capped at 30 seconds.
            Process.Start(new ProcessStartInfo("pdftotext", "-layout \"" + pdf + "\" \"" + pdf + ".txt\"") { UseShellExecute = false }).WaitForExit(30000);
            string text = File.ReadAllText(pdf + ".txt");
            // Both temp files are removed once the text has been read.
            File.Delete(pdf);
            File.Delete(pdf + ".txt");
            return text;
        }

        static string MakePdf(int customerId, string date)
        {
            List<string> shown;
            string text = MakePdf(String.Format(Query, customerId, date), out shown);
            // When no PDF was written, the assertion message lists the forms that were shown, such
            // as an error message.
            Assert.True(text != null, String.Join("\n", shown));
            return text;
        }

        [Fact]
        public void ReceiptForTwoItemsWithFeeAndCard()
        {
            string text = MakePdf(1, "2026-01-15");
            Assert.Contains("Sales Receipt", text);
            Assert.Contains(DateTime.Today.ToLongDateString(), text);
            Assert.Contains("519462", text);
            // The \S* before each amount allows any currency symbol; 69 subtotal plus 5 shipping
            // gives the 74 total.
            Assert.Matches(@"Subtotal\s+\S*69\.00", text);
            // The fee of the first line is the only shipping; the second line has none.
            Assert.Matches(@"Shipping\s+\S*5\.00", text);
            Assert.Matches(@"Total\s+\S*74\.00", text);
            Assert.Matches(@"Paid by credit card\s+\S*74\.00\s+\(xxxx2315\)", text);
            // The amount due is printed as a plain 0, not as a currency value.
            Assert.Matches(@"Amount Due\s+0\s", text);
            // Without a reseller the customer comes first and sold-to reads Same.
            Assert.Matches(@"(?s)John Smith.*Sold to:\s+Same", text);
        }

        [Fact]
        public void InvoiceForPaperCostLeavesTheTotalDue()
        {
            string text = MakePdf(4, "2026-04-20");
            Assert.Contains("Sales Invoice", text);
            Assert.Matches(@"Total\s+\S*20\.00", text);
            Assert.Matches(@"Amount Due\s+\S*20\.00", text);
            // An invoice has no paid line at all.
            Assert.DoesNotContain("Paid", text);
        }

        [Fact]
        public void OrderAndCustomerPoFromNotes()
        {
            string text = MakePdf(2, "2026-02-10");
            Assert.Contains("Order number: A100", text);
            Assert.Contains("PO: B200", text);
        }

        [Fact]
        public void ResellerAddressFirstAndCustomerSoldTo()
        {
            string text = MakePdf(1, "2026-05-02");
            Assert.Matches(@"(?s)Software Shop LLC.*Rita Reseller.*Sold to:\s+John Smith\s+12 Main St", text);
        }

        [Fact]
        public void CustomerWithoutPurchaseWritesNothing()
        {
            string db = TestUtil.CreateDb();
            using (var conn = TestUtil.Open(db))
                new System.Data.SQLite.SQLiteCommand("INSERT INTO Customers (CustomerID, FirstName, LastName) VALUES (7,'No','Order');", conn).ExecuteNonQuery();
            List<string> shown;
            string text = MakePdf("SELECT PurchaseDate,Customers.* FROM Customers LEFT JOIN Purchases ON Purchases.CustomerID=Customers.CustomerID WHERE Customers.CustomerID=7;", out shown, false, db);
            Assert.Null(text);
            // The only form shown is the missing-purchase message, recorded with nothing before
            // the bar.
            Assert.Equal(new[] { "|" + QUATELIXMgr.Resources.Messages.Purchase_Missing }, shown);
        }

        [Fact]
        public void CancelWritesNothing()
        {
            List<string> shown;
            Assert.Null(MakePdf(String.Format(Query, 1, "2026-01-15"), out shown, false));
            // Cancelling closes the fields form, and no save or message follows.
            Assert.Single(shown);
        }

        /// <summary>
        /// Inserts two purchases for customer 3 on 2030-01-01: EDT with cost1, fee1 and notes1, and
        /// VWR with cost2, notes2 and no fee. Nulls become DBNull, so they are stored as SQL NULL.
        /// It returns LoadOrderInfo's table and its ref outputs.
        /// </summary>
        static DataTable Order(string notes1, double cost1, double? fee1, string notes2, double? cost2, out string orderNum, out string custPo, out string title)
        {
            string db = TestUtil.CreateDb();
            using (var conn = TestUtil.Open(db))
            {
                var cmd = new System.Data.SQLite.SQLiteCommand("INSERT INTO Purchases (CustomerID, ProductID, PurchaseDate, Quantity, Cost, Fee, Notes) VALUES " +
                    "(3,'EDT','2030-01-01',1,@c1,@f1,@n1), (3,'VWR','2030-01-01',1,@c2,NULL,@n2);", conn);
                cmd.Parameters.AddWithValue("@c1", cost1);
                cmd.Parameters.AddWithValue("@f1", (object)fee1 ?? DBNull.Value);
                cmd.Parameters.AddWithValue("@n1", (object)notes1 ?? DBNull.Value);
                cmd.Parameters.AddWithValue("@c2", (object)cost2 ?? DBNull.Value);
                cmd.Parameters.AddWithValue("@n2", (object)notes2 ?? DBNull.Value);
                cmd.ExecuteNonQuery();
                orderNum = custPo = title = "";
                // The reseller value is passed in as -1 and not checked afterwards.
                int reseller = -1;
                return FSPurchase.LoadOrderInfo(conn, 3, new DateTime(2030, 1, 1), ref orderNum, ref custPo, ref title, ref reseller);
            }
        }

        /// <summary>
        /// Returns "label=amount" from columns 0 and 4 of the first row whose label starts with id,
        /// or null. The prefix match lets the paid label find the row that carries the masked card
        /// after it.
        /// </summary>
        static string Line(DataTable t, string id)
        {
            foreach (DataRow r in t.Rows)
                if (r[0].ToString().StartsWith(id))
                    return r[0] + "=" + r[4];
            return null;
        }

        [Theory]
        // The card number is masked to its last 4 digits; a short one shows as it is.
        [InlineData("OO77 123456", "OO77 999", "77", "(xx3456)")]
        [InlineData("OO77 99", null, "77", "(99)")]
        // No card number: no paid line, though zero is due.
        [InlineData("OO77 ", null, "77", null)]
        [InlineData(null, "no order", "", null)]
        public void PaidLineFromCardNumberInNotes(string notes1, string notes2, string orderExpected, string paidSuffix)
        {
            // The total is 40 + 10 + the 2.5 fee = 52.5.
            DataTable t = Order(notes1, 40, 2.5, notes2, 10, out string orderNum, out string custPo, out string title);
            Assert.Equal(orderExpected, orderNum);
            Assert.Equal(Messages.PDF_Sales_Receipt, title);
            Assert.Equal(Messages.PDF_Total + "=" + 52.5.ToString("C"), Line(t, Messages.PDF_Total));
            // With notes "OO77 123456" the paid row reads the paid label, then " (xx3456)=", then
            // 52.5 as currency.
            Assert.Equal(paidSuffix == null ? null : Messages.PDF_Paid_CC + " " + paidSuffix + "=" + 52.5.ToString("C"), Line(t, Messages.PDF_Paid_CC));
            Assert.Equal(Messages.PDF_Amount_Due + "=0", Line(t, Messages.PDF_Amount_Due));
        }

        [Fact]
        public void PaperPriceOnOneLineMakesAnUnpaidInvoice()
        {
            // An unset cost on the second line bills the flat 25, not the first line's cost.
            DataTable t = Order("OO5 12345678", -40, 2.5, null, null, out string orderNum, out string custPo, out string title);
            Assert.Equal(Messages.PDF_Sales_Invoice, title);
            // The cost of -40 is shown as 40 and turns the order into an invoice.
            Assert.Equal(40.0.ToString("C"), t.Rows[0][4]);
            Assert.Equal(25.0.ToString("C"), t.Rows[1][4]);
            Assert.Equal(Messages.PDF_Shipping + "=" + 2.5.ToString("C"), Line(t, Messages.PDF_Shipping));
            Assert.Null(Line(t, Messages.PDF_Paid_CC));
            // Nothing is paid, so all of 40 + 25 + 2.5 = 67.5 is due.
            Assert.Equal(Messages.PDF_Amount_Due + "=" + 67.5.ToString("C"), Line(t, Messages.PDF_Amount_Due));
        }

        [Theory]
        [InlineData("PO: A100 via web Cust PO: B200", "A100", "B200")]
        // The card pattern is tried first and wins.
        [InlineData("OO42 1 PO: A100 x Cust PO: B200", "42", "")]
        // A PO without a customer PO does not match at all.
        [InlineData("PO: A100 via web", "", "")]
        public void OrderNumberAndCustomerPoFromNotes(string notes, string orderExpected, string poExpected)
        {
            // Only the first line's notes feed the order number and customer PO here.
            Order(notes, 40, null, null, 10, out string orderNum, out string custPo, out string title);
            Assert.Equal(orderExpected, orderNum);
            Assert.Equal(poExpected, custPo);
        }
    }
}

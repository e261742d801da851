/*
 * Checks the export command of MainForm. Each test opens a form on a fresh database, runs a query
 * that joins purchases to customers, answers the export dialog and reads the file it wrote. Export
 * writes to a unique temporary file, reads it as UTF-16 and deletes it. The assertions compare
 * whole lines, so the column order of Query and the empty fields both matter. The tests cover the
 * default tab format over all rows, the comma delimiter, an edited format over two selected rows,
 * and a target that cannot be written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using QUATELIXMgr;
using Xunit;

namespace QUATELIX.Tests
{
    public class ExportTests
    {
        /// <summary>
        /// Sorting by date and then product fixes the position of every line. ProductID and
        /// PurchaseDate lead, and Customers.* supplies the remaining fields.
        /// </summary>
        const string Query = "SELECT Purchases.ProductID, Purchases.PurchaseDate, Customers.* FROM Purchases, Customers " +
            "WHERE Purchases.CustomerID=Customers.CustomerID ORDER BY PurchaseDate, Purchases.ProductID;";

        /// <summary>
        /// Expected dates use the current culture's short date, the form the export is asserted to
        /// write.
        /// </summary>
        static string Date(int y, int m, int d)
        {
            return new DateTime(y, m, d).ToShortDateString();
        }

        /// <summary>Runs Edit > Export on the grid, answering the dialog with the given delimiter and format.</summary>
        static string[] Export(MainForm form, bool comma, string format)
        {
            // A Guid name keeps repeated exports from sharing a file.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            // Registered before the menu click that opens the dialog. When comma is false the
            // delimiter is left as the dialog sets it, and a null format keeps the dialog's own.
            TestUtil.Expect(f =>
            {
                if (comma)
                    TestUtil.Get<RadioButton>(f, "rbComma").Checked = true;
                if (format != null)
                    TestUtil.Get<TextBox>(f, "txtFormat").Text = format;
                TestUtil.Get<TextBox>(f, "txtFileName").Text = file;
                TestUtil.Get<Button>(f, "btnOK").PerformClick();
            });
            TestUtil.Click(form, "exportRecordsToolStripMenuItem_Click");
            // Read as UTF-16, the encoding the export is expected to use; the file is deleted
            // right after, so nothing is left in the temp folder.
            string[] lines = File.ReadAllLines(file, Encoding.Unicode);
            File.Delete(file);
            return lines;
        }

        /// <summary>
        /// The caller owns the returned form and disposes it with using.
        /// </summary>
        static MainForm Open()
        {
            MainForm form = new MainForm();
            form.DbName = TestUtil.CreateDb();
            form.Show();
            TestUtil.Get<RichTextBox>(form, "rchtxtQuery").Text = Query;
            TestUtil.Click(form, "btnExecute_Click");
            return form;
        }

        [Fact]
        public void ExportsEveryRowWithTabAndCommaFormats()
        {
            using (MainForm form = Open())
            {
                string[] lines = Export(form, false, null);
                // The test picks no rows, and all twelve query rows are written.
                Assert.Equal(12, lines.Length);
                // Empty fields still get their tab, so trailing empty columns end the line with a
                // run of tabs.
                Assert.Equal("Editor\t" + Date(2026, 1, 15) + "\t\tJohn\tSmith\t12 Main St\t\tSpringfield\tIL\t62701\tUnited States\t" +
                    "john.smith@example.com\t\t217-555-0101\t\t\t", lines[0]);
                Assert.Equal("Viewer\t" + Date(2026, 1, 15) + "\t\tJohn\tSmith\t12 Main St\t\tSpringfield\tIL\t62701\tUnited States\t" +
                    "john.smith@example.com\t\t217-555-0101\t\t\t", lines[1]);
                Assert.Equal("Suite\t" + Date(2026, 2, 10) + "\tTremblay Inc\tMarie\tTremblay\t400 Rue Sainte-Catherine\t\tMontreal\tQC\tH3B 1A7\t" +
                    "Canada\tmarie@example.ca\t\t514-555-0102\t\t\t", lines[2]);
                Assert.Equal("Editor\t" + Date(2026, 11, 12) + "\t\tPaul\tPaper\t77 Elm St\t\tBoston\tMA\t02108\tUnited States\t" +
                    "\t\t617-555-0106\t\t\t", lines[11]);

                // A second export from the same form with the comma delimiter; the grid rows are
                // unchanged.
                lines = Export(form, true, null);
                Assert.Equal(12, lines.Length);
                Assert.Equal("Editor Update," + Date(2026, 7, 1) + ",,Bruce,Wallace,8 George St,,Sydney,NSW,2000,Australia," +
                    "bruce@example.com.au,,,,,", lines[7]);
                Assert.Equal("Suite," + Date(2026, 10, 30) + ",Software Shop LLC,Rita,Reseller,1 Market St,,San Francisco,CA,94105,United States," +
                    "sales@example.com,,415-555-0105,,,", lines[10]);
            }
        }

        [Fact]
        public void ExportThatCannotWriteShowsTheError()
        {
            using (MainForm form = Open())
            {
                List<string> shown = TestUtil.Expect(f =>
                {
                    // A directory path cannot be opened as a file for writing, so the export
                    // fails.
                    TestUtil.Get<TextBox>(f, "txtFileName").Text = Path.GetTempPath();
                    TestUtil.Get<Button>(f, "btnOK").PerformClick();
                }, m => m.Close());
                Assert.Equal(0, TestUtil.LeftOpen(() => TestUtil.Click(form, "exportRecordsToolStripMenuItem_Click")));
                // The export dialog, then the error.
                Assert.Equal(2, shown.Count);
            }
        }

        [Fact]
        public void ExportsEditedFormatForTwoSelectedRows()
        {
            using (MainForm form = Open())
            {
                DataGridView grid = TestUtil.Get<DataGridView>(form, "queryGridView");
                // ClearSelection drops any row the grid selected after the query, so only rows 2
                // and 6 are exported.
                grid.ClearSelection();
                grid.Rows[2].Selected = true;
                grid.Rows[6].Selected = true;
                // The bracketed part is written only when its field has a value: the row without
                // an e-mail ends right after the comma.
                string[] lines = Export(form, true, "%FirstName% %LastName%,[<%Email%>]");
                // Sorting makes the check independent of the order in which the selected rows are
                // exported.
                Array.Sort(lines);
                Assert.Equal(new[] { "Marie Tremblay,<marie@example.ca>", "Paul Paper," }, lines);
            }
        }
    }
}

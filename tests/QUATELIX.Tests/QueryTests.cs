/*
 * Runs three statements through the query box of a form opened on a fresh database. A select must
 * fill the grid, an update must report success in a message box and change the file, and a bad
 * table name must appear in the error message.
 */
using System.Windows.Forms;
using QUATELIXMgr;
using Xunit;

namespace QUATELIX.Tests
{
    public class QueryTests
    {
        [Fact]
        public void ExecuteRunsSelectUpdateAndReportsErrors()
        {
            string db = TestUtil.CreateDb();
            using (MainForm form = new MainForm())
            {
                form.DbName = db;
                form.Show();
                RichTextBox query = TestUtil.Get<RichTextBox>(form, "rchtxtQuery");
                DataGridView grid = TestUtil.Get<DataGridView>(form, "queryGridView");

                // The leading blanks, line break and lowercase keyword check that the text is
                // still run as a query that fills the grid.
                query.Text = "  select\n* FROM Customers;";
                TestUtil.Click(form, "btnExecute_Click");
                Assert.Equal(6, grid.Rows.Count);

                query.Text = "UPDATE Customers SET City='Paris' WHERE CustomerID=4;";
                // Expect is set up before the click because the message box is modal; it closes
                // the box and records its title and text.
                var shown = TestUtil.Expect(f => f.Close());
                TestUtil.Click(form, "btnExecute_Click");
                Assert.Contains(QUATELIXMgr.Resources.Messages.Query_Executed, shown[0]);
                Assert.Equal("Paris", TestUtil.Scalar(db, "SELECT City FROM Customers WHERE CustomerID=4"));

                query.Text = "SELECT * FROM NoSuchTable;";
                shown = TestUtil.Expect(f => f.Close());
                TestUtil.Click(form, "btnExecute_Click");
                Assert.Contains("NoSuchTable", shown[0]);
            }
        }
    }
}

/*
 * Drive the main form the way a user would: startup with and without a database path, opening and
 * closing files, saved queries, copying cells, the about box, and settings that carry over to the
 * next start. Private controls and handlers are reached by reflection. Each modal dialog is
 * answered by an Expect handler that is set up before the click that opens it, because that click
 * does not return until the dialog closes.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using QUATELIXMgr;
using Xunit;

namespace QUATELIX.Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstStartOpensTheSampleAndRunsItsQuery()
        {
            // The sample must sit beside the program's assembly; CreateDb deletes any earlier file
            // there and rebuilds it from the script.
            string sample = Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "SampleDb.s3db");
            TestUtil.CreateDb(sample);
            using (MainForm form = new MainForm())
            {
                // No DbName is set, so the form has to fall back to the sample and run its query
                // while it starts.
                form.Show();
                DataGridView grid = TestUtil.Get<DataGridView>(form, "queryGridView");
                Assert.Equal(10, grid.Rows.Count);
                Assert.Equal(sample, TestUtil.Get<string>(form, "dbName"));
                Assert.Equal("QUATELIX Manager - " + sample, form.Text);
                // The query ran and let the file go.
                Assert.Equal(0, TestUtil.Handles(sample));
            }
        }

        [Fact]
        public void StartWithPathShowsItAndSkipsTheSample()
        {
            string db = TestUtil.CreateDb();
            using (MainForm form = new MainForm())
            {
                // Setting DbName before Show is what makes the form skip the sample. The grid must
                // then stay empty and closing must be allowed.
                form.DbName = db;
                form.Show();
                Assert.EndsWith(" - " + db, form.Text);
                Assert.Equal(0, TestUtil.Get<DataGridView>(form, "queryGridView").Rows.Count);
                Assert.True(TestUtil.Get<ToolStripButton>(form, "tbCloseDB").Enabled);
            }
        }

        [Fact]
        public void OpenAndCloseDatabaseFollowTitleAndMenus()
        {
            string db = TestUtil.CreateDb();
            using (MainForm form = new MainForm())
            {
                form.Show();
                ToolStripMenuItem close = TestUtil.Get<ToolStripMenuItem>(form, "closeDBToolStripMenuItem");
                // The form may have opened the sample at startup, so it is closed first; the title
                // left behind is the bare title that later asserts build on.
                close.PerformClick();
                string title = form.Text;
                Assert.False(close.Enabled);

                // The handler types the path into Mono's file dialog and presses its open button,
                // as a user would.
                TestUtil.Expect(f => TestUtil.ChooseFile(TestUtil.Get<OpenFileDialog>(form, "opnfiledlg"), db));
                TestUtil.Get<ToolStripButton>(form, "tbOpenDB").PerformClick();
                Assert.Equal(title + " - " + db, form.Text);

                // Opening a second file must replace the first path in the title, not add a second
                // suffix.
                string other = TestUtil.CreateDb();
                TestUtil.Expect(f => TestUtil.ChooseFile(TestUtil.Get<OpenFileDialog>(form, "opnfiledlg"), other));
                TestUtil.Get<ToolStripButton>(form, "tbOpenDB").PerformClick();
                Assert.Equal(title + " - " + other, form.Text);

                close.PerformClick();
                Assert.Equal(title, form.Text);
                Assert.Null(TestUtil.Get<string>(form, "dbName"));
            }
        }

        [Fact]
        public void SavedQueryRunsFromTheQueriesMenu()
        {
            using (MainForm form = new MainForm())
            {
                form.DbName = TestUtil.CreateDb();
                form.Show();
                ToolStripMenuItem queries = TestUtil.Get<ToolStripMenuItem>(form, "queriesToolStripMenuItem");
                // Single throws if the menu has no item with this text, or more than one.
                queries.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "First 10 purchases").PerformClick();
                Assert.Equal(10, TestUtil.Get<DataGridView>(form, "queryGridView").Rows.Count);
            }
        }

        [Fact]
        public void CopyPutsSelectedCellsOnTheClipboard()
        {
            using (MainForm form = new MainForm())
            {
                form.DbName = TestUtil.CreateDb();
                form.Show();
                TestUtil.Get<RichTextBox>(form, "rchtxtQuery").Text = "SELECT FirstName, LastName FROM Customers WHERE CustomerID=2;";
                TestUtil.Click(form, "btnExecute_Click");
                DataGridView grid = TestUtil.Get<DataGridView>(form, "queryGridView");
                // Only one cell is selected, the LastName column of the single row. Trim drops any
                // line ending the copy adds.
                grid.ClearSelection();
                grid.Rows[0].Cells[1].Selected = true;
                TestUtil.Get<ToolStripMenuItem>(form, "menuEditCopy").PerformClick();
                Assert.Equal("Tremblay", Clipboard.GetText().Trim());
            }
        }

        [Fact]
        public void AboutShowsProductVersionAndCopyright()
        {
            using (MainForm form = new MainForm())
            {
                form.DbName = TestUtil.CreateDb();
                form.Show();
                string[] texts = null;
                // The labels are read and the dialog is accepted inside the modal loop, so texts
                // is already filled when PerformClick returns. The order must match the order of
                // the about box's controls.
                TestUtil.Expect(f =>
                {
                    texts = f.Controls.OfType<Label>().Select(l => l.Text).ToArray();
                    f.AcceptButton.PerformClick();
                });
                TestUtil.Get<ToolStripMenuItem>(form, "aboutToolStripMenuItem").PerformClick();
                Assert.Equal(new[] { "QUATELIX Manager", "Version 1.0.0.0", "Copyright © QUATELIX" }, texts);
            }
        }

        [Fact]
        public void WindowAndQueryPanelComeBackOnTheNextStart()
        {
            // The settings are reset in finally, even if an assert fails, so the saved size and
            // panel state cannot leak into other tests.
            try
            {
                using (MainForm form = new MainForm())
                {
                    form.DbName = TestUtil.CreateDb();
                    form.Show();
                    TestUtil.Get<ToolStripMenuItem>(form, "showQueryToolStripMenuItem").PerformClick();
                    form.Size = new Size(900, 650);
                    // The second form can only get these values back if closing this one stores
                    // them.
                    form.Close();
                }
                using (MainForm form = new MainForm())
                {
                    form.DbName = TestUtil.CreateDb();
                    form.Show();
                    Assert.Equal(new Size(900, 650), form.Size);
                    Assert.False(TestUtil.Get<SplitContainer>(form, "splitContainer1").Panel1Collapsed);
                    Assert.True(TestUtil.Get<ToolStripMenuItem>(form, "showQueryToolStripMenuItem").Checked);
                }
            }
            finally
            {
                QUATELIXMgr.Properties.Settings.Default.Reset();
            }
        }
    }
}

using System.IO;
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
            string sample = Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "SampleDb.s3db");
            TestUtil.CreateDb(sample);
            using (MainForm form = new MainForm())
            {
                form.Show();
                DataGridView grid = TestUtil.Get<DataGridView>(form, "queryGridView");
                Assert.Equal(10, grid.Rows.Count);
                Assert.Equal(sample, TestUtil.Get<string>(form, "dbName"));
            }
        }
    }
}

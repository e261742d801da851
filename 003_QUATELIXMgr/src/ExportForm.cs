using System.Windows.Forms;
namespace QUATELIXMgr
{
    // PLACEHOLDER: replaced by the export work
    public class ExportForm : Form
    {
        public string ExportFileName = "";
        public string ExportFormat = "";
    }
}

using System.Data;
using System.Windows.Forms;
namespace QUATELIXMgr
{
    // PLACEHOLDER: replaced by the PDF work
    public class FieldsForm : Form
    {
        public static void CreatePdf(string title, string firstAddress, string soldToAddress, string orderNumber, string customerPo, DataTable itemsTable)
        {
        }
    }
}

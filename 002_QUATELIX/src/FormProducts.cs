using System.Data.SQLite;
using System.Windows.Forms;
namespace QUATELIX
{
    // PLACEHOLDER: replaced by the products work
    public class FormProducts : Form
    {
        public SQLiteConnection sqlconn;
    }
}

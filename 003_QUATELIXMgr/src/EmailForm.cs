using System.Collections.Generic;
using System.Data.SQLite;
using System.Windows.Forms;
using QUATELIX;
namespace QUATELIXMgr
{
    // PLACEHOLDER: replaced by the e-mail work
    public class EmailForm : Form
    {
        public SQLiteConnection sqlconn;
        public List<FSPurchase> Purchases = new List<FSPurchase>();
    }
}

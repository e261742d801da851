using System;
using System.Windows.Forms;

namespace QUATELIXMgr
{
    static class Program
    {
        /// <summary>
        /// Starts the main window; a first argument is the database to open.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            MainForm form = new MainForm();
            if (args.Length > 0)
            {
                form.DbName = args[0];
            }
            Application.Run(form);
        }
    }
}

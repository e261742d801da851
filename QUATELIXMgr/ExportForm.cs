using System;
using System.Windows.Forms;
using QUATELIX;

namespace QUATELIXMgr
{
    /// <summary>
    /// Asks for the export file and the format that MainForm fills for each row with
    /// FSPurchase.ProcessVariables.
    /// </summary>
    public partial class ExportForm : Form
    {
        public string ExportFileName = "";
        public string ExportFormat = "";

        public ExportForm()
        {
            InitializeComponent();
            txtFormat.Text = FSPurchase.GetDefaultExportFormat("\t");
        }

        /// <summary>
        /// Choosing a delimiter replaces the format with the default one for it; the text stays
        /// editable afterwards.
        /// </summary>
        private void rbDelimiter_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender as RadioButton).Checked)
                txtFormat.Text = FSPurchase.GetDefaultExportFormat(rbComma.Checked ? "," : "\t");
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = Resources.Messages.Export_Filter;
            dlg.FileName = txtFileName.Text;
            if (dlg.ShowDialog(this) == DialogResult.OK)
                txtFileName.Text = dlg.FileName;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            ExportFileName = txtFileName.Text;
            ExportFormat = txtFormat.Text;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}

/*
 * Collects a search string and a set of field checkboxes, then builds a WHERE-style fragment into
 * the public CommandText for the caller to read once the dialog returns OK. Each checked field
 * adds one LIKE test, and the tests are joined with OR. Checking the purchase-notes box replaces
 * all customer fields with a single Notes test and greys out the other boxes. Callers set
 * CanShowPurchasesCheckBox before showing the form, and read CommandText and ShowPurchases
 * afterwards.
 */
using System;
using System.Windows.Forms;

using FSControlsLib;

namespace QUATELIX
{
    public partial class FormFindText : Form
    {
        /// <summary>
        /// When false, Load disables the purchase-notes checkbox, which the designer leaves
        /// unchecked.
        /// </summary>
        public bool CanShowPurchasesCheckBox = true;
        public bool ShowPurchases = true;
        public string CommandText = "";

        /// <summary>
        /// Goes between field tests, and only when CommandText already holds text, so the fragment
        /// never starts with OR.
        /// </summary>
        const string Operation = " OR ";

        public FormFindText()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Doubles every double quote, then wraps the value in a double-quoted LIKE pattern. With
        /// no % the value matches anywhere, so Name with ab"c gives Name LIKE "%ab""c%". A value
        /// that already contains % is used as the whole pattern, so a% gives Name LIKE "a%", a
        /// prefix match. An empty value gives LIKE "%%".
        /// </summary>
        internal string PrepField(string dbName, string value)
        {
            value = value.Replace("\"", "\"\"");

            if (value.IndexOf('%') == -1)
            {
                return dbName + " LIKE \"%" + value + "%\"";
            }
            else
            {
                return dbName + " LIKE \"" + value + "\"";
            }
        }

        private void btnFind_Click(object sender, EventArgs e)
        {
            // The purchase-notes search stands alone: the customer checkboxes are ignored here
            // even if they are still checked.
            if (chkPurchaseNotes.Checked)
            {
                if (CommandText.Length > 0)
                    CommandText += Operation;

                CommandText += PrepField("Notes", textToSearch.Text);
            }
            else
            {
                if (chkFirstName.Checked)
                {
                    if (CommandText.Length > 0)
                        CommandText += Operation;

                    CommandText += PrepField("FirstName", textToSearch.Text);
                }

                if (chkLastName.Checked)
                {
                    if (CommandText.Length > 0)
                        CommandText += Operation;

                    CommandText += PrepField("LastName", textToSearch.Text);
                }

                if (chkCompany.Checked)
                {
                    if (CommandText.Length > 0)
                        CommandText += Operation;

                    CommandText += PrepField("Company", textToSearch.Text);
                }

                if (chkAddress.Checked)
                {
                    if (CommandText.Length > 0)
                        CommandText += Operation;

                    CommandText += PrepField("StreetAddress", textToSearch.Text);
                }

                if (chkAddress2.Checked)
                {
                    if (CommandText.Length > 0)
                        CommandText += Operation;

                    CommandText += PrepField("StreetAddress2", textToSearch.Text);
                }

                if (chkEmail.Checked)
                {
                    if (CommandText.Length > 0)
                        CommandText += Operation;

                    CommandText += PrepField("Email", textToSearch.Text);
                }

                if (chkAltEmail.Checked)
                {
                    if (CommandText.Length > 0)
                        CommandText += Operation;

                    CommandText += PrepField(" AltEmail", textToSearch.Text);
                }

                if (chkCustNotes.Checked)
                {
                    if (CommandText.Length > 0)
                        CommandText += Operation;

                    CommandText += PrepField("Comments", textToSearch.Text);
                }
            }

            // Tells the caller which kind of fragment CommandText holds. If nothing is checked,
            // CommandText stays as it was and the dialog still returns OK.
            ShowPurchases = chkPurchaseNotes.Checked;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void FormFindText_Load(object sender, EventArgs e)
        {
            if (!CanShowPurchasesCheckBox)
                chkPurchaseNotes.Enabled = false;

            CenterToParent();
        }

        /// <summary>
        /// Disables the customer fields while purchase notes is checked, matching btnFind_Click,
        /// which ignores them in that mode.
        /// </summary>
        private void chkPurchaseNotes_CheckedChanged(object sender, EventArgs e)
        {
            chkFirstName.Enabled = !chkPurchaseNotes.Checked;
            chkLastName.Enabled = !chkPurchaseNotes.Checked;
            chkCompany.Enabled = !chkPurchaseNotes.Checked;
            chkAddress.Enabled = !chkPurchaseNotes.Checked;
            chkAddress2.Enabled = !chkPurchaseNotes.Checked;
            chkEmail.Enabled = !chkPurchaseNotes.Checked;
            chkAltEmail.Enabled = !chkPurchaseNotes.Checked;
            chkCustNotes.Enabled = !chkPurchaseNotes.Checked;
        }
    }
}

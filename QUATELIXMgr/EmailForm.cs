using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Net;
using System.Net.Mail;
using System.Windows.Forms;

using QUATELIX;

namespace QUATELIXMgr
{
    /// <summary>
    /// Edit > Email: sends one message per purchase in Purchases. From, Subject and Body are
    /// templates filled by FSPurchase.ProcessVariables for each purchase. The texts and the SMTP
    /// settings are kept in the program's settings; the password only as FSUtils.Encrypt gives it.
    /// </summary>
    public partial class EmailForm : Form
    {
        public SQLiteConnection sqlconn;
        /// <summary>
        /// Null entries, for rows whose customer or purchase was not found, are skipped.
        /// </summary>
        public List<FSPurchase> Purchases = new List<FSPurchase>();

        public EmailForm()
        {
            InitializeComponent();
        }

        private void EmailForm_Load(object sender, EventArgs e)
        {
            Properties.Settings set = Properties.Settings.Default;
            txtFrom.Text = set.Email_From;
            txtSubject.Text = set.Email_Subject;
            txtBody.Text = set.Email_Body;
            txtServer.Text = set.Smtp_Server;
            numPort.Value = set.Smtp_Port;
            txtUser.Text = set.Smtp_User;
            txtPassword.Text = FSUtils.Decrypt(set.Smtp_Password);

            CenterToParent();
        }

        /// <summary>
        /// Saved however the dialog closes, so the settings come back on the next start.
        /// </summary>
        private void EmailForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Properties.Settings set = Properties.Settings.Default;
            set.Email_From = txtFrom.Text;
            set.Email_Subject = txtSubject.Text;
            set.Email_Body = txtBody.Text;
            set.Smtp_Server = txtServer.Text;
            set.Smtp_Port = (int)numPort.Value;
            set.Smtp_User = txtUser.Text;
            set.Smtp_Password = FSUtils.Encrypt(txtPassword.Text);
            set.Save();
        }

        /// <summary>
        /// Customers without an e-mail address are skipped. The count is shown also after an
        /// error, which leaves the dialog open; the messages before it have gone out.
        /// </summary>
        private void btnSend_Click(object sender, EventArgs e)
        {
            int nSent = 0;
            int nSkipped = 0;
            bool bError = false;
            try {
                SmtpClient client = new SmtpClient(txtServer.Text, (int)numPort.Value);
                if (txtUser.Text.Length > 0) {
                    client.Credentials = new NetworkCredential(txtUser.Text, txtPassword.Text);
                }
                foreach (FSPurchase purchase in Purchases) {
                    if (purchase == null || purchase.customer == null || purchase.customer.email.Length == 0) {
                        nSkipped++;
                        continue;
                    }
                    MailMessage message = new MailMessage();
                    message.From = new MailAddress(purchase.ProcessVariables(txtFrom.Text, sqlconn));
                    message.To.Add(purchase.customer.FormatEmail(false));
                    message.Subject = purchase.ProcessVariables(txtSubject.Text, sqlconn);
                    message.Body = purchase.ProcessVariables(txtBody.Text, sqlconn);
                    client.Send(message);
                    nSent++;
                }
            }
            catch (Exception exc) {
                bError = true;
                MessageBox.Show(exc.Message);
            }
            MessageBox.Show(String.Format(Resources.Messages.Email_Sent, nSent, nSkipped));
            if (!bError) {
                DialogResult = DialogResult.OK;
                Close();
            }
        }
    }
}

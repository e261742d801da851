/*
 * Drives the e-mail command of MainForm end to end against a small SMTP listener on the loopback
 * address, then checks what that listener received. Each test makes its own database and listener,
 * runs a joined query so the grid holds purchase rows, selects rows and answers the e-mail dialog.
 * The sink stores each message as its RCPT lines plus the DATA body, and the tests search that
 * text for filled-in placeholders. The class snapshots seven e-mail and SMTP settings when an
 * instance is built, then writes them back and saves them in Dispose, because the dialog stores
 * what is typed into it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using QUATELIXMgr;
using Xunit;
using Settings = QUATELIXMgr.Properties.Settings;

namespace QUATELIX.Tests
{
    public class EmailTests : IDisposable
    {
        /// <summary>
        /// Settings keys touched by the e-mail dialog; saved is filled and restored in this same
        /// order, so the two arrays are indexed in parallel.
        /// </summary>
        static readonly string[] Names = { "Email_From", "Email_Subject", "Email_Body", "Smtp_Server", "Smtp_Port", "Smtp_User", "Smtp_Password" };
        /// <summary>
        /// Field initializers run once per instance, and xUnit builds one instance per test, so
        /// each test restores the values seen just before it ran.
        /// </summary>
        readonly object[] saved = Names.Select(n => Settings.Default[n]).ToArray();

        public void Dispose()
        {
            for (int i = 0; i < Names.Length; i++)
            {
                Settings.Default[Names[i]] = saved[i];
            }
            // Without Save the restored values would stay in memory only, and a later Reload would
            // bring back whatever the dialog stored.
            Settings.Default.Save();
        }

        /// <summary>Just enough SMTP on 127.0.0.1; each message is its RCPT lines and data.</summary>
        class SmtpSink
        {
            /// <summary>
            /// Filled from the accept thread and read by the test; adds are locked on the list
            /// itself.
            /// </summary>
            public readonly List<string> Messages = new List<string>();
            /// <summary>
            /// Port 0 lets the operating system pick a free port, which Port reads back from the
            /// bound endpoint once Start has run.
            /// </summary>
            public readonly TcpListener Listener = new TcpListener(IPAddress.Loopback, 0);
            public int Port { get { return ((IPEndPoint)Listener.LocalEndpoint).Port; } }

            public SmtpSink()
            {
                Listener.Start();
                // Serves one connection at a time on a background thread, so the thread cannot
                // keep the test process alive. The loop ends when Listener.Stop makes
                // AcceptTcpClient throw, and that exception is swallowed.
                new Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            using (TcpClient client = Listener.AcceptTcpClient())
                            {
                                Session(client.GetStream());
                            }
                        }
                    }
                    catch (Exception) { }
                }) { IsBackground = true }.Start();
            }

            /// <summary>
            /// Greets with 220, answers 250 to every command except DATA and QUIT, and collects
            /// lines until a lone dot. Example: RCPT TO:&lt;x&gt;, then DATA, then two body lines
            /// and a dot give a stored message of three lines.
            /// </summary>
            void Session(NetworkStream stream)
            {
                StreamReader reader = new StreamReader(stream);
                // SMTP replies end in CRLF, and AutoFlush sends each reply at once, since the
                // client waits for a reply before its next command.
                StreamWriter writer = new StreamWriter(stream) { AutoFlush = true, NewLine = "\r\n" };
                writer.WriteLine("220 localhost");
                string line, message = "";
                bool inData = false;
                while ((line = reader.ReadLine()) != null)
                {
                    // The upper-cased copy is used only to match commands; the stored text keeps
                    // its original case.
                    string cmd = line.ToUpperInvariant();
                    if (inData)
                    {
                        // A lone dot ends the body: the message is stored and reset, so a second
                        // message on the same connection starts empty.
                        if (line == ".")
                        {
                            inData = false;
                            lock (Messages) { Messages.Add(message); }
                            message = "";
                            writer.WriteLine("250 OK");
                        }
                        else
                        {
                            // Body lines are joined with \n, not CRLF, which is why the assertions
                            // look for \n.
                            message += line + "\n";
                        }
                    }
                    else if (cmd.StartsWith("DATA"))
                    {
                        inData = true;
                        writer.WriteLine("354 Go ahead");
                    }
                    else if (cmd.StartsWith("QUIT"))
                    {
                        writer.WriteLine("221 Bye");
                        return;
                    }
                    else
                    {
                        // Only RCPT lines are kept, so a message can be found by its recipient;
                        // every other command is just acknowledged.
                        if (cmd.StartsWith("RCPT"))
                        {
                            message += line + "\n";
                        }
                        writer.WriteLine("250 OK");
                    }
                }
            }
        }

        /// <summary>
        /// Runs the query, selects the rows, opens Edit > Email, fills it and presses Send. Returns
        /// the texts of the forms seen: the e-mail dialog, then the count.
        /// </summary>
        static List<string> Send(string query, int[] rows, int port)
        {
            // A new form and database per call keep the tests apart, and the using disposes the
            // form after both handlers have run.
            using (MainForm form = new MainForm())
            {
                form.DbName = TestUtil.CreateDb();
                form.Show();
                TestUtil.Get<RichTextBox>(form, "rchtxtQuery").Text = query;
                TestUtil.Click(form, "btnExecute_Click");
                DataGridView grid = TestUtil.Get<DataGridView>(form, "queryGridView");
                // SelectionMode is RowHeaderSelect, so whole rows can be selected.
                foreach (int i in rows)
                {
                    grid.Rows[i].Selected = true;
                }
                // The handlers are registered before the menu click that opens the dialogs. The
                // first fills the dialog with %Name% placeholders that are filled in from each
                // selected row's columns.
                var shown = TestUtil.Expect(f =>
                {
                    TestUtil.Get<TextBox>(f, "txtFrom").Text = "\"Shop\" <shop@example.com>";
                    TestUtil.Get<TextBox>(f, "txtSubject").Text = "%FirstName%, your %Product%";
                    TestUtil.Get<TextBox>(f, "txtBody").Text = "Dear %FirstName%,\r\nyou bought %Product% on %PurchaseDate%.";
                    TestUtil.Get<TextBox>(f, "txtServer").Text = "127.0.0.1";
                    TestUtil.Get<NumericUpDown>(f, "numPort").Value = port;
                    TestUtil.Get<TextBox>(f, "txtUser").Text = "";
                    // Later, so this handler returns and the next one can close the count.
                    f.BeginInvoke((Action)(() => TestUtil.Click(f, "btnSend_Click")));
                }, f => f.Close());
                // Zero forms left open means the handlers closed both the e-mail dialog and the
                // count that follows it.
                Assert.Equal(0, TestUtil.LeftOpen(() => TestUtil.Click(form, "emailSelectedCustomersToolStripMenuItem_Click")));
                return shown;
            }
        }

        /// <summary>
        /// Ordering by PurchaseDate fixes which purchase sits at each grid row index. Customers.*
        /// supplies the name and e-mail columns that the placeholders and recipients need.
        /// </summary>
        const string Query = "SELECT PurchaseDate,ProductID,Quantity,Expiration,OrderNumber,Customers.* FROM Purchases,Customers " +
            "WHERE Purchases.CustomerID=Customers.CustomerID ORDER BY PurchaseDate;";

        /// <summary>
        /// Expected dates use the current culture's short date form, which is the form the body is
        /// asserted to contain.
        /// </summary>
        static string Date(string ymd)
        {
            return DateTime.Parse(ymd).ToShortDateString();
        }

        [Fact]
        public void SendsOneFilledMessagePerSelectedPurchase()
        {
            // A fresh sink per test gives its own port and message list.
            SmtpSink sink = new SmtpSink();
            // Row 0: John Smith, EDT (Editor) 2026-01-15; row 2: Marie Tremblay, STE (Suite) 2026-02-10.
            List<string> shown = Send(Query, new[] { 0, 2 }, sink.Port);
            // Stopping the listener ends its accept thread before the messages are counted.
            sink.Listener.Stop();

            // One message per selected row; Single below then fails if a recipient got two.
            Assert.Equal(2, sink.Messages.Count);
            string john = sink.Messages.Single(m => m.Contains("RCPT TO:<john.smith@example.com>"));
            Assert.Contains("To: \"John Smith\" <john.smith@example.com>", john);
            Assert.Contains("Subject: John, your Editor\n", john);
            // The CRLF typed in the body arrives as \n because the sink joins lines with \n.
            Assert.Contains("Dear John,\nyou bought Editor on " + Date("2026-01-15") + ".", john);
            string marie = sink.Messages.Single(m => m.Contains("RCPT TO:<marie@example.ca>"));
            Assert.Contains("To: \"Marie Tremblay\" <marie@example.ca>", marie);
            Assert.Contains("Subject: Marie, your Suite\n", marie);
            Assert.Contains("Dear Marie,\nyou bought Suite on " + Date("2026-02-10") + ".", marie);
            // shown[1] is the count form; the arguments are two sent and none skipped.
            Assert.Contains(String.Format(QUATELIXMgr.Resources.Messages.Email_Sent, 2, 0), shown[1]);
        }

        [Fact]
        public void SkipsCustomerWithoutAddressAndCountsIt()
        {
            SmtpSink sink = new SmtpSink();
            // Row 4: Anna Keller, VWR 2026-04-20; row 6: Paul Paper, without e-mail.
            List<string> shown = Send(Query, new[] { 4, 6 }, sink.Port);
            sink.Listener.Stop();

            // The selected row without an e-mail address sends nothing, so only one message
            // reaches the sink.
            Assert.Single(sink.Messages);
            Assert.Contains("RCPT TO:<anna.keller@example.de>", sink.Messages[0]);
            // One message sent and one row counted as skipped.
            Assert.Contains(String.Format(QUATELIXMgr.Resources.Messages.Email_Sent, 1, 1), shown[1]);
        }

        [Fact]
        public void SmtpSettingsComeBackWithThePasswordEncrypted()
        {
            // No sink is needed here: the dialog is closed without sending, and the test checks
            // only what got stored.
            using (MainForm form = new MainForm())
            {
                form.DbName = TestUtil.CreateDb();
                form.Show();
                TestUtil.Get<RichTextBox>(form, "rchtxtQuery").Text = Query;
                TestUtil.Click(form, "btnExecute_Click");

                TestUtil.Expect(f =>
                {
                    TestUtil.Get<TextBox>(f, "txtServer").Text = "127.0.0.1";
                    TestUtil.Get<NumericUpDown>(f, "numPort").Value = 2525;
                    TestUtil.Get<TextBox>(f, "txtUser").Text = "mailer";
                    TestUtil.Get<TextBox>(f, "txtPassword").Text = "s3cret pass";
                    // Closing without sending still stores the typed SMTP values, as the Reload
                    // below shows.
                    f.Close();
                });
                TestUtil.Click(form, "emailSelectedCustomersToolStripMenuItem_Click");

                // Reload reads the stored values, so the asserts see what was saved rather than
                // the in-memory copy.
                Settings.Default.Reload();
                Assert.Equal("127.0.0.1", Settings.Default.Smtp_Server);
                Assert.Equal(2525, Settings.Default.Smtp_Port);
                Assert.Equal("mailer", Settings.Default.Smtp_User);
                Assert.False(String.IsNullOrEmpty(Settings.Default.Smtp_Password));
                // The stored password is neither empty nor the typed text, so it is kept in
                // another form.
                Assert.DoesNotContain("s3cret", Settings.Default.Smtp_Password);

                string[] back = null;
                // Opening the dialog a second time shows whether it reads the saved values back
                // and turns the stored password into the typed text again.
                TestUtil.Expect(f =>
                {
                    back = new[] { "txtServer", "txtUser", "txtPassword" }.Select(n => TestUtil.Get<TextBox>(f, n).Text).ToArray();
                    // The port is appended last, so the expected array lists it after the three
                    // text boxes.
                    back = back.Concat(new[] { TestUtil.Get<NumericUpDown>(f, "numPort").Value.ToString() }).ToArray();
                    f.Close();
                });
                TestUtil.Click(form, "emailSelectedCustomersToolStripMenuItem_Click");
                Assert.Equal(new[] { "127.0.0.1", "mailer", "s3cret pass", "2525" }, back);
            }
        }
    }
}

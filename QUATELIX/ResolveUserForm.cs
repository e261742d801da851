/*
 * Matches an incoming purchase's customer against stored customers in a SQLite database, and lets
 * the user pick one, ask for a new one, or edit the purchase. FindCustomer stores the connection
 * and purchase that btnExecute_Click and Load depend on, then runs an email query and, failing
 * that, a last-name query. btnExecute_Click runs whatever SQL is in txtQuery and rebuilds the
 * list. For each row it compares a customer built from that row with the purchase's customer,
 * keeping the first match in SelectedCustomer. An OK result with a non-null SelectedCustomer means
 * a customer was chosen, and OK with null means a new one is wanted.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using System.Data.SQLite;

namespace QUATELIX
{
    public partial class ResolveUserForm : Form
    {
        /// <summary>
        /// When non-empty, FindCustomer skips its own queries and Load runs this SQL instead.
        /// </summary>
        public string QueryText = "";
        /// <summary>
        /// Joins each purchase to its customer; btnFindCustomer_Click appends a filter and an
        /// ordering to it.
        /// </summary>
        public string BaseQueryText = "SELECT * FROM Purchases,Customers WHERE Purchases.CustomerID=Customers.CustomerID";
        public FSCustomer SelectedCustomer;

        private FSPurchase purchase;
        private SQLiteConnection sqlconn;
        /// <summary>
        /// Only settable through AllowAdd and only applied to btnAddNew in Load, so it must be set
        /// before the form is shown.
        /// </summary>
        bool allowAdd = true;

        public ResolveUserForm()
        {
            InitializeComponent();
        }

        public bool AllowAdd
        {
            set
            {
                allowAdd = value;
            }
        }

        private void listViewUsers_DoubleClick(object sender, EventArgs e)
        {
            btnOK_Click(sender, e);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Index 0 is never accepted, since each rebuild calls purchase.FillListView before
            // query rows are added. Only rows whose Tag holds a CustomerID can resolve to a
            // customer.
            if (listViewUsers.SelectedIndices.Count == 1 && listViewUsers.SelectedIndices[0] > 0)
            {
                if (listViewUsers.SelectedItems[0].Tag != null)
                {
                    int customerID = System.Convert.ToInt32(listViewUsers.SelectedItems[0].Tag.ToString());

                    SelectedCustomer = new FSCustomer();
                    // If loading fails the dialog stays open and SelectedCustomer is cleared, so
                    // the caller never gets a customer that failed to load.
                    if (SelectedCustomer.LoadFromDatabase(customerID, sqlconn))
                    {
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                    else
                        SelectedCustomer = null;
                }
            }
        }

        private void btnAddNew_Click(object sender, EventArgs e)
        {
            // OK with a null SelectedCustomer tells the caller to add a new customer instead of
            // using a match.
            SelectedCustomer = null;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void ResolveUserForm_Load(object sender, EventArgs e)
        {
            // The form stays hidden while the first queries run and the saved size and state are
            // applied, and is shown only at the end.
            this.Visible = false;

            btnAddNew.Enabled = allowAdd;

            // Queries only while the list is still empty; txtQuery gets QueryText, which is either
            // the preset query or empty.
            if (listViewUsers.Items.Count == 0)
            {
                txtQuery.Text = QueryText;
                this.btnExecute_Click(sender, e);

                // second query, find last name, which a preset QueryText skips as FindCustomer does
                if (SelectedCustomer == null && QueryText.Length == 0)
                {
                    // Last-name fallback; SqlLiteral quotes the name so an apostrophe in it does
                    // not end the literal.
                    txtQuery.Text = string.Format("SELECT * FROM Customers WHERE LastName={0} ORDER BY FirstName;", SqlLiteral(purchase.customer.lastName));
                    this.btnExecute_Click(null, new EventArgs());
                }
            }

            // Restores the size and state that FormClosing saved.
            this.Size = QUATELIX.Properties.Settings.Default.ResolveWinSize;
            this.WindowState = QUATELIX.Properties.Settings.Default.ResolveWinState;
            this.CenterToParent();
            this.Visible = true;
        }

        /// <summary>
        /// Unless QueryText is preset, searches by email (in either column) and then, if nothing
        /// matched, by last name. Returns the first row that IsRecordTheSame accepts, or null. If
        /// it is called before ShowDialog, the dialog opens with these results already listed.
        /// </summary>
        public FSCustomer FindCustomer(SQLiteConnection sqlconnIn, FSPurchase newPurchase)
        {
            sqlconn = sqlconnIn;
            this.purchase = newPurchase;

            if (QueryText.Length == 0)
            {
                //First query, email address
                if (purchase.customer.email.Length > 0)
                {
                    // {0} appears twice, so the same quoted address is tested against both Email
                    // and AltEmail.
                    txtQuery.Text = string.Format("SELECT * FROM Customers WHERE Email={0} OR AltEmail={0};", SqlLiteral(purchase.customer.email));
                    // Skipped for an empty email; a hit here sets SelectedCustomer and suppresses
                    // the last-name query below.
                    this.btnExecute_Click(null, new EventArgs());
                }

                // second query, find last name
                if (SelectedCustomer == null)
                {
                    txtQuery.Text = string.Format("SELECT * FROM Customers WHERE LastName={0} ORDER BY FirstName;", SqlLiteral(purchase.customer.lastName));
                    this.btnExecute_Click(null, new EventArgs());
                }
            }

            return SelectedCustomer;
        }

        /// <summary>
        /// Wraps the value in single quotes and doubles any inside it, so it's becomes 'it''s' and
        /// null becomes ''.
        /// </summary>
        private static string SqlLiteral(string value)
        {
            return "'" + (value ?? "").Replace("'", "''") + "'";
        }

        private void btnFindCustomer_Click(object sender, EventArgs e)
        {
            FormFindCustomer form = new FormFindCustomer();
            form.Countries = FSUtils.GetCountries(sqlconn);

            // setup the form
            form.CanShowPurchasesCheckBox = false;

            if (form.ShowDialog(this) == DialogResult.OK)
            {
                if (form.CommandText.Length > 0)
                {
                    // The dialog's fragment is put in parentheses so its OR terms stay inside the
                    // AND with the join condition; the newest purchases come first.
                    txtQuery.Text = BaseQueryText + " AND (" + form.CommandText + ") ORDER BY PurchaseDate DESC;";
                }
                else
                {
                    txtQuery.Text = BaseQueryText + " ORDER BY PurchaseDate DESC;";
                }

                this.btnExecute_Click(sender, e);
            }
        }

        private void btnExecute_Click(object sender, EventArgs e)
        {
            // Nothing runs until FindCustomer has supplied a connection.
            if (sqlconn != null)
            {
                // Clear removes columns as well as items, and the purchase's own rows go in before
                // the query rows are appended.
                listViewUsers.Clear();
                purchase.FillListView(listViewUsers);

                using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(this.txtQuery.Text, sqlconn))
                {
                    DataSet ds = new DataSet();
                    int rows = adapter.Fill(ds);

                    if (rows > 0)
                    {
                        int i;
                        // One object serves every row. SetDefault resets it only while no match
                        // has been found. Once it is assigned to SelectedCustomer, later rows stop
                        // writing into it, so the chosen record keeps the values it matched with.
                        FSCustomer testCustomer = new FSCustomer();

                        for (i = 0; i < rows; ++i)
                        {
                            ListViewItem item = new ListViewItem("");
                            string text;
                            int j;

                            // j follows the foreach column by column and is used to read the same
                            // cell from the row.
                            j = 0;

                            if (SelectedCustomer == null)
                                testCustomer.SetDefault();

                            foreach (DataColumn col in ds.Tables[0].Columns)
                            {
                                text = ds.Tables[0].Rows[i][j].ToString();

                                // Empty cells are skipped entirely: they set no tag, no customer
                                // field and no list cell.
                                if (text.Length > 0)
                                {
                                    if (col.ColumnName.Equals("CustomerID", StringComparison.CurrentCultureIgnoreCase))
                                    {
                                        item.Tag = text;
                                    }
                                    // Date columns are shown as yyyy-MM-dd; text that fails to
                                    // parse is shown unchanged.
                                    if (col.ColumnName.Equals("PurchaseDate", StringComparison.CurrentCultureIgnoreCase) ||
                                        col.ColumnName.Equals("Expiration", StringComparison.CurrentCultureIgnoreCase))
                                    {
                                        try
                                        {
                                            DateTime date = DateTime.Parse(text);
                                            text = date.ToString("yyyy-MM-dd");
                                        }
                                        catch (Exception)
                                        {
                                            // purchase date can't be parsed...  oh well!
                                        }
                                    }

                                    if (SelectedCustomer == null)
                                    {
                                        testCustomer.SetDbField(col.ColumnName, text);
                                    }

                                    FSUtils.SetCell(listViewUsers, item, text, col.ColumnName);

                                }
                                j++;
                            }

                            listViewUsers.Items.Add(item);

                            // Selects the first row that matches the purchase's customer.
                            if (SelectedCustomer == null)
                            {
                                if (purchase.customer.IsRecordTheSame(testCustomer))
                                {
                                    SelectedCustomer = testCustomer;
                                    item.Selected = true;
                                }
                            }
                        }
                    }
                }
                this.listViewUsers.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
            }
        }

        private void listViewUsers_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Uses the same rule btnOK_Click checks, so OK is enabled only when it can act.
            btnOK.Enabled = listViewUsers.SelectedIndices.Count == 1 && listViewUsers.SelectedIndices[0] > 0;
        }

        private void ResolveUserForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            QUATELIX.Properties.Settings.Default.ResolveWinState = this.WindowState;

            // When the window is maximized or minimized, RestoreBounds gives its normal size, so
            // the saved size is the normal one.
            if (this.WindowState == FormWindowState.Normal)
                QUATELIX.Properties.Settings.Default.ResolveWinSize = this.Size;
            else
                QUATELIX.Properties.Settings.Default.ResolveWinSize = this.RestoreBounds.Size;

            QUATELIX.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Hands the editor this form's purchase; after OK the current txtQuery is run again so the
        /// list reflects any edits.
        /// </summary>
        private void btnEditNew_Click(object sender, EventArgs e)
        {
            FormEditPurchase editForm = new FormEditPurchase();
            editForm.Countries = FSUtils.GetCountries(sqlconn);
            editForm.products = FSProduct.GetProducts(sqlconn);
            editForm.Text = Messages.Editing_New;

            ResellerInfo.AddToCombo(editForm.ResellerCombo, -1, sqlconn);

            editForm.m_purchase = purchase;

            if (editForm.ShowDialog() == DialogResult.OK)
            {
                this.btnExecute_Click(sender, e);
            }
        }

    }
}

/*
 * Main window of a customer and purchase manager that works on a SQLite database file. The user
 * picks a database, then runs SELECT text into a read-only grid; the text is typed in, built by
 * the find dialogs, or loaded from .sql files in a Queries folder beside the executable. Row
 * actions work on the row under the last mouse press. Actions open their own connection through
 * OpenConnection and dispose it when done, so the only shared state is dbName, which GetDb fills
 * by asking for a file when none is chosen, and gridRow, which UpdateMenus reads to enable items.
 * A second tab imports delimited text lines through ImportRecord, using the ordered column names
 * in lvColumns; those names are saved to settings on closing and restored on load.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Data;
using System.Drawing;

using QUATELIX;

namespace QUATELIXMgr
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Joins the base title and the database path in the window caption; e.g. base title "X"
        /// and path "C:\db.s3db" give "X - C:\db.s3db".
        /// </summary>
        private const string TITLE_SEP = " - ";

        /// <summary>
        /// Path of the current database file, or null when none is open. GetDb fills it, closing
        /// the database clears it, and UpdateMenus and the row actions read it.
        /// </summary>
        private string dbName;
        /// <summary>
        /// Product code taken from the import file name by GetFileName, or null when the name
        /// yields none.
        /// </summary>
        private string m_ProductName;
        /// <summary>
        /// Holds the adapter only while a SELECT fills its DataSet; btnExecute_Click disposes it as
        /// soon as Fill returns.
        /// </summary>
        private SQLiteDataAdapter dataAdapter;
        /// <summary>
        /// ImportRecord sets this after each line stored without error and clears it after any
        /// rejected line; btnImport_Click clears it at the start of each run.
        /// </summary>
        private FSCustomer lastCustomerInDatabase;            // Last Customer read from the database
        /// <summary>
        /// Compared with the next line's customer. When they match and the previous line succeeded,
        /// that line takes over lastCustomerInDatabase as its customer.
        /// </summary>
        private FSCustomer lastCustomerImported;              // Last Customer imported from the file
        /// <summary>
        /// The list a drag started from, set only while DoDragDrop runs. Drop targets use it to
        /// remove moved items from their source and to refuse drags from anywhere else, for which
        /// it is null.
        /// </summary>
        private ListView lvDragged;

        public MainForm()
        {
            InitializeComponent();
        }

        #region Arguments, Config, Connect, Exit

        /// <summary>
        /// Toolbar and File menu open both force the file dialog, even when a database is already
        /// open.
        /// </summary>
        private void tlstrpbtnconnect_Click(object sender, System.EventArgs e)
        {
            GetDb(true);
        }

        /// <summary>
        /// Write-only; lets a caller preset the database before the form loads. MainForm_Load then
        /// appends the path to the title and skips the sample database.
        /// </summary>
        public string DbName
        {
            set
            {
                dbName = value ;
            }
        }

        /// <summary>
        /// Returns true at once when a database is already chosen; otherwise asks for one.
        /// </summary>
        internal bool GetDb() {
            return GetDb(false);
        }

        /// <summary>
        /// With bForceLoad false and dbName set, returns true without a dialog. Otherwise it shows
        /// the open dialog; OK stores the path, retitles the window, refreshes the menus and
        /// returns true. Cancel returns false and keeps whatever database was open before. An
        /// exception is shown in a message box and also returns false.
        /// </summary>
        internal bool GetDb(bool bForceLoad)
        {
            if( (bForceLoad) || dbName == null ) {
                try {
                    opnfiledlg.CheckPathExists = true ;
                    opnfiledlg.CheckFileExists = true ;
                    opnfiledlg.Filter = Resources.Messages.DB_Filter;
                    opnfiledlg.Multiselect = false ;
                    opnfiledlg.Title = Resources.Messages.Select_DB;
                    
                    if( opnfiledlg.ShowDialog() == DialogResult.OK ) {
                        // Removes any earlier path first so the title never holds two; e.g. "X -
                        // old.s3db" becomes "X" before the new path is added.
                        string sTitle = this.Text;
                        int iSep = sTitle.IndexOf(TITLE_SEP);
                        if( iSep > -1 ) {
                            sTitle = sTitle.Substring(0, iSep);
                        }

                        dbName = opnfiledlg.FileName;
                        // The path follows TITLE_SEP, in place of the one opened before. Closing
                        // cuts the title at the first TITLE_SEP, so the base title must not
                        // contain " - ".
                        this.Text = sTitle + TITLE_SEP + dbName;
                        UpdateMenus();

                        return true;
                    }
                }
                catch( Exception exc ) {
                    MessageBox.Show(exc.Message);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Opens a new connection on each call and hands ownership to the caller, which disposes
        /// it. A failure to open throws into the caller's own handler.
        /// </summary>
        private static SQLiteConnection OpenConnection(string dbToOpen)
        {
            // Database connection
            string connectionString = string.Format("Data Source={0};New=False;Version=3", dbToOpen);
            SQLiteConnection conn = new SQLiteConnection(connectionString);
            conn.Open();
            return conn;
        }

        /// <summary>
        /// Forgets the database and empties the grid. No connection is kept between actions, so
        /// there is nothing to close here.
        /// </summary>
        private void closeDBToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dbName = null;

            int iSep = this.Text.IndexOf(TITLE_SEP);
            if( iSep > -1 ) {
                this.Text = this.Text.Substring(0, iSep);
            }

            // The grid is unbound before Rows.Clear, since clearing rows of a data-bound grid
            // throws.
            queryGridView.DataSource = null;
            queryGridView.Rows.Clear() ;

            UpdateMenus();
        }

        private void exitToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Restores layout from settings, adds a menu item for each .sql file in the Queries
        /// folder, and fills both column lists. It then picks the database: a preset DbName wins;
        /// otherwise, if the sample database sits beside the executable and the "First 10
        /// purchases" script exists, that database is opened and the script runs.
        /// </summary>
        private void MainForm_Load(object sender, System.EventArgs e)
        {
            // Hidden while size, state and position change, so the window appears once in its
            // final place.
            Visible = false ;
            splitContainer1.Panel1Collapsed = ! Properties.Settings.Default.Show_Query;
            showQueryToolStripMenuItem.Checked = ! splitContainer1.Panel1Collapsed;
            
            Size = Properties.Settings.Default.MainWinSize;
            WindowState = Properties.Settings.Default.MainWinState;
            CenterToParent();
            Visible = true;

            string SelectFile = null;

            // See where our executable is running and add the query scripts
            Assembly assembly = Assembly.GetExecutingAssembly();
            string sExecPath = Path.GetDirectoryName(assembly.Location);
            DirectoryInfo queriesDir = new DirectoryInfo( Path.Combine(sExecPath,"Queries") );
            // A missing Queries folder makes GetFiles throw; the empty handler just leaves the
            // menu without script entries.
            try {
                FileInfo[] queryFiles = queriesDir.GetFiles("*.sql");
                if (queryFiles.Length > 0) {
                    // The separator is added only when at least one script exists.
                    queriesToolStripMenuItem.DropDownItems.Add(new ToolStripSeparator());
                    foreach( FileInfo queryFile in queryFiles ) {
                        ToolStripMenuItem toolItem = new ToolStripMenuItem(Path.GetFileNameWithoutExtension(queryFile.Name));
                        // Remembers the script used on first run; see the sample database case
                        // below.
                        if( toolItem.Text == "First 10 purchases" ) {
                            SelectFile = queryFile.FullName;
                        }
                        // Tag carries the full path that queryToolStripMenuItem_Click reads back.
                        toolItem.Tag = queryFile.FullName;
                        toolItem.Click += new EventHandler(queryToolStripMenuItem_Click);

                        queriesToolStripMenuItem.DropDownItems.Add(toolItem);
                    }
                }
            } 
            catch(Exception ) {
            }

            // Settings hold one column name per line. Splitting on '\n' leaves a trailing '\r' on
            // each name, which Trim removes, and RemoveEmptyEntries drops blank lines.
            string[] aColumns = Properties.Settings.Default.ImportColumns.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            
            foreach( string s in aColumns ) {
                lvColumns.Items.Add(s.Trim());
            }

            aColumns = Properties.Settings.Default.OtherColumns.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            foreach( string s in aColumns ) {
                lvAvailColumns.Items.Add(s.Trim());
            }

            // dbName is non-null here only when DbName was set before the form loaded.
            if (dbName != null) {
                this.Text += TITLE_SEP + dbName;
            }
            else if (SelectFile != null && File.Exists(Path.Combine(sExecPath,"SampleDb.s3db")) ) {
                // During install we copied the SampleDb.s3db to the Program Files location
                // This probably means we are running for the first time, so
                // we'll go ahead and use the database, load the query and execute it
                dbName = Path.Combine(sExecPath,"SampleDb.s3db");
                this.Text += TITLE_SEP + dbName;
                try {
                    using (StreamReader sr = new StreamReader(SelectFile, FSUtils.GetFileEncoding(SelectFile)) ) {
                        string sQuery = sr.ReadToEnd();
                        if(sQuery != null && sQuery.Length > 0) {
                            rchtxtQuery.Text = sQuery;
                            btnExecute_Click(sender, e);
                        }
                    }
                }
                catch( Exception exc ) {
                    MessageBox.Show(exc.Message);
                }
            }

            UpdateMenus();
        }

        /// <summary>
        /// Saves panel visibility, window state, size and both column lists. When the window is
        /// maximized or minimized, RestoreBounds supplies the normal size, so the next start does
        /// not use the maximized dimensions as its normal size.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Properties.Settings.Default.Show_Query = ! splitContainer1.Panel1Collapsed;

            Properties.Settings.Default.MainWinState = WindowState;
            if( WindowState == FormWindowState.Normal ) {
                Properties.Settings.Default.MainWinSize = Size;
            }
            else {
                Properties.Settings.Default.MainWinSize = RestoreBounds.Size;
            }

            // Stored with "\r\n" between names; MainForm_Load splits them back.
            Properties.Settings.Default.ImportColumns = GetColString(lvColumns);
            Properties.Settings.Default.OtherColumns = GetColString(lvAvailColumns);
            Properties.Settings.Default.Save();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var about = new AboutBox() ;
            about.ShowDialog(this);
        }

        /// <summary>
        /// Opens the vendor home page with the shell's default handler.
        /// </summary>
        private void homePageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.vendor.example/fsdbmgr.htm");
        }
        #endregion Arguments, Config, Connect, Exit


        #region Query

        /// <summary>
        /// Only text that starts with SELECT and white space after leading whitespace (any case)
        /// fills the grid. Anything else runs as a non-query and only reports that it ran.
        /// </summary>
        private void btnExecute_Click(object sender, EventArgs e)
        {
            // Execute the query (hopefully a select)
            try {
                // Asks for a database when none is chosen; cancelling leaves the grid as it was.
                if (!GetDb()) {
                    return;
                }
                using (SQLiteConnection conn = OpenConnection(dbName)) {
                    string stext = rchtxtQuery.Text;
                    // Leading whitespace is removed, so "\n  select x" still counts as a SELECT.
                    // The regex needs white space after the keyword, so text such as "SELECT*"
                    // runs through the non-query branch.
                    stext = stext.TrimStart();
                    if (Regex.IsMatch(stext, @"^SELECT\s", RegexOptions.IgnoreCase)) {
                        DataSet ds = new DataSet();
                        // Disposed once the data is read, so no statement stays open.
                        using (dataAdapter = new SQLiteDataAdapter(stext, conn)) {
                            dataAdapter.Fill(ds);
                        }

                        // Refresh the grid
                        queryGridView.DataSource = null;
                        queryGridView.DataSource = ds;
                        queryGridView.DataMember = ds.Tables[0].TableName;

                        UpdateMenus() ;
                    }
                    else {
                        using (SQLiteCommand command = new SQLiteCommand(stext, conn)) {
                            command.ExecuteNonQuery();
                        }
                        // Closed before the message box, so the database file is released while
                        // the box is open instead of when the using block ends.
                        conn.Close();
                        MessageBox.Show(Resources.Messages.Query_Executed);
                    }
                }
            }
            catch( Exception exc ) {
                MessageBox.Show(exc.Message);
            }
        }
        /// <summary>
        /// Runs a script from the Queries menu. An empty file changes nothing; a read failure is
        /// shown and the query text stays as it was.
        /// </summary>
        private void queryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Launch a predefined query
            ToolStripMenuItem toolItem = (sender as ToolStripMenuItem);
            string Filename = toolItem.Tag.ToString();

            // Load the query into the query form and execute it
            try {
                using (StreamReader sr = new StreamReader(Filename, FSUtils.GetFileEncoding(Filename)) ) {
                    string sQuery = sr.ReadToEnd();
                    if (sQuery != null && sQuery.Length > 0) {
                        rchtxtQuery.Text = sQuery;
                        btnExecute_Click(sender, e);
                    }
                }
            }
            catch(Exception exc) {
                MessageBox.Show(exc.Message);
            }
        }

        /// <summary>
        /// Delegates to the Queries menu handler.
        /// </summary>
        private void btnFindCustomer_Click(object sender, System.EventArgs e)
        {
            findCustomerToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Used by the toolbar button; delegates to the Queries menu handler.
        /// </summary>
        private void btnFindPurchase_Click(object sender, System.EventArgs e)
        {
            findPurchasesToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Path of the file to import, or empty when none is chosen. btnImport_Click empties it
        /// after each run, so the next import asks again.
        /// </summary>
        private string ImportFile = "";

        /// <summary>
        /// Shows the dialog only when no file is chosen or bForceSelect is true. Cancelling returns
        /// the previous value, which is empty after an import.
        /// </summary>
        internal string GetFileName(bool bForceSelect)
        {
            if (ImportFile.Length == 0 || bForceSelect) {
                opnfiledlg.CheckPathExists = true;
                opnfiledlg.CheckFileExists = true;
                opnfiledlg.Filter = Resources.Messages.Import_Filter;
                opnfiledlg.Multiselect = false;
                opnfiledlg.Title = Resources.Messages.Select_Import;

                if (opnfiledlg.ShowDialog() == DialogResult.OK) {
                    ImportFile = opnfiledlg.FileName;
                    // Check to see if our import file name is related to the product
                    string productCode = QUATELIX.FSUtils.GetProductCode(Path.GetFileNameWithoutExtension(ImportFile));
                    if (productCode.Length > 0) {
                        m_ProductName = productCode;
                    }
                    else {
                        m_ProductName = null;
                    }
                }
            }

            return ImportFile;
        }
        
        private void queryGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A header has row index -1 and opens nothing.
            if (e.RowIndex > -1) {
                OpenRow(sender, e.RowIndex);
            }
        }

        /// <summary>
        /// Opens an edit dialog for a grid row and does nothing without a CustomerID column.
        /// GetPurchaseFromRow builds the purchase from the row, and a copy keeps the old values so
        /// the updates can compare. The grid re-runs its query only when every step succeeds.
        /// </summary>
        internal void OpenRow(object sender, int row)
        {
            if (queryGridView.Columns["CustomerID"] != null) {
                try {
                    // Open the database
                    using (SQLiteConnection sqlconn = OpenConnection(dbName)) {
                        // Create a purchase record
                        FSPurchase purchase = GetPurchaseFromRow(sqlconn, queryGridView.Rows[row]);
                        if (purchase != null) {
                            // Snapshot taken before editing; the Update calls receive it as the
                            // old record.
                            FSPurchase oldpurchase = new FSPurchase(purchase);
                            // Edit the purchase (also edits the customer)
                            if (purchase.EditRecord(sqlconn) && purchase.customer.Update(oldpurchase.customer, sqlconn)) {
                                // When purchase.Valid is false the purchase update is skipped, and
                                // the customer save alone allows the refresh.
                                if (!purchase.Valid || purchase.Update(oldpurchase, sqlconn)) {
                                    // Refresh grid
                                    btnExecute_Click(sender, new EventArgs());
                                }
                            }
                        }
                    }
                }
                catch (Exception exc) {
                    MessageBox.Show(exc.Message);
                }
            }
        }

        /// <summary>
        /// Repeats the dialog until one of three things happens: the new customer passes
        /// CheckRecord and is inserted, the user cancels, or the user declines to retry after an
        /// error. On a retry the dialog title shows the error.
        /// </summary>
        private void btnAddCustomer_Click(object sender, EventArgs e)
        {
            if (!GetDb()) {
                return;
            }
            // Open a dialog to add a customer
            FSPurchase purchase = new FSPurchase();
            try {
                using (SQLiteConnection sqlconn = OpenConnection(dbName)) {
                    FormEditPurchase dlg = new FormEditPurchase();
                    ResellerInfo.AddToCombo(dlg.ResellerCombo, purchase.resellerId, sqlconn);
                    dlg.Countries = FSUtils.GetCountries(sqlconn);
                    dlg.m_purchase = purchase;
                    dlg.Text = Resources.Messages.Add_Customer;
                    // A static flag shared with the import path; btnImport_Click sets it again
                    // from chkDispErrors before each import.
                    FSPurchase.displayErrors = false;
                    // The same dialog and purchase object are reused on each retry, so entered
                    // values carry over.
                    while (dlg.ShowDialog() == DialogResult.OK) {
                        try {
                            // check for email match with ? result when importing
                            if (purchase.CheckRecord(sqlconn, true) && purchase.customer.Insert(sqlconn)) {
                                MessageBox.Show(Resources.Messages.Customer_Added);
                                break;
                            }
                        }
                        catch (Exception exc) {
                            if (MessageBox.Show(this, exc.Message + Resources.Messages.Try_Again, exc.Message, MessageBoxButtons.YesNo) != DialogResult.Yes) {
                                break;
                            }
                            else {
                                dlg.Text = exc.Message;
                            }
                        }
                    }
                }
            }
            catch (Exception exc) {
                MessageBox.Show(exc.Message);
            }
        }

        /// <summary>
        /// Context menu Open acts on the row captured at the mouse press, then clears it.
        /// </summary>
        private void openToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (gridRow > -1)
            {
                OpenRow(sender, gridRow);
            }
            gridRow = -1;
        }

        /// <summary>
        /// Adds a purchase dated today for the clicked row's customer. It loads the customer,
        /// copies it for the update, lets the user edit, saves customer changes, inserts the
        /// purchase and re-runs the query.
        /// </summary>
        private void addPurchaseToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if (gridRow > -1)
            {
                try
                {
                    // Open the database
                    using (SQLiteConnection sqlconn = OpenConnection(dbName))
                    {
                        DataGridViewColumn column = queryGridView.Columns["CustomerID"];
                        // Create a purchase record
                        if (column != null)
                        {
                            FSPurchase purchase = new FSPurchase();
                            DataGridViewRow row = queryGridView.Rows[gridRow];
                            // The cell is read as text and converted, so a numeric or string
                            // column both work. A null or empty cell throws, and the catch below
                            // shows the error.
                            int cid = System.Convert.ToInt32(row.Cells["CustomerID"].Value.ToString());
                            if (purchase.customer.LoadFromDatabase(cid, sqlconn))
                            {
                                // Create a copy of the original customer
                                FSCustomer oldcustomer = new FSCustomer(purchase.customer);
                                purchase.purchaseDate = DateTime.Today;
                                // Edit the purchase (also edits the customer)
                                if (purchase.EditRecord(sqlconn) && purchase.customer.Update(oldcustomer,sqlconn)) {
                                    // Insert the purchase
                                    if (purchase.Insert(sqlconn)) {
                                        // Refresh grid
                                        btnExecute_Click(sender, e);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    MessageBox.Show(exc.Message);
                }
            }
            gridRow = -1;
        }

        /// <summary>
        /// Receipt items need an open database and a clicked row. Copy, email, export and the other
        /// row items need only a database, as do Close on the File menu and the toolbar. Called
        /// after any change to dbName, the grid contents or gridRow.
        /// </summary>
        private void UpdateMenus() {
            bool bMakeRec = dbName != null && queryGridView.Rows.Count > -1 && gridRow > -1;

            menuEditPDF.Enabled = popupMakeReceipt.Enabled = tbMakeInvoice.Enabled = bMakeRec ;

            bMakeRec = dbName != null && queryGridView.Rows.Count > -1 ;
            menuEditCopy.Enabled = popupCopy.Enabled = menuEditEmail.Enabled = popupEmail.Enabled = tbEmail.Enabled = menuEditExport.Enabled = popupExport.Enabled = tbExport.Enabled = popupOpen.Enabled = popupAddPurchase.Enabled = popupShowAllForCustomer.Enabled = bMakeRec;

            closeDBToolStripMenuItem.Enabled = tbCloseDB.Enabled = ! (dbName == null) ;
        }

        /// <summary>
        /// Row index under the last mouse press on the grid, or -1 for headers, empty space or
        /// after a row action. The context menu handlers read this rather than the current cell.
        /// </summary>
        int gridRow = -1;

        private void queryGridView_MouseDown(object sender, MouseEventArgs e)
        {
            // HitTest gives -1 outside any row, e.g. on the column header or below the last row.
            DataGridView.HitTestInfo hitInfo = queryGridView.HitTest(e.X, e.Y);
            gridRow = hitInfo.RowIndex;

            UpdateMenus() ;
        }

        /// <summary>
        /// A click on an item keeps gridRow for that item's handler, which resets it itself;
        /// closing the menu any other way drops it.
        /// </summary>
        private void contextMenuStrip1_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            if (e.CloseReason != ToolStripDropDownCloseReason.ItemClicked)
            {
                gridRow = -1;
            }
        }

        /// <summary>
        /// Copies the selected cells in the grid's own clipboard format; with nothing selected,
        /// nothing happens.
        /// </summary>
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Copy the selected row to the clipboard
            if (queryGridView.GetCellCount(DataGridViewElementStates.Selected) > 0) {
                try
                {
                    // Add the selection to the clipboard.
                    Clipboard.SetDataObject(queryGridView.GetClipboardContent());
                }
                catch (Exception exc)
                {
                    MessageBox.Show(exc.Message);
                }
            }
        }
        /// <summary>
        /// Builds a purchase-and-customer join from the find dialog's condition, newest first, and
        /// runs it. The connection here only fills the dialog's product list; btnExecute_Click
        /// opens its own.
        /// </summary>
        private void findPurchasesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Open the Find Dialog
            if (! GetDb()) {
                return;
            }

            try
            {
                using (SQLiteConnection sqlconn = OpenConnection(dbName))
                {
                    FormFindPurchase dlg = new FormFindPurchase();
                    dlg.Products = FSProduct.GetProducts(sqlconn,false,false);
                    if (dlg.ShowDialog(this) == DialogResult.OK) {
                        string sSelCmd = "SELECT PurchaseDate,ProductID,Quantity,Expiration,OrderNumber,Customers.* ";
                        string sPurJoin = "FROM Purchases,Customers WHERE Purchases.CustomerID=Customers.CustomerID";
                        string sOrderBy = " ORDER BY PurchaseDate DESC;";
                        // E.g. the condition "Quantity>1" gives text ending "Customers.CustomerID
                        // AND Quantity>1 ORDER BY PurchaseDate DESC;".
                        if (dlg.CommandText.Length > 0) {
                            rchtxtQuery.Text = sSelCmd + sPurJoin + " AND " + dlg.CommandText + sOrderBy;
                        }
                        else {
                            rchtxtQuery.Text = sSelCmd + sPurJoin + sOrderBy;
                        }

                        btnExecute_Click(sender, e);
                    }
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }
        }

        /// <summary>
        /// FormProducts works on the connection it is given, which is disposed once the dialog
        /// closes.
        /// </summary>
        private void productsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try {
                if (!GetDb()) {
                    return;
                }
                FormProducts dlg = new FormProducts();
                using (dlg.sqlconn = OpenConnection(dbName)) {
                    dlg.ShowDialog(this);
                }
            }
            catch (Exception exc) {
                MessageBox.Show(exc.Message);
            }
        }

        /// <summary>
        /// Needs no connection up front, because btnExecute_Click asks for a database if none is
        /// open. ShowPurchases picks the purchase join; otherwise the query is on customers only,
        /// and an empty condition lists every customer.
        /// </summary>
        private void findTextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Open the Find Dialog
            FormFindText dlg = new FormFindText();
            if (dlg.ShowDialog(this) == DialogResult.OK) {

                if (dlg.ShowPurchases) {
                    string sSelCmd = "SELECT PurchaseDate,ProductID,Quantity,Expiration,OrderNumber,Customers.* ";
                    string sPurJoin = "FROM Purchases,Customers WHERE Purchases.CustomerID=Customers.CustomerID";
                    string sOrderBy = " ORDER BY PurchaseDate DESC;";
                    if (dlg.CommandText.Length > 0) {
                        rchtxtQuery.Text = sSelCmd + sPurJoin + " AND " + dlg.CommandText + sOrderBy;
                    }
                    else {
                        rchtxtQuery.Text =  sSelCmd + sPurJoin + sOrderBy;
                    }
                }
                else {
                    if (dlg.CommandText.Length > 0) {
                        rchtxtQuery.Text = "SELECT * FROM Customers WHERE " + dlg.CommandText + ";";
                    }
                    else {
                        rchtxtQuery.Text = "SELECT * FROM Customers;";
                    }
                }

                btnExecute_Click(sender, e);
            }
        }
        
        /// <summary>
        /// The connection supplies the dialog's country list. With ShowPurchases, a LEFT OUTER JOIN
        /// keeps customers without purchases, whose purchase columns come back null.
        /// </summary>
        private void findCustomerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Open the Find Dialog
            if (!GetDb()) {
                return;
            }


            try {
                using (SQLiteConnection sqlconn = OpenConnection(dbName)) {
                    FormFindCustomer dlg = new FormFindCustomer();
                    dlg.Countries = FSUtils.GetCountries(sqlconn);
                    if (dlg.ShowDialog(this) == DialogResult.OK) {

                        if (dlg.ShowPurchases) {
                            rchtxtQuery.Text = "SELECT PurchaseDate,ProductID,Quantity,Expiration,OrderNumber,Customers.* FROM Customers LEFT OUTER JOIN Purchases ON Customers.CustomerID=Purchases.CustomerID";
                            if (dlg.CommandText.Length > 0) {
                                rchtxtQuery.Text += " WHERE " + dlg.CommandText;
                            }
                            rchtxtQuery.Text += " ORDER BY PurchaseDate DESC;";
                        }
                        else {
                            if (dlg.CommandText.Length > 0) {
                                rchtxtQuery.Text = "SELECT * FROM Customers WHERE " + dlg.CommandText + ";";
                            }
                            else {
                                rchtxtQuery.Text = "SELECT * FROM Customers;";
                            }
                        }

                        btnExecute_Click(sender, e);
                    }
                }
            }
            catch (Exception exc) {
                MessageBox.Show(exc.Message);
            }
        }

        /// <summary>
        /// Replaces the query with every purchase of the clicked row's customer, newest first.
        /// </summary>
        private void showAllForThisCustomerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Show all purchases for this customer by id
            if (gridRow > -1) {
                try {
                    // Open the database
                    OpenConnection(dbName).Close();

                    if (queryGridView.Columns["CustomerID"] != null) {
                        DataGridViewRow row = queryGridView.Rows[gridRow];
                
                        // Try to find this customer
                        int id = System.Convert.ToInt32(row.Cells["CustomerID"].Value.ToString());

                        // The id went through Convert.ToInt32, so only digits reach the text; e.g.
                        // 42 gives "...AND Customers.CustomerID=42 ORDER BY PurchaseDate DESC;".
                        rchtxtQuery.Text = "SELECT PurchaseDate,ProductID,Quantity,Expiration,OrderNumber,Customers.* FROM Purchases,Customers WHERE Purchases.CustomerID=Customers.CustomerID AND Customers.CustomerID=" + id.ToString() ;
                        rchtxtQuery.Text += " ORDER BY PurchaseDate DESC;";
                        btnExecute_Click(sender, e);
                    }
                }
                catch (Exception exc) {
                    MessageBox.Show(exc.Message);
                }
            }
            gridRow = -1;
        }

        /// <summary>
        /// Makes a PDF receipt for the order that the clicked row belongs to; it needs CustomerID
        /// and PurchaseDate columns. It loads the customer, gathers the order lines for that date,
        /// and passes them with the address blocks to FieldsForm.CreatePdf.
        /// </summary>
        private void makeReceiptInvoiceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Create a document for a customer
            if (gridRow > -1) {
                try
                {
                    // Open the database
                    using (SQLiteConnection sqlconn = OpenConnection(dbName))
                    {
                        if (queryGridView.Columns["CustomerID"] != null && queryGridView.Columns["PurchaseDate"] != null)
                        {
                            FSPurchase purchase= new FSPurchase();
                            DataGridViewRow row = queryGridView.Rows[gridRow];

                            int cid = System.Convert.ToInt32(row.Cells["CustomerID"].Value.ToString());
                            string s = row.Cells["PurchaseDate"].Value.ToString();
                            // A customer row from an outer join has no purchase date. It is
                            // reported and gridRow is cleared here, because the return skips the
                            // reset at the end.
                            if (s.Length == 0) {
                                MessageBox.Show(Resources.Messages.Purchase_Missing);
                                gridRow = -1;
                                return;
                            }
                            // Parsed with the current culture, the same culture ToString used
                            // above when the cell holds a DateTime.
                            DateTime pdate = DateTime.Parse(s);

                            if (purchase.customer.LoadFromDatabase(cid, sqlconn))
                            {
                                // Now find other purchases on the same order on that date
                                int resellerid = -1;

                                // Read in the cart
                                string sOrderNumber = purchase.orderNumber;
                                string sCustPo = null;
                                string sResellerAddr = null;

                                string sTitle = null ;

                                DataTable orderInfo = FSPurchase.LoadOrderInfo(sqlconn, cid, pdate, ref sOrderNumber, ref sCustPo, ref sTitle, ref resellerid);

                                // If the reseller id is above zero and that customer is found, the
                                // reseller becomes the main address and the buyer the sold-to
                                // address. Otherwise the buyer is the main address, and sold-to
                                // reads as the resource text Same.
                                if (resellerid > 0) {
                                    FSCustomer resellerCustomer = new FSCustomer();
                                    if (resellerCustomer.LoadFromDatabase(resellerid, sqlconn)) {
                                        sResellerAddr = resellerCustomer.GetAddressBlock(sqlconn);
                                    }
                                }

                                string sSoldToAddr ;

                                if( sResellerAddr != null ) {
                                    sSoldToAddr = purchase.customer.GetAddressBlock(sqlconn);
                                }
                                else {
                                    sResellerAddr = purchase.customer.GetAddressBlock(sqlconn) ;
                                    sSoldToAddr = QUATELIXMgr.Resources.Messages.Same ;
                                }

                                FieldsForm.CreatePdf(sTitle, sResellerAddr, sSoldToAddr, sOrderNumber, sCustPo, orderInfo);
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    MessageBox.Show(exc.Message);
                }
            }
            gridRow = -1;

        }

        /// <summary>
        /// Turns a grid row into a purchase. With non-empty ProductID and PurchaseDate cells, the
        /// purchase is looked up by customer, product and date; without them, only the customer is
        /// loaded. Returns null when either load fails.
        /// </summary>
        private FSPurchase GetPurchaseFromRow(SQLiteConnection sqlconn, DataGridViewRow row)
        {
            bool bProd = false;
            FSPurchase purchase = new FSPurchase() ;

            int cid = System.Convert.ToInt32(row.Cells["CustomerID"].Value.ToString());

            if (queryGridView.Columns["ProductID"] != null && queryGridView.Columns["PurchaseDate"] != null) {
                // Identify the purchase by its product and date
                string s = row.Cells["ProductID"].Value.ToString();
                if (s.Length > 0) {
                    purchase.product = s;    // Only one at a time right now
                    s = row.Cells["PurchaseDate"].Value.ToString();
                    if (s.Length > 0) {
                        purchase.purchaseDate = DateTime.Parse(s);
                        bProd = true;
                    }
                }
            }
            
            if( purchase.customer.LoadFromDatabase(cid, sqlconn) ) {
                // With bProd false the purchase lookup is skipped, so finding the customer is
                // enough.
                if (! bProd || purchase.LoadFromDatabase(sqlconn) ) {
                    return purchase;
                }
            }
            return null;
        }

        /// <summary>
        /// Gives EmailForm one entry per row, each built by GetPurchaseFromRow. Needs a CustomerID
        /// column and a database.
        /// </summary>
        private void emailSelectedCustomersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Email all selected records
            if (queryGridView.Columns["CustomerID"] == null || !GetDb()) {
                return;
            }
            // Open the database
            using (SQLiteConnection sqlconn = OpenConnection(dbName)) {
                EmailForm dlg = new EmailForm();
                // The dialog uses this connection, which stays open until ShowDialog returns.
                dlg.sqlconn = sqlconn;
                // SelectedRows counts only whole-row selections, so when only single cells are
                // selected, every row goes to the dialog.
                if (queryGridView.SelectedRows.Count == 0) {
                    foreach (DataGridViewRow dr in queryGridView.Rows) {
                        dlg.Purchases.Add(GetPurchaseFromRow(sqlconn, dr));
                    }
                }
                else {
                    foreach (DataGridViewRow dr in queryGridView.SelectedRows) {
                        dlg.Purchases.Add(GetPurchaseFromRow(sqlconn, dr));
                    }
                }
                dlg.ShowDialog(this);
            }
        }

        /// <summary>
        /// Row choice works as for email; ExportForm supplies the file name and line format.
        /// </summary>
        private void exportRecordsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Export all selected records
            if (queryGridView.Columns["CustomerID"] == null || ! GetDb() ) {
                return;
            }

            // Open the database
            using (SQLiteConnection sqlconn = OpenConnection(dbName)) {
                ExportForm dlg = new ExportForm();
                if (dlg.ShowDialog(this) == DialogResult.OK) {
                    try {
                        // Overwrites the file in UTF-16, one line per record in ExportFormat. Rows
                        // whose customer or purchase is not found are skipped, and an error is shown.
                        using (StreamWriter sw = new StreamWriter(dlg.ExportFileName, false, System.Text.UnicodeEncoding.Unicode)) {
                            // As in email, a selection of single cells counts as no selection and
                            // exports every row.
                            if (queryGridView.SelectedRows.Count == 0 ) {
                                foreach (DataGridViewRow dr in queryGridView.Rows) {
                                    FSPurchase purch = GetPurchaseFromRow(sqlconn, dr) ;
                                    if (purch != null) {
                                        sw.WriteLine(purch.ProcessVariables(dlg.ExportFormat, sqlconn));
                                    }
                                }
                            }
                            else {
                                foreach (DataGridViewRow dr in queryGridView.SelectedRows) {
                                    FSPurchase purch = GetPurchaseFromRow(sqlconn, dr) ;
                                    if (purch != null) {
                                        sw.WriteLine(purch.ProcessVariables(dlg.ExportFormat, sqlconn));
                                    }
                                }
                            }
                            sw.Close();
                        }
                    }
                    catch (Exception exc) {
                        MessageBox.Show(exc.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Enter opens the current row instead of moving down; Handled stops the grid's own
        /// handling of Enter.
        /// </summary>
        private void queryGridView_KeyDown(object sender, KeyEventArgs e)
        {
            // Open the edit window when pressing Enter
            DataGridView dv = (sender as DataGridView);
            if (e.KeyCode == Keys.Enter && dv.CurrentCell != null) {
                OpenRow(sender, dv.CurrentCell.RowIndex);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Stores one parsed line and returns true only when it is stored. It checks the record,
        /// reuses the previous database customer for a repeated customer, then lets HandleUpdate
        /// place it. When HandleUpdate returns false, ResolveUserForm looks for a match and may ask
        /// the user. A thrown error, or a choice the user skips, appends a time stamp, the reason
        /// and the raw line to Rejects.txt beside the executable.
        /// </summary>
        internal bool ImportRecord(string line, SQLiteConnection sqlconn, FSPurchase purchase)
        {
            bool bImported = false;
            string sImportError = null;
            try {
                // Checked here, inside the try, so a line that fails the check is rejected alone
                // and the import goes on.
                purchase.CheckRecord(sqlconn, true);

                // Consecutive lines with the same customer reuse the database customer from the
                // previous line; this needs both fields set, so it never applies to the first line
                // of a run.
                if (lastCustomerImported != null && lastCustomerInDatabase != null && lastCustomerImported.IsRecordTheSame(purchase.customer)) {
                    purchase.customer = lastCustomerInDatabase;
                }
                else {
                    // Keep a record of the last customer imported, but don't run the email/phone update every time
                    lastCustomerImported = new FSCustomer(purchase.customer);
                }
                
                // A false result hands the line to ResolveUserForm.
                if( ! purchase.HandleUpdate(sqlconn,this) ) {
                    ResolveUserForm dlg = new ResolveUserForm();
                    FSCustomer selcustomer = dlg.FindCustomer(sqlconn, purchase);
                    if (selcustomer != null) {
                        // With Preview all checked the dialog appears for every match; otherwise
                        // only when the match differs from the imported record. An identical match
                        // is used without asking.
                        if (chkPreviewAll.Checked || !purchase.customer.IsRecordTheSame(selcustomer)) {
                            // Call the dialog
                            if (dlg.ShowDialog(this) == DialogResult.OK) {
                                // If a customer is chosen, that existing record is kept
                                // (differences shown first) and the purchase is inserted. If none
                                // is chosen, the imported customer is inserted as new, followed by
                                // the purchase.
                                if (dlg.SelectedCustomer != null) {
                                    // Ok, we will update the previous one
                                    if (purchase.customer.CreateDiffRecord(dlg.SelectedCustomer)) {
                                        purchase.customer.ShowDiff(dlg.SelectedCustomer,sqlconn);
                                    }
                                    bImported = purchase.Insert(sqlconn);
                                }
                                else {
                                    bImported = purchase.customer.Insert(sqlconn) && purchase.Insert(sqlconn);
                                }
                            }
                            else {
                                sImportError = Resources.Messages.Ambiguous_Skipped;
                            }
                        }
                        else {
                            // If the records are the same, simply use the SelectedId
                            purchase.customer.id = selcustomer.id;
                            bImported = purchase.Insert(sqlconn);
                        }
                    }
                    else if (dlg.ShowDialog(this) == DialogResult.OK) {
                        if (dlg.SelectedCustomer != null) {
                            // Ok, we will update the previous one
                            if (purchase.customer.CreateDiffRecord(dlg.SelectedCustomer)) {
                                purchase.customer.ShowDiff(dlg.SelectedCustomer,sqlconn);
                            }
                            bImported = purchase.Insert(sqlconn);
                        }
                        else {
                            bImported = purchase.customer.Insert(sqlconn) && purchase.Insert(sqlconn);
                        }
                    }
                    else {
                        sImportError = Resources.Messages.Ambiguous_Skipped;
                    }
                }
                else {
                    bImported = true;
                }
            }
            catch (Exception exc) {
                sImportError = exc.Message;
                if( FSPurchase.displayErrors ) {
                    MessageBox.Show(exc.Message);
                }
            }
            finally {
                // Rejects.txt is appended in UTF-16. A failure to write it is ignored, so the
                // import goes on.
                if (sImportError != null ) {
                    try {
                        StreamWriter sw = new StreamWriter(Path.Combine(Application.StartupPath,"Rejects.txt"), true, System.Text.UnicodeEncoding.Unicode);
                        sw.WriteLine(DateTime.Now.ToString());
                        sw.WriteLine(sImportError);
                        sw.WriteLine(line);
                        sw.Close();
                    }
                    catch (Exception ) {
                    }
                    // A rejected line breaks the chain, so the next line's customer is not reused.
                    lastCustomerInDatabase = null;
                }
                else {
                    // Remembered for the next line's repeat check.
                    lastCustomerInDatabase = new FSCustomer(purchase.customer);
                }
            }
            return bImported ;
        }

        /// <summary>
        /// Reads the chosen file line by line, using the column order in lvColumns and the
        /// separator text. Lines that fail to parse or store are listed in the import view. Until
        /// the first line parses, parse errors are caught and only the first is kept, and it is
        /// shown only if nothing was imported. Leading lines such as a header are therefore passed
        /// over quietly.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            // Asks for a file only when none is chosen. Cancelling leaves the path empty, and
            // nothing runs.
            if (GetFileName(false).Length > 0) {
                try {
                    // Make sure a database is selected
                    if (!GetDb()) {
                        return;
                    }
                    FSPurchase.displayErrors = chkDispErrors.Checked;

                    using (SQLiteConnection sqlconn = OpenConnection(dbName)) {
                        // Clear the import list
                        listViewImport.Clear();

                        FSPurchase purchase;
                        // Reset so no customer from an earlier run is reused.
                        lastCustomerInDatabase = lastCustomerImported = null;
                        string[] cols;
                        cols = GetColumns(lvColumns);

                        using (StreamReader sr = new StreamReader(ImportFile, FSUtils.GetFileEncoding(ImportFile)) ) {
                            purchase = new FSPurchase();
                            string sErrorMessage = null;
                            string line;
                            // Read and display lines from the file until the end of 
                            // the file is reached.
                            bool bFirst = true ;

                            int iImported = 0 ;
                            while ((line = sr.ReadLine()) != null) {
                                if (bFirst) {
                                    // Check first for new format
                                    try {
                                        if( purchase.ReadPurchaseInfo(line, cols, textSeparator.Text, sqlconn ) ) {
                                            bFirst = false;
                                            // Import this customer
                                            if (! ImportRecord(line, sqlconn, purchase)) {
                                                // Add this record to the import list
                                                purchase.FillListView(listViewImport);
                                            }
                                            else {
                                                iImported++ ;
                                            }
                                        }
                                    }
                                    catch( Exception exc ) {
                                        if (sErrorMessage == null) {
                                            sErrorMessage = exc.Message ;
                                        }
                                    }
                                }
                                else if( ! purchase.ReadPurchaseInfo(line, cols, textSeparator.Text,sqlconn ) || ! ImportRecord(line, sqlconn, purchase) ) {
                                    // Add this record to the import list
                                    purchase.FillListView(listViewImport);
                                }
                                else {
                                    iImported++;
                                }
                            }

                            if (sErrorMessage != null && iImported == 0 ) {
                                MessageBox.Show(sErrorMessage);
                            }
                        
                            if (listViewImport.Items.Count > 0) {
                                // We may have added a bunch of entries that need to
                                // be resized
                                listViewImport.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
                            }
                        }
                    }
                }
                catch( Exception exc ) {
                    MessageBox.Show(exc.Message);
                }
                // Cleared even after an error, so the next import asks for a file. The completion
                // box shows in every case once a file was chosen.
                ImportFile = "" ;
                MessageBox.Show(Resources.Messages.Import_Complete);
            }
        }

        /// <summary>
        /// Column names in display order, passed to ReadPurchaseInfo as the field order.
        /// </summary>
        string[] GetColumns(ListView lv) {
            string[] cols = new string[lv.Items.Count];
            int i = 0;
            foreach (ListViewItem lvitem in lv.Items) {
                cols[i++] = lvitem.Text;
            }
            return cols;
        }

        /// <summary>
        /// E.g. items A, B, C give "A\r\nB\r\nC"; an empty list gives "".
        /// </summary>
        string GetColString(ListView lv)
        {
            string strCols = "";
            int i = 0;
            foreach (ListViewItem lvitem in lv.Items) {
                if (i > 0) {
                    strCols += "\r\n";
                }
                strCols += lvitem.Text;
                i++;
            }
            return strCols;
        }

        /// <summary>
        /// Moves the selected import column one place up. lvColumns_SelectedIndexChanged enables
        /// the button only for an item below the first.
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            // Removed and then inserted at iItem - 1; e.g. the item at index 3 moves to 2, and the
            // former item at 2 shifts to 3.
            int iItem = lvColumns.SelectedIndices[0];
            ListViewItem lvitem = lvColumns.Items[iItem];
            lvColumns.Items.RemoveAt(iItem);
            lvColumns.Items.Insert(iItem - 1, lvitem);
            lvitem.EnsureVisible();
        }

        /// <summary>
        /// Mirror of btnUp_Click; enabled only for an item above the last.
        /// </summary>
        private void btnDown_Click(object sender, EventArgs e)
        {
            int iItem = lvColumns.SelectedIndices[0];
            ListViewItem lvitem = lvColumns.Items[iItem];
            lvColumns.Items.RemoveAt(iItem);
            lvColumns.Items.Insert(iItem + 1, lvitem);
            lvitem.EnsureVisible();
        }

        /// <summary>
        /// Moves the selected available column to the end of the import columns and selects it
        /// there.
        /// </summary>
        private void btnLeft_Click(object sender, EventArgs e)
        {
            int iItem = lvAvailColumns.SelectedIndices[0];
            ListViewItem lvitem = lvAvailColumns.Items[iItem];
            lvAvailColumns.Items.RemoveAt(iItem);
            lvColumns.Items.Add(lvitem);
            lvitem.Selected = true;
            lvitem.EnsureVisible();
        }

        /// <summary>
        /// Moves the selected import column back to the end of the available list.
        /// </summary>
        private void btnRight_Click(object sender, EventArgs e)
        {
            int iItem = lvColumns.SelectedIndices[0];
            ListViewItem lvitem = lvColumns.Items[iItem];
            lvColumns.Items.RemoveAt(iItem);
            lvAvailColumns.Items.Add(lvitem);
            lvitem.Selected = true;
            lvitem.EnsureVisible();
        }

        /// <summary>
        /// Up needs a selected item that is not first, Down one that is not last. MultiSelect is
        /// off, so index 0 is the only selection.
        /// </summary>
        private void lvColumns_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnRight.Enabled = lvColumns.SelectedItems.Count > 0;
            btnUp.Enabled = lvColumns.SelectedIndices.Count > 0 && lvColumns.SelectedIndices[0] > 0;
            btnDown.Enabled = lvColumns.SelectedIndices.Count > 0 && lvColumns.SelectedIndices[0] < lvColumns.Items.Count - 1;
        }

        private void lvAvailColumns_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnLeft.Enabled = lvAvailColumns.SelectedItems.Count > 0;
        }

        /// <summary>
        /// lvDragged is set only while DoDragDrop runs, because the call blocks until the drop
        /// ends. DragEnter and DragDrop see the source; drags from elsewhere see null.
        /// </summary>
        private void lvAvailColumns_ItemDrag(object sender, ItemDragEventArgs e)
        {
            lvDragged = lvAvailColumns;
            ListViewItem[] items = new ListViewItem[lvAvailColumns.SelectedItems.Count];
            lvAvailColumns.SelectedItems.CopyTo(items, 0);
            lvAvailColumns.DoDragDrop(items, DragDropEffects.Move);
            lvDragged = null;
        }

        private void lvColumns_ItemDrag(object sender, ItemDragEventArgs e)
        {
            lvDragged = lvColumns;
            ListViewItem[] items = new ListViewItem[lvColumns.SelectedItems.Count];
            lvColumns.SelectedItems.CopyTo(items, 0);
            lvColumns.DoDragDrop(items, DragDropEffects.Move);
            lvDragged = null;
        }

        /// <summary>
        /// Import columns accept items from either list, which also allows reordering within the
        /// list.
        /// </summary>
        private void lvColumns_DragEnter(object sender, DragEventArgs e)
        {
            if (lvDragged == lvAvailColumns || lvDragged == lvColumns) {
                e.Effect = DragDropEffects.Move;
            }
            else {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Available columns accept only items coming from the import list.
        /// </summary>
        private void lvAvailColumns_DragEnter(object sender, DragEventArgs e)
        {
            if (lvDragged != lvColumns) {
                e.Effect = DragDropEffects.None;
            }
            else {
                e.Effect = DragDropEffects.Move;
            }
        }

        /// <summary>
        /// Scrolls when the pointer is within 1.5 rows of the top or half a row of the bottom, and
        /// selects the item under the pointer. E.g. with rows 20 pixels high, scrollSize is 10:
        /// above y 30 the previous item is shown, and below the client height minus 10 the next one
        /// is.
        /// </summary>
        private void lvColumns_DragOver(object sender, DragEventArgs e)
        {
            Point p = lvColumns.PointToClient(new Point(e.X, e.Y));
            ListViewItem item = lvColumns.GetItemAt(p.X, p.Y);
            // Over empty space, Effect stays as DragEnter set it.
            if (item == null) {
                return;
            }
            e.Effect = DragDropEffects.Move;
            int scrollSize = lvColumns.Items[0].Bounds.Height / 2;

            if ((p.Y < scrollSize * 3) && (item.Index > 0)) {
                lvColumns.Items[item.Index - 1].EnsureVisible();
            }
            else if ((p.Y > lvColumns.ClientSize.Height - scrollSize) && (item.Index < (lvColumns.Items.Count - 1))) {
                lvColumns.Items[item.Index + 1].EnsureVisible();
            }

            if (! item.Selected) {
                // Make sure current item is selected
                item.Selected = true;
            }
        }

        private void lvAvailColumns_DragOver(object sender, DragEventArgs e)
        {
            Point p = lvAvailColumns.PointToClient(new Point(e.X, e.Y));
            ListViewItem item = lvAvailColumns.GetItemAt(p.X, p.Y);
            if (item == null) {
                return;
            }
            e.Effect = DragDropEffects.Move;
            if (!item.Selected) {
                // Make sure current item is selected
                item.Selected = true;
            }
        }

        /// <summary>
        /// Moves each dragged item from its source list to the end of the available columns and
        /// selects it.
        /// </summary>
        private void lvAvailColumns_DragDrop(object sender, DragEventArgs e)
        {
            ListViewItem[] selItems = e.Data.GetData(typeof(ListViewItem[])) as ListViewItem[];
            foreach (ListViewItem item in selItems) {
                lvDragged.Items.Remove(item);
                lvAvailColumns.Items.Add(item);
                item.Selected = true;
                item.EnsureVisible();
            }
        }

        /// <summary>
        /// Inserts dragged items before the item under the pointer, or appends them over empty
        /// space; an item dropped on itself stays where it is. Within the same list, the removal
        /// happens before item.Index is read, so the moved item lands just before the target.
        /// </summary>
        private void lvColumns_DragDrop(object sender, DragEventArgs e)
        {
            Point p = lvColumns.PointToClient(new Point(e.X, e.Y));
            ListViewItem item = lvColumns.GetItemAt(p.X, p.Y);
            ListViewItem[] selItems = e.Data.GetData(typeof(ListViewItem[])) as ListViewItem[];
            foreach (ListViewItem selitem in selItems) {
                if (selitem != item) {
                    lvDragged.Items.Remove(selitem);
                    if (item == null) {
                        lvColumns.Items.Add(selitem);
                    }
                    else {
                        lvColumns.Items.Insert(item.Index, selitem);
                    }
                    selitem.Selected = true;
                    selitem.EnsureVisible();
                }
            }
        }
        #endregion Query

        /// <summary>
        /// Shows or hides the query editor panel. The check mark follows the panel, and
        /// MainForm_FormClosing saves the state.
        /// </summary>
        private void showQueryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            splitContainer1.Panel1Collapsed = !splitContainer1.Panel1Collapsed;
            showQueryToolStripMenuItem.Checked = !showQueryToolStripMenuItem.Checked;
        }
    }
}

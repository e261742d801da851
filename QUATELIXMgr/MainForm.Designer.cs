namespace QUATELIXMgr
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TabPage tabQuery;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.btnExecute = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.rchtxtQuery = new System.Windows.Forms.RichTextBox();
            this.queryGridView = new System.Windows.Forms.DataGridView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.popupOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.popupCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.popupAddPurchase = new System.Windows.Forms.ToolStripMenuItem();
            this.popupMakeReceipt = new System.Windows.Forms.ToolStripMenuItem();
            this.popupShowAllForCustomer = new System.Windows.Forms.ToolStripMenuItem();
            this.popupEmail = new System.Windows.Forms.ToolStripMenuItem();
            this.popupExport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuStripmain = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeDBToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEditCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.menuEditAddCustomer = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEditAddPurchase = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripSeparator();
            this.menuEditPDF = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEditEmail = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEditExport = new System.Windows.Forms.ToolStripMenuItem();
            this.queriesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.findPurchasesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.findCustomerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.findTextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.productsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.showQueryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.homePageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tlStrpmain = new System.Windows.Forms.ToolStrip();
            this.tbOpenDB = new System.Windows.Forms.ToolStripButton();
            this.tbCloseDB = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tbAddCustomer = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tbFindCustomer = new System.Windows.Forms.ToolStripButton();
            this.tbFindPurchase = new System.Windows.Forms.ToolStripButton();
            this.tbFindText = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tbMakeInvoice = new System.Windows.Forms.ToolStripButton();
            this.tbEmail = new System.Windows.Forms.ToolStripButton();
            this.tbExport = new System.Windows.Forms.ToolStripButton();
            this.opnfiledlg = new System.Windows.Forms.OpenFileDialog();
            this.savefileDlg = new System.Windows.Forms.SaveFileDialog();
            this.pnlStatus = new System.Windows.Forms.Panel();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.sblblstatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabImport = new System.Windows.Forms.TabPage();
            this.chkPreviewAll = new System.Windows.Forms.CheckBox();
            this.btnRight = new System.Windows.Forms.Button();
            this.btnLeft = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.lvAvailColumns = new System.Windows.Forms.ListView();
            this.columnAvail = new System.Windows.Forms.ColumnHeader();
            this.lvColumns = new System.Windows.Forms.ListView();
            this.columnName = new System.Windows.Forms.ColumnHeader();
            this.chkDispErrors = new System.Windows.Forms.CheckBox();
            this.btnImport = new System.Windows.Forms.Button();
            this.textSeparator = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.listViewImport = new System.Windows.Forms.ListView();
            tabQuery = new System.Windows.Forms.TabPage();
            tabQuery.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.queryGridView)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.mnuStripmain.SuspendLayout();
            this.tlStrpmain.SuspendLayout();
            this.pnlStatus.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabImport.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabQuery
            // 
            tabQuery.Controls.Add(this.splitContainer1);
            resources.ApplyResources(tabQuery, "tabQuery");
            tabQuery.Name = "tabQuery";
            tabQuery.UseVisualStyleBackColor = true;
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.btnExecute);
            this.splitContainer1.Panel1.Controls.Add(this.label1);
            this.splitContainer1.Panel1.Controls.Add(this.rchtxtQuery);
            this.splitContainer1.Panel1Collapsed = true;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.queryGridView);
            // 
            // btnExecute
            // 
            resources.ApplyResources(this.btnExecute, "btnExecute");
            this.btnExecute.Name = "btnExecute";
            this.btnExecute.UseVisualStyleBackColor = true;
            this.btnExecute.Click += new System.EventHandler(this.btnExecute_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // rchtxtQuery
            // 
            resources.ApplyResources(this.rchtxtQuery, "rchtxtQuery");
            this.rchtxtQuery.Name = "rchtxtQuery";
            // 
            // queryGridView
            // 
            this.queryGridView.AllowUserToAddRows = false;
            this.queryGridView.AllowUserToDeleteRows = false;
            this.queryGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.queryGridView.ContextMenuStrip = this.contextMenuStrip1;
            resources.ApplyResources(this.queryGridView, "queryGridView");
            this.queryGridView.Name = "queryGridView";
            this.queryGridView.ReadOnly = true;
            this.queryGridView.RowTemplate.Height = 24;
            this.queryGridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.queryGridView_MouseDown);
            this.queryGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.queryGridView_CellDoubleClick);
            this.queryGridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.queryGridView_KeyDown);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.popupOpen,
            this.popupCopy,
            this.popupAddPurchase,
            this.popupMakeReceipt,
            this.popupShowAllForCustomer,
            this.popupEmail,
            this.popupExport});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.contextMenuStrip1_Closed);
            // 
            // popupOpen
            // 
            this.popupOpen.Name = "popupOpen";
            resources.ApplyResources(this.popupOpen, "popupOpen");
            this.popupOpen.Click += new System.EventHandler(this.openToolStripMenuItem1_Click);
            // 
            // popupCopy
            // 
            this.popupCopy.Name = "popupCopy";
            resources.ApplyResources(this.popupCopy, "popupCopy");
            this.popupCopy.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // popupAddPurchase
            // 
            this.popupAddPurchase.Name = "popupAddPurchase";
            resources.ApplyResources(this.popupAddPurchase, "popupAddPurchase");
            this.popupAddPurchase.Click += new System.EventHandler(this.addPurchaseToolStripMenuItem_Click);
            // 
            // popupMakeReceipt
            // 
            this.popupMakeReceipt.Image = global::QUATELIXMgr.Properties.Resources.pdf_invoice;
            this.popupMakeReceipt.Name = "popupMakeReceipt";
            resources.ApplyResources(this.popupMakeReceipt, "popupMakeReceipt");
            this.popupMakeReceipt.Click += new System.EventHandler(this.makeReceiptInvoiceToolStripMenuItem_Click);
            // 
            // popupShowAllForCustomer
            // 
            this.popupShowAllForCustomer.Name = "popupShowAllForCustomer";
            resources.ApplyResources(this.popupShowAllForCustomer, "popupShowAllForCustomer");
            this.popupShowAllForCustomer.Click += new System.EventHandler(this.showAllForThisCustomerToolStripMenuItem_Click);
            // 
            // popupEmail
            // 
            this.popupEmail.Image = global::QUATELIXMgr.Properties.Resources.email;
            this.popupEmail.Name = "popupEmail";
            resources.ApplyResources(this.popupEmail, "popupEmail");
            this.popupEmail.Click += new System.EventHandler(this.emailSelectedCustomersToolStripMenuItem_Click);
            // 
            // popupExport
            // 
            this.popupExport.Image = global::QUATELIXMgr.Properties.Resources.export;
            this.popupExport.Name = "popupExport";
            resources.ApplyResources(this.popupExport, "popupExport");
            this.popupExport.Click += new System.EventHandler(this.exportRecordsToolStripMenuItem_Click);
            // 
            // mnuStripmain
            // 
            this.mnuStripmain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.queriesToolStripMenuItem,
            this.helpToolStripMenuItem});
            resources.ApplyResources(this.mnuStripmain, "mnuStripmain");
            this.mnuStripmain.Name = "mnuStripmain";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.closeDBToolStripMenuItem,
            this.toolStripMenuItem1,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Image = global::QUATELIXMgr.Properties.Resources.open_db;
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            resources.ApplyResources(this.openToolStripMenuItem, "openToolStripMenuItem");
            this.openToolStripMenuItem.Click += new System.EventHandler(this.tlstrpbtnconnect_Click);
            // 
            // closeDBToolStripMenuItem
            // 
            this.closeDBToolStripMenuItem.Image = global::QUATELIXMgr.Properties.Resources.close_db;
            this.closeDBToolStripMenuItem.Name = "closeDBToolStripMenuItem";
            resources.ApplyResources(this.closeDBToolStripMenuItem, "closeDBToolStripMenuItem");
            this.closeDBToolStripMenuItem.Click += new System.EventHandler(this.closeDBToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuEditCopy,
            this.toolStripMenuItem6,
            this.menuEditAddCustomer,
            this.menuEditAddPurchase,
            this.toolStripMenuItem9,
            this.menuEditPDF,
            this.menuEditEmail,
            this.menuEditExport});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            resources.ApplyResources(this.editToolStripMenuItem, "editToolStripMenuItem");
            // 
            // menuEditCopy
            // 
            this.menuEditCopy.Name = "menuEditCopy";
            resources.ApplyResources(this.menuEditCopy, "menuEditCopy");
            this.menuEditCopy.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            resources.ApplyResources(this.toolStripMenuItem6, "toolStripMenuItem6");
            // 
            // menuEditAddCustomer
            // 
            this.menuEditAddCustomer.Image = global::QUATELIXMgr.Properties.Resources.new_customer;
            this.menuEditAddCustomer.Name = "menuEditAddCustomer";
            resources.ApplyResources(this.menuEditAddCustomer, "menuEditAddCustomer");
            this.menuEditAddCustomer.Click += new System.EventHandler(this.btnAddCustomer_Click);
            // 
            // menuEditAddPurchase
            // 
            this.menuEditAddPurchase.Name = "menuEditAddPurchase";
            resources.ApplyResources(this.menuEditAddPurchase, "menuEditAddPurchase");
            this.menuEditAddPurchase.Click += new System.EventHandler(this.addPurchaseToolStripMenuItem_Click);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            resources.ApplyResources(this.toolStripMenuItem9, "toolStripMenuItem9");
            // 
            // menuEditPDF
            // 
            this.menuEditPDF.Image = global::QUATELIXMgr.Properties.Resources.pdf_invoice;
            this.menuEditPDF.Name = "menuEditPDF";
            resources.ApplyResources(this.menuEditPDF, "menuEditPDF");
            this.menuEditPDF.Click += new System.EventHandler(this.makeReceiptInvoiceToolStripMenuItem_Click);
            // 
            // menuEditEmail
            // 
            this.menuEditEmail.Image = global::QUATELIXMgr.Properties.Resources.email;
            this.menuEditEmail.Name = "menuEditEmail";
            resources.ApplyResources(this.menuEditEmail, "menuEditEmail");
            this.menuEditEmail.Click += new System.EventHandler(this.emailSelectedCustomersToolStripMenuItem_Click);
            // 
            // menuEditExport
            // 
            this.menuEditExport.Image = global::QUATELIXMgr.Properties.Resources.export;
            this.menuEditExport.Name = "menuEditExport";
            resources.ApplyResources(this.menuEditExport, "menuEditExport");
            this.menuEditExport.Click += new System.EventHandler(this.exportRecordsToolStripMenuItem_Click);
            // 
            // queriesToolStripMenuItem
            // 
            this.queriesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.findPurchasesToolStripMenuItem,
            this.findCustomerToolStripMenuItem,
            this.findTextToolStripMenuItem,
            this.productsToolStripMenuItem,
            this.toolStripMenuItem2,
            this.showQueryToolStripMenuItem});
            this.queriesToolStripMenuItem.Name = "queriesToolStripMenuItem";
            resources.ApplyResources(this.queriesToolStripMenuItem, "queriesToolStripMenuItem");
            // 
            // findPurchasesToolStripMenuItem
            // 
            this.findPurchasesToolStripMenuItem.Image = global::QUATELIXMgr.Properties.Resources.find_purchase;
            this.findPurchasesToolStripMenuItem.Name = "findPurchasesToolStripMenuItem";
            resources.ApplyResources(this.findPurchasesToolStripMenuItem, "findPurchasesToolStripMenuItem");
            this.findPurchasesToolStripMenuItem.Click += new System.EventHandler(this.findPurchasesToolStripMenuItem_Click);
            // 
            // findCustomerToolStripMenuItem
            // 
            this.findCustomerToolStripMenuItem.Image = global::QUATELIXMgr.Properties.Resources.find_customer;
            this.findCustomerToolStripMenuItem.Name = "findCustomerToolStripMenuItem";
            resources.ApplyResources(this.findCustomerToolStripMenuItem, "findCustomerToolStripMenuItem");
            this.findCustomerToolStripMenuItem.Click += new System.EventHandler(this.findCustomerToolStripMenuItem_Click);
            // 
            // findTextToolStripMenuItem
            // 
            this.findTextToolStripMenuItem.Image = global::QUATELIXMgr.Properties.Resources.find;
            this.findTextToolStripMenuItem.Name = "findTextToolStripMenuItem";
            resources.ApplyResources(this.findTextToolStripMenuItem, "findTextToolStripMenuItem");
            this.findTextToolStripMenuItem.Click += new System.EventHandler(this.findTextToolStripMenuItem_Click);
            // 
            // productsToolStripMenuItem
            // 
            this.productsToolStripMenuItem.Name = "productsToolStripMenuItem";
            resources.ApplyResources(this.productsToolStripMenuItem, "productsToolStripMenuItem");
            this.productsToolStripMenuItem.Click += new System.EventHandler(this.productsToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // showQueryToolStripMenuItem
            // 
            this.showQueryToolStripMenuItem.Name = "showQueryToolStripMenuItem";
            resources.ApplyResources(this.showQueryToolStripMenuItem, "showQueryToolStripMenuItem");
            this.showQueryToolStripMenuItem.Click += new System.EventHandler(this.showQueryToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem,
            this.homePageToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // homePageToolStripMenuItem
            // 
            this.homePageToolStripMenuItem.Name = "homePageToolStripMenuItem";
            resources.ApplyResources(this.homePageToolStripMenuItem, "homePageToolStripMenuItem");
            this.homePageToolStripMenuItem.Click += new System.EventHandler(this.homePageToolStripMenuItem_Click);
            // 
            // tlStrpmain
            // 
            this.tlStrpmain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbOpenDB,
            this.tbCloseDB,
            this.toolStripSeparator2,
            this.tbAddCustomer,
            this.toolStripSeparator1,
            this.tbFindCustomer,
            this.tbFindPurchase,
            this.tbFindText,
            this.toolStripSeparator3,
            this.tbMakeInvoice,
            this.tbEmail,
            this.tbExport});
            resources.ApplyResources(this.tlStrpmain, "tlStrpmain");
            this.tlStrpmain.Name = "tlStrpmain";
            // 
            // tbOpenDB
            // 
            this.tbOpenDB.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbOpenDB.Image = global::QUATELIXMgr.Properties.Resources.open_db;
            resources.ApplyResources(this.tbOpenDB, "tbOpenDB");
            this.tbOpenDB.Name = "tbOpenDB";
            this.tbOpenDB.Click += new System.EventHandler(this.tlstrpbtnconnect_Click);
            // 
            // tbCloseDB
            // 
            this.tbCloseDB.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbCloseDB.Image = global::QUATELIXMgr.Properties.Resources.close_db;
            resources.ApplyResources(this.tbCloseDB, "tbCloseDB");
            this.tbCloseDB.Name = "tbCloseDB";
            this.tbCloseDB.Click += new System.EventHandler(this.closeDBToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // tbAddCustomer
            // 
            this.tbAddCustomer.Image = global::QUATELIXMgr.Properties.Resources.new_customer;
            resources.ApplyResources(this.tbAddCustomer, "tbAddCustomer");
            this.tbAddCustomer.Name = "tbAddCustomer";
            this.tbAddCustomer.Click += new System.EventHandler(this.btnAddCustomer_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // tbFindCustomer
            // 
            this.tbFindCustomer.Image = global::QUATELIXMgr.Properties.Resources.find_customer;
            resources.ApplyResources(this.tbFindCustomer, "tbFindCustomer");
            this.tbFindCustomer.Name = "tbFindCustomer";
            this.tbFindCustomer.Click += new System.EventHandler(this.findCustomerToolStripMenuItem_Click);
            // 
            // tbFindPurchase
            // 
            this.tbFindPurchase.Image = global::QUATELIXMgr.Properties.Resources.find_purchase;
            resources.ApplyResources(this.tbFindPurchase, "tbFindPurchase");
            this.tbFindPurchase.Name = "tbFindPurchase";
            this.tbFindPurchase.Click += new System.EventHandler(this.btnFindPurchase_Click);
            // 
            // tbFindText
            // 
            this.tbFindText.Image = global::QUATELIXMgr.Properties.Resources.find;
            resources.ApplyResources(this.tbFindText, "tbFindText");
            this.tbFindText.Name = "tbFindText";
            this.tbFindText.Click += new System.EventHandler(this.findTextToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // tbMakeInvoice
            // 
            this.tbMakeInvoice.Image = global::QUATELIXMgr.Properties.Resources.pdf_invoice;
            resources.ApplyResources(this.tbMakeInvoice, "tbMakeInvoice");
            this.tbMakeInvoice.Name = "tbMakeInvoice";
            this.tbMakeInvoice.Click += new System.EventHandler(this.makeReceiptInvoiceToolStripMenuItem_Click);
            // 
            // tbEmail
            // 
            this.tbEmail.Image = global::QUATELIXMgr.Properties.Resources.email;
            resources.ApplyResources(this.tbEmail, "tbEmail");
            this.tbEmail.Name = "tbEmail";
            this.tbEmail.Click += new System.EventHandler(this.emailSelectedCustomersToolStripMenuItem_Click);
            // 
            // tbExport
            // 
            this.tbExport.Image = global::QUATELIXMgr.Properties.Resources.export;
            resources.ApplyResources(this.tbExport, "tbExport");
            this.tbExport.Name = "tbExport";
            this.tbExport.Click += new System.EventHandler(this.exportRecordsToolStripMenuItem_Click);
            // 
            // pnlStatus
            // 
            this.pnlStatus.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.pnlStatus.Controls.Add(this.statusStrip1);
            resources.ApplyResources(this.pnlStatus, "pnlStatus");
            this.pnlStatus.Name = "pnlStatus";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sblblstatus});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // sblblstatus
            // 
            this.sblblstatus.Name = "sblblstatus";
            resources.ApplyResources(this.sblblstatus, "sblblstatus");
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(tabQuery);
            this.tabControl1.Controls.Add(this.tabImport);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabImport
            // 
            this.tabImport.Controls.Add(this.chkPreviewAll);
            this.tabImport.Controls.Add(this.btnRight);
            this.tabImport.Controls.Add(this.btnLeft);
            this.tabImport.Controls.Add(this.btnDown);
            this.tabImport.Controls.Add(this.btnUp);
            this.tabImport.Controls.Add(this.lvAvailColumns);
            this.tabImport.Controls.Add(this.lvColumns);
            this.tabImport.Controls.Add(this.chkDispErrors);
            this.tabImport.Controls.Add(this.btnImport);
            this.tabImport.Controls.Add(this.textSeparator);
            this.tabImport.Controls.Add(this.label2);
            this.tabImport.Controls.Add(this.listViewImport);
            resources.ApplyResources(this.tabImport, "tabImport");
            this.tabImport.Name = "tabImport";
            this.tabImport.UseVisualStyleBackColor = true;
            // 
            // chkPreviewAll
            // 
            resources.ApplyResources(this.chkPreviewAll, "chkPreviewAll");
            this.chkPreviewAll.Checked = true;
            this.chkPreviewAll.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkPreviewAll.Name = "chkPreviewAll";
            this.chkPreviewAll.UseVisualStyleBackColor = true;
            // 
            // btnRight
            // 
            resources.ApplyResources(this.btnRight, "btnRight");
            this.btnRight.Name = "btnRight";
            this.btnRight.UseVisualStyleBackColor = true;
            this.btnRight.Click += new System.EventHandler(this.btnRight_Click);
            // 
            // btnLeft
            // 
            resources.ApplyResources(this.btnLeft, "btnLeft");
            this.btnLeft.Name = "btnLeft";
            this.btnLeft.UseVisualStyleBackColor = true;
            this.btnLeft.Click += new System.EventHandler(this.btnLeft_Click);
            // 
            // btnDown
            // 
            resources.ApplyResources(this.btnDown, "btnDown");
            this.btnDown.Name = "btnDown";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnUp
            // 
            resources.ApplyResources(this.btnUp, "btnUp");
            this.btnUp.Name = "btnUp";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // lvAvailColumns
            // 
            this.lvAvailColumns.AllowDrop = true;
            resources.ApplyResources(this.lvAvailColumns, "lvAvailColumns");
            this.lvAvailColumns.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnAvail});
            this.lvAvailColumns.FullRowSelect = true;
            this.lvAvailColumns.GridLines = true;
            this.lvAvailColumns.HideSelection = false;
            this.lvAvailColumns.MultiSelect = false;
            this.lvAvailColumns.Name = "lvAvailColumns";
            this.lvAvailColumns.UseCompatibleStateImageBehavior = false;
            this.lvAvailColumns.View = System.Windows.Forms.View.Details;
            this.lvAvailColumns.SelectedIndexChanged += new System.EventHandler(this.lvAvailColumns_SelectedIndexChanged);
            this.lvAvailColumns.DragDrop += new System.Windows.Forms.DragEventHandler(this.lvAvailColumns_DragDrop);
            this.lvAvailColumns.DragEnter += new System.Windows.Forms.DragEventHandler(this.lvAvailColumns_DragEnter);
            this.lvAvailColumns.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lvAvailColumns_ItemDrag);
            this.lvAvailColumns.DragOver += new System.Windows.Forms.DragEventHandler(this.lvAvailColumns_DragOver);
            // 
            // columnAvail
            // 
            resources.ApplyResources(this.columnAvail, "columnAvail");
            // 
            // lvColumns
            // 
            this.lvColumns.AllowDrop = true;
            resources.ApplyResources(this.lvColumns, "lvColumns");
            this.lvColumns.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnName});
            this.lvColumns.FullRowSelect = true;
            this.lvColumns.GridLines = true;
            this.lvColumns.HideSelection = false;
            this.lvColumns.MultiSelect = false;
            this.lvColumns.Name = "lvColumns";
            this.lvColumns.UseCompatibleStateImageBehavior = false;
            this.lvColumns.View = System.Windows.Forms.View.Details;
            this.lvColumns.SelectedIndexChanged += new System.EventHandler(this.lvColumns_SelectedIndexChanged);
            this.lvColumns.DragDrop += new System.Windows.Forms.DragEventHandler(this.lvColumns_DragDrop);
            this.lvColumns.DragEnter += new System.Windows.Forms.DragEventHandler(this.lvColumns_DragEnter);
            this.lvColumns.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lvColumns_ItemDrag);
            this.lvColumns.DragOver += new System.Windows.Forms.DragEventHandler(this.lvColumns_DragOver);
            // 
            // columnName
            // 
            resources.ApplyResources(this.columnName, "columnName");
            // 
            // chkDispErrors
            // 
            resources.ApplyResources(this.chkDispErrors, "chkDispErrors");
            this.chkDispErrors.Checked = true;
            this.chkDispErrors.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDispErrors.Name = "chkDispErrors";
            this.chkDispErrors.UseVisualStyleBackColor = true;
            // 
            // btnImport
            // 
            resources.ApplyResources(this.btnImport, "btnImport");
            this.btnImport.Name = "btnImport";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // textSeparator
            // 
            resources.ApplyResources(this.textSeparator, "textSeparator");
            this.textSeparator.Name = "textSeparator";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // listViewImport
            // 
            resources.ApplyResources(this.listViewImport, "listViewImport");
            this.listViewImport.FullRowSelect = true;
            this.listViewImport.HideSelection = false;
            this.listViewImport.MultiSelect = false;
            this.listViewImport.Name = "listViewImport";
            this.listViewImport.UseCompatibleStateImageBehavior = false;
            this.listViewImport.View = System.Windows.Forms.View.Details;
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.pnlStatus);
            this.Controls.Add(this.tlStrpmain);
            this.Controls.Add(this.mnuStripmain);
            this.MainMenuStrip = this.mnuStripmain;
            this.Name = "MainForm";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            tabQuery.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.queryGridView)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.mnuStripmain.ResumeLayout(false);
            this.mnuStripmain.PerformLayout();
            this.tlStrpmain.ResumeLayout(false);
            this.tlStrpmain.PerformLayout();
            this.pnlStatus.ResumeLayout(false);
            this.pnlStatus.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabImport.ResumeLayout(false);
            this.tabImport.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip mnuStripmain;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStrip tlStrpmain;
        private System.Windows.Forms.ToolStripButton tbOpenDB;
        private System.Windows.Forms.OpenFileDialog opnfiledlg;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.SaveFileDialog savefileDlg;
        private System.Windows.Forms.ToolStripMenuItem closeDBToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton tbCloseDB;
        private System.Windows.Forms.Panel pnlStatus;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel sblblstatus;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabImport;
        private System.Windows.Forms.TextBox textSeparator;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ListView listViewImport;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.CheckBox chkDispErrors;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem popupOpen;
        private System.Windows.Forms.ToolStripMenuItem popupAddPurchase;
        private System.Windows.Forms.ToolStripMenuItem popupCopy;
        private System.Windows.Forms.ToolStripMenuItem queriesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem findPurchasesToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem findCustomerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem popupMakeReceipt;
        private System.Windows.Forms.ListView lvAvailColumns;
        private System.Windows.Forms.ColumnHeader columnAvail;
        private System.Windows.Forms.ListView lvColumns;
        private System.Windows.Forms.ColumnHeader columnName;
        private System.Windows.Forms.Button btnRight;
        private System.Windows.Forms.Button btnLeft;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.CheckBox chkPreviewAll;
        private System.Windows.Forms.ToolStripMenuItem popupShowAllForCustomer;
        private System.Windows.Forms.ToolStripMenuItem findTextToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem homePageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem popupEmail;
        private System.Windows.Forms.ToolStripMenuItem popupExport;
        private System.Windows.Forms.ToolStripMenuItem productsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tbFindCustomer;
        private System.Windows.Forms.ToolStripButton tbFindPurchase;
        private System.Windows.Forms.ToolStripButton tbFindText;
        private System.Windows.Forms.ToolStripButton tbAddCustomer;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton tbMakeInvoice;
        private System.Windows.Forms.ToolStripButton tbEmail;
        private System.Windows.Forms.ToolStripButton tbExport;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Button btnExecute;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RichTextBox rchtxtQuery;
        private System.Windows.Forms.DataGridView queryGridView;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem showQueryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuEditCopy;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem menuEditAddCustomer;
        private System.Windows.Forms.ToolStripMenuItem menuEditAddPurchase;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem9;
        private System.Windows.Forms.ToolStripMenuItem menuEditPDF;
        private System.Windows.Forms.ToolStripMenuItem menuEditEmail;
        private System.Windows.Forms.ToolStripMenuItem menuEditExport;
    }
}

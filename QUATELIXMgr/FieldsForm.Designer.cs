namespace QUATELIXMgr
{
    partial class FieldsForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.txtTitle = new System.Windows.Forms.TextBox();
            this.lblOrderNumber = new System.Windows.Forms.Label();
            this.txtOrderNumber = new System.Windows.Forms.TextBox();
            this.lblCustomerPo = new System.Windows.Forms.Label();
            this.txtCustomerPo = new System.Windows.Forms.TextBox();
            this.lblFirstAddress = new System.Windows.Forms.Label();
            this.txtFirstAddress = new System.Windows.Forms.TextBox();
            this.lblSoldTo = new System.Windows.Forms.Label();
            this.txtSoldTo = new System.Windows.Forms.TextBox();
            this.gridItems = new System.Windows.Forms.DataGridView();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.savePdfDlg = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.gridItems)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(12, 15);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Text = "Title:";
            // 
            // txtTitle
            // 
            this.txtTitle.Location = new System.Drawing.Point(110, 12);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new System.Drawing.Size(200, 20);
            // 
            // lblOrderNumber
            // 
            this.lblOrderNumber.AutoSize = true;
            this.lblOrderNumber.Location = new System.Drawing.Point(12, 41);
            this.lblOrderNumber.Name = "lblOrderNumber";
            this.lblOrderNumber.Text = "Order number:";
            // 
            // txtOrderNumber
            // 
            this.txtOrderNumber.Location = new System.Drawing.Point(110, 38);
            this.txtOrderNumber.Name = "txtOrderNumber";
            this.txtOrderNumber.Size = new System.Drawing.Size(200, 20);
            // 
            // lblCustomerPo
            // 
            this.lblCustomerPo.AutoSize = true;
            this.lblCustomerPo.Location = new System.Drawing.Point(12, 67);
            this.lblCustomerPo.Name = "lblCustomerPo";
            this.lblCustomerPo.Text = "Customer PO:";
            // 
            // txtCustomerPo
            // 
            this.txtCustomerPo.Location = new System.Drawing.Point(110, 64);
            this.txtCustomerPo.Name = "txtCustomerPo";
            this.txtCustomerPo.Size = new System.Drawing.Size(200, 20);
            // 
            // lblFirstAddress
            // 
            this.lblFirstAddress.AutoSize = true;
            this.lblFirstAddress.Location = new System.Drawing.Point(12, 93);
            this.lblFirstAddress.Name = "lblFirstAddress";
            this.lblFirstAddress.Text = "Address:";
            // 
            // txtFirstAddress
            // 
            this.txtFirstAddress.Location = new System.Drawing.Point(12, 110);
            this.txtFirstAddress.Multiline = true;
            this.txtFirstAddress.Name = "txtFirstAddress";
            this.txtFirstAddress.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtFirstAddress.Size = new System.Drawing.Size(250, 110);
            // 
            // lblSoldTo
            // 
            this.lblSoldTo.AutoSize = true;
            this.lblSoldTo.Location = new System.Drawing.Point(278, 93);
            this.lblSoldTo.Name = "lblSoldTo";
            this.lblSoldTo.Text = "Sold to:";
            // 
            // txtSoldTo
            // 
            this.txtSoldTo.Location = new System.Drawing.Point(278, 110);
            this.txtSoldTo.Multiline = true;
            this.txtSoldTo.Name = "txtSoldTo";
            this.txtSoldTo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtSoldTo.Size = new System.Drawing.Size(250, 110);
            // 
            // gridItems
            // 
            this.gridItems.AllowUserToAddRows = false;
            this.gridItems.AllowUserToDeleteRows = false;
            this.gridItems.Location = new System.Drawing.Point(12, 230);
            this.gridItems.Name = "gridItems";
            this.gridItems.ReadOnly = true;
            this.gridItems.Size = new System.Drawing.Size(516, 150);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(372, 390);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.Text = "&Save...";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(453, 390);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // savePdfDlg
            // 
            this.savePdfDlg.DefaultExt = "pdf";
            // 
            // FieldsForm
            // 
            this.AcceptButton = this.btnSave;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(540, 425);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.txtTitle);
            this.Controls.Add(this.lblOrderNumber);
            this.Controls.Add(this.txtOrderNumber);
            this.Controls.Add(this.lblCustomerPo);
            this.Controls.Add(this.txtCustomerPo);
            this.Controls.Add(this.lblFirstAddress);
            this.Controls.Add(this.txtFirstAddress);
            this.Controls.Add(this.lblSoldTo);
            this.Controls.Add(this.txtSoldTo);
            this.Controls.Add(this.gridItems);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FieldsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Receipt / invoice";
            ((System.ComponentModel.ISupportInitialize)(this.gridItems)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.TextBox txtTitle;
        private System.Windows.Forms.Label lblOrderNumber;
        private System.Windows.Forms.TextBox txtOrderNumber;
        private System.Windows.Forms.Label lblCustomerPo;
        private System.Windows.Forms.TextBox txtCustomerPo;
        private System.Windows.Forms.Label lblFirstAddress;
        private System.Windows.Forms.TextBox txtFirstAddress;
        private System.Windows.Forms.Label lblSoldTo;
        private System.Windows.Forms.TextBox txtSoldTo;
        private System.Windows.Forms.DataGridView gridItems;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.SaveFileDialog savePdfDlg;
    }
}

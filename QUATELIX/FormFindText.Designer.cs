namespace QUATELIX
{
    partial class FormFindText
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFindText));
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkAltEmail = new System.Windows.Forms.CheckBox();
            this.chkEmail = new System.Windows.Forms.CheckBox();
            this.chkPurchaseNotes = new System.Windows.Forms.CheckBox();
            this.chkCustNotes = new System.Windows.Forms.CheckBox();
            this.chkAddress2 = new System.Windows.Forms.CheckBox();
            this.chkAddress = new System.Windows.Forms.CheckBox();
            this.chkCompany = new System.Windows.Forms.CheckBox();
            this.chkLastName = new System.Windows.Forms.CheckBox();
            this.chkFirstName = new System.Windows.Forms.CheckBox();
            this.btnFind = new System.Windows.Forms.Button();
            this.textToSearch = new FSControlsLib.TextBoxWithHistory();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkAltEmail);
            this.groupBox1.Controls.Add(this.chkEmail);
            this.groupBox1.Controls.Add(this.chkPurchaseNotes);
            this.groupBox1.Controls.Add(this.chkCustNotes);
            this.groupBox1.Controls.Add(this.chkAddress2);
            this.groupBox1.Controls.Add(this.chkAddress);
            this.groupBox1.Controls.Add(this.chkCompany);
            this.groupBox1.Controls.Add(this.chkLastName);
            this.groupBox1.Controls.Add(this.chkFirstName);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // chkAltEmail
            // 
            this.chkAltEmail.Checked = true;
            this.chkAltEmail.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.chkAltEmail, "chkAltEmail");
            this.chkAltEmail.Name = "chkAltEmail";
            this.chkAltEmail.UseVisualStyleBackColor = true;
            // 
            // chkEmail
            // 
            this.chkEmail.Checked = true;
            this.chkEmail.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.chkEmail, "chkEmail");
            this.chkEmail.Name = "chkEmail";
            this.chkEmail.UseVisualStyleBackColor = true;
            // 
            // chkPurchaseNotes
            // 
            resources.ApplyResources(this.chkPurchaseNotes, "chkPurchaseNotes");
            this.chkPurchaseNotes.Name = "chkPurchaseNotes";
            this.chkPurchaseNotes.UseVisualStyleBackColor = true;
            this.chkPurchaseNotes.CheckedChanged += new System.EventHandler(this.chkPurchaseNotes_CheckedChanged);
            // 
            // chkCustNotes
            // 
            this.chkCustNotes.Checked = true;
            this.chkCustNotes.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.chkCustNotes, "chkCustNotes");
            this.chkCustNotes.Name = "chkCustNotes";
            this.chkCustNotes.UseVisualStyleBackColor = true;
            // 
            // chkAddress2
            // 
            resources.ApplyResources(this.chkAddress2, "chkAddress2");
            this.chkAddress2.Name = "chkAddress2";
            this.chkAddress2.UseVisualStyleBackColor = true;
            // 
            // chkAddress
            // 
            resources.ApplyResources(this.chkAddress, "chkAddress");
            this.chkAddress.Name = "chkAddress";
            this.chkAddress.UseVisualStyleBackColor = true;
            // 
            // chkCompany
            // 
            this.chkCompany.Checked = true;
            this.chkCompany.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.chkCompany, "chkCompany");
            this.chkCompany.Name = "chkCompany";
            this.chkCompany.UseVisualStyleBackColor = true;
            // 
            // chkLastName
            // 
            this.chkLastName.Checked = true;
            this.chkLastName.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.chkLastName, "chkLastName");
            this.chkLastName.Name = "chkLastName";
            this.chkLastName.UseVisualStyleBackColor = true;
            // 
            // chkFirstName
            // 
            this.chkFirstName.Checked = true;
            this.chkFirstName.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.chkFirstName, "chkFirstName");
            this.chkFirstName.Name = "chkFirstName";
            this.chkFirstName.UseVisualStyleBackColor = true;
            // 
            // btnFind
            // 
            resources.ApplyResources(this.btnFind, "btnFind");
            this.btnFind.Name = "btnFind";
            this.btnFind.UseVisualStyleBackColor = true;
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // 
            // textToSearch
            // 
            this.textToSearch.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.textToSearch.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            resources.ApplyResources(this.textToSearch, "textToSearch");
            this.textToSearch.Name = "textToSearch";
            // 
            // FormFindText
            // 
            this.AcceptButton = this.btnFind;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textToSearch);
            this.Controls.Add(this.btnFind);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormFindText";
            this.Load += new System.EventHandler(this.FormFindText_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox chkCompany;
        private System.Windows.Forms.CheckBox chkLastName;
        private System.Windows.Forms.CheckBox chkFirstName;
        private System.Windows.Forms.Button btnFind;
        private System.Windows.Forms.CheckBox chkPurchaseNotes;
        private System.Windows.Forms.CheckBox chkCustNotes;
        private System.Windows.Forms.CheckBox chkAddress2;
        private System.Windows.Forms.CheckBox chkAddress;
        private System.Windows.Forms.CheckBox chkAltEmail;
        private System.Windows.Forms.CheckBox chkEmail;
        private FSControlsLib.TextBoxWithHistory textToSearch;
    }
}

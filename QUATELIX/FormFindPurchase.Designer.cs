namespace QUATELIX {
    using System;
    
    public partial class FormFindPurchase  {
        
        private System.ComponentModel.IContainer components;
        
        private global::System.Windows.Forms.ComboBox cbProduct;
        
        private global::System.Windows.Forms.DateTimePicker dateExpiration;
        
        private global::System.Windows.Forms.Label label16;
        
        private global::System.Windows.Forms.DateTimePicker datePurchase;
        
        private global::System.Windows.Forms.Label label15;
        
        private global::System.Windows.Forms.Label label14;
        
        private global::System.Windows.Forms.Button btnFind;
        
        private global::System.Windows.Forms.CheckBox chkIncludeUpdates;

        private global::System.Windows.Forms.Label label1;

        private global::System.Windows.Forms.DateTimePicker datePurchaseTo;

        private global::System.Windows.Forms.DateTimePicker dateExpirationTo;

        private global::System.Windows.Forms.Label label2;
        
        protected override void Dispose(bool disposing) {
            if ((disposing && (this.components != null))) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFindPurchase));
            this.cbProduct = new System.Windows.Forms.ComboBox();
            this.dateExpiration = new System.Windows.Forms.DateTimePicker();
            this.label16 = new System.Windows.Forms.Label();
            this.datePurchase = new System.Windows.Forms.DateTimePicker();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.btnFind = new System.Windows.Forms.Button();
            this.datePurchaseTo = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.chkIncludeUpdates = new System.Windows.Forms.CheckBox();
            this.dateExpirationTo = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            resources.ApplyResources(this.datePurchaseTo, "datePurchaseTo");
            this.datePurchaseTo.Checked = false;
            this.datePurchaseTo.Format = global::System.Windows.Forms.DateTimePickerFormat.Short;
            this.datePurchaseTo.Name = "datePurchaseTo";
            this.datePurchaseTo.ShowCheckBox = true;
            this.datePurchaseTo.Value = new System.DateTime(2008, 11, 17, 0, 0, 0, 0);
            resources.ApplyResources(this.chkIncludeUpdates, "chkIncludeUpdates");
            this.chkIncludeUpdates.Checked = true;
            this.chkIncludeUpdates.CheckState = global::System.Windows.Forms.CheckState.Checked;
            this.chkIncludeUpdates.Name = "chkIncludeUpdates";
            this.chkIncludeUpdates.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.btnFind, "btnFind");
            this.btnFind.Name = "btnFind";
            this.btnFind.UseVisualStyleBackColor = true;
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            resources.ApplyResources(this.cbProduct, "cbProduct");
            this.cbProduct.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbProduct.FormattingEnabled = true;
            this.cbProduct.Items.AddRange(new object[] {
            resources.GetString("cbProduct.Items")});
            this.cbProduct.Name = "cbProduct";
            resources.ApplyResources(this.dateExpiration, "dateExpiration");
            this.dateExpiration.Checked = false;
            this.dateExpiration.Format = global::System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateExpiration.Name = "dateExpiration";
            this.dateExpiration.ShowCheckBox = true;
            this.dateExpiration.Value = new System.DateTime(2008, 12, 28, 0, 0, 0, 0);
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            resources.ApplyResources(this.datePurchase, "datePurchase");
            this.datePurchase.Checked = false;
            this.datePurchase.Format = global::System.Windows.Forms.DateTimePickerFormat.Short;
            this.datePurchase.Name = "datePurchase";
            this.datePurchase.ShowCheckBox = true;
            this.datePurchase.Value = new System.DateTime(2008, 11, 17, 0, 0, 0, 0);
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            resources.ApplyResources(this.dateExpirationTo, "dateExpirationTo");
            this.dateExpirationTo.Checked = false;
            this.dateExpirationTo.Format = global::System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateExpirationTo.Name = "dateExpirationTo";
            this.dateExpirationTo.ShowCheckBox = true;
            this.dateExpirationTo.Value = new System.DateTime(2008, 11, 17, 0, 0, 0, 0);
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.btnFind;
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dateExpirationTo);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.datePurchaseTo);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.chkIncludeUpdates);
            this.Controls.Add(this.btnFind);
            this.Controls.Add(this.cbProduct);
            this.Controls.Add(this.dateExpiration);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.datePurchase);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label14);
            this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormFindPurchase";
            this.Load += new System.EventHandler(this.FormFindPurchase_Load);
            this.ResumeLayout(false);
        }
    }
}

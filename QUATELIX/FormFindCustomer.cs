/*
 * Search dialog that turns the filled-in customer fields into a SQL condition string in
 * `CommandText`, joined with AND, and records whether purchases should be shown. Callers may set
 * `Countries` and `CanShowPurchasesCheckBox` before showing it and read both results after an OK
 * result. The "find any" button hands the search over to a FormFindText dialog and adopts its
 * results instead.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Data.SQLite;
using System.Data;
using FSControlsLib;

namespace QUATELIX
{
	// **************************************************************
	// **************************************************************
	// **************************************************************
	// simple find
	public class FormFindCustomer : Form
	{
		/// <summary>
		/// Placed between two conditions, and only once `CommandText` is already non-empty.
		/// </summary>
		const string Operation = " AND ";

        private System.ComponentModel.IContainer components = null;
        private Button btnFind;
        private TextBoxWithHistory textEmail;
        private Label label9;
        private ComboBox cbCountry;
        private Label label8;
        private TextBoxWithHistory textPostalCode;
        private Label label7;
        private TextBoxWithHistory textStateProvince;
        private Label label6;
        private TextBoxWithHistory textCity;
        private Label label5;
        private TextBoxWithHistory textAddress;
        private Label label4;
        private TextBoxWithHistory textCompany;
        private Label label3;
        private TextBoxWithHistory textLastName;
        private Label label2;
        private TextBoxWithHistory textFirstName;
        private Label label1;
        private CheckBox chkShowPurchases;
        private TextBoxWithHistory textNote;
        private Label label10;
        private Button btnFindAny;

        /// <summary>
        /// When false, the checkbox is disabled at load and keeps its initially checked state.
        /// </summary>
        public bool CanShowPurchasesCheckBox = true;
        public bool ShowPurchases = true;
        /// <summary>
        /// btnFind_Click appends to this without resetting it, so any text set by the caller is
        /// kept and ANDed with the new conditions.
        /// </summary>
        public string CommandText = "";

        List<string> countries;
        /// <summary>
        /// Write-only. The names are appended at load after the combo's designer-defined item.
        /// </summary>
        public List<string> Countries
        {
            set
            {
                countries = value;
            }
        }

		public FormFindCustomer()
		{
			InitializeComponent();
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFindCustomer));
            this.btnFind = new Button();
            this.textEmail = new TextBoxWithHistory();
            this.label9 = new Label();
            this.cbCountry = new ComboBox();
            this.label8 = new Label();
            this.textPostalCode = new TextBoxWithHistory();
            this.label7 = new Label();
            this.textStateProvince = new TextBoxWithHistory();
            this.label6 = new Label();
            this.textCity = new TextBoxWithHistory();
            this.label5 = new Label();
            this.textAddress = new TextBoxWithHistory();
            this.label4 = new Label();
            this.textCompany = new TextBoxWithHistory();
            this.label3 = new Label();
            this.textLastName = new TextBoxWithHistory();
            this.label2 = new Label();
            this.textFirstName = new TextBoxWithHistory();
            this.label1 = new Label();
            this.chkShowPurchases = new CheckBox();
            this.textNote = new TextBoxWithHistory();
            this.label10 = new Label();
            this.btnFindAny = new Button();
            this.SuspendLayout();
            // 
            // btnFind
            // 
            resources.ApplyResources(this.btnFind, "btnFind");
            this.btnFind.Name = "btnFind";
            this.btnFind.UseVisualStyleBackColor = true;
            this.btnFind.Click += new EventHandler(this.btnFind_Click);
            // 
            // textEmail
            // 
            this.textEmail.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.textEmail.AutoCompleteSource = AutoCompleteSource.CustomSource;
            resources.ApplyResources(this.textEmail, "textEmail");
            this.textEmail.Name = "textEmail";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // cbCountry
            // 
            this.cbCountry.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbCountry.FormattingEnabled = true;
            this.cbCountry.Items.AddRange(new object[] {
            resources.GetString("cbCountry.Items")});
            resources.ApplyResources(this.cbCountry, "cbCountry");
            this.cbCountry.Name = "cbCountry";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // textPostalCode
            // 
            this.textPostalCode.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.textPostalCode.AutoCompleteSource = AutoCompleteSource.CustomSource;
            resources.ApplyResources(this.textPostalCode, "textPostalCode");
            this.textPostalCode.Name = "textPostalCode";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // textStateProvince
            // 
            this.textStateProvince.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.textStateProvince.AutoCompleteSource = AutoCompleteSource.CustomSource;
            resources.ApplyResources(this.textStateProvince, "textStateProvince");
            this.textStateProvince.Name = "textStateProvince";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // textCity
            // 
            this.textCity.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.textCity.AutoCompleteSource = AutoCompleteSource.CustomSource;
            resources.ApplyResources(this.textCity, "textCity");
            this.textCity.Name = "textCity";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // textAddress
            // 
            this.textAddress.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.textAddress.AutoCompleteSource = AutoCompleteSource.CustomSource;
            resources.ApplyResources(this.textAddress, "textAddress");
            this.textAddress.Name = "textAddress";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // textCompany
            // 
            this.textCompany.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.textCompany.AutoCompleteSource = AutoCompleteSource.CustomSource;
            resources.ApplyResources(this.textCompany, "textCompany");
            this.textCompany.Name = "textCompany";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // textLastName
            // 
            this.textLastName.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.textLastName.AutoCompleteSource = AutoCompleteSource.CustomSource;
            resources.ApplyResources(this.textLastName, "textLastName");
            this.textLastName.Name = "textLastName";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // textFirstName
            // 
            this.textFirstName.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.textFirstName.AutoCompleteSource = AutoCompleteSource.CustomSource;
            resources.ApplyResources(this.textFirstName, "textFirstName");
            this.textFirstName.Name = "textFirstName";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // chkShowPurchases
            // 
            this.chkShowPurchases.Checked = true;
            this.chkShowPurchases.CheckState = CheckState.Checked;
            resources.ApplyResources(this.chkShowPurchases, "chkShowPurchases");
            this.chkShowPurchases.Name = "chkShowPurchases";
            this.chkShowPurchases.UseVisualStyleBackColor = true;
            // 
            // textNote
            // 
            this.textNote.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.textNote.AutoCompleteSource = AutoCompleteSource.CustomSource;
            resources.ApplyResources(this.textNote, "textNote");
            this.textNote.Name = "textNote";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // btnFindAny
            // 
            resources.ApplyResources(this.btnFindAny, "btnFindAny");
            this.btnFindAny.Name = "btnFindAny";
            this.btnFindAny.UseVisualStyleBackColor = true;
            this.btnFindAny.Click += new EventHandler(this.btnFindAny_Click);
            // 
            // FormFindCustomer
            // 
            this.AcceptButton = this.btnFind;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.btnFindAny);
            this.Controls.Add(this.textNote);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.chkShowPurchases);
            this.Controls.Add(this.btnFind);
            this.Controls.Add(this.textEmail);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.cbCountry);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.textPostalCode);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.textStateProvince);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.textCity);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.textAddress);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textCompany);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textLastName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textFirstName);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "FormFindCustomer";
            this.ShowIcon = false;
            this.Load += new EventHandler(this.FormFindCustomer_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Doubles single quotes, then uses LIKE when the value holds a '%' wildcard and equality
        /// otherwise. For example, ("City", "O'Neil%") gives City LIKE 'O''Neil%', and ("City",
        /// "Paris") gives City='Paris'.
        /// </summary>
        internal string PrepField(string dbName, string value)
        {
            value = value.Replace("'", "''");

            if (value.IndexOf('%') > -1)
                return dbName + " LIKE '" + value + "'";

            return dbName + "='" + value + "'";
        }

        /// <summary>
        /// Each non-empty field adds one condition, in a fixed order. For example, first name "Ann"
        /// and city "Rome" give FirstName='Ann' AND City='Rome'.
        /// </summary>
        private void btnFind_Click(object sender, EventArgs e)
        {
            if (textFirstName.Text.Length > 0)
            {
                if (CommandText.Length > 0) CommandText += Operation;
                CommandText += PrepField( "FirstName", textFirstName.Text );
            }

            if (textLastName.Text.Length > 0)
            {
                if (CommandText.Length > 0) CommandText += Operation;
                CommandText += PrepField("LastName", textLastName.Text);
            }

            if (textCompany.Text.Length > 0)
            {
                if (CommandText.Length > 0) CommandText += Operation;
                CommandText += PrepField("Company", textCompany.Text);
            }

            if (textAddress.Text.Length > 0)
            {
                if (CommandText.Length > 0) CommandText += Operation;
                CommandText += PrepField("StreetAddress", textAddress.Text);
            }

            if (textPostalCode.Text.Length > 0)
            {
                if (CommandText.Length > 0) CommandText += Operation;
                CommandText += PrepField("PostalCode", textPostalCode.Text);
            }

            if (textCity.Text.Length > 0)
            {
                if (CommandText.Length > 0) CommandText += Operation;
                CommandText += PrepField("City", textCity.Text);
            }

            if (textStateProvince.Text.Length > 0)
            {
                if (CommandText.Length > 0) CommandText += Operation;
                CommandText += PrepField("Province_State", textStateProvince.Text);
            }

            if (cbCountry.Text.Length > 0)
            {
                if (CommandText.Length > 0) CommandText += Operation;
                // Only the first two characters of the selected country text are matched against
                // CountryID.
                CommandText += PrepField("CountryID", cbCountry.Text.Substring(0, 2));
            }

            if (textEmail.Text.Length > 0)
            {
                if (CommandText.Length > 0) CommandText += Operation;
                // Matches the text against either email column. The parentheses keep the OR from
                // splitting the surrounding AND chain.
                CommandText += "(" + PrepField("Email", textEmail.Text) + " OR " + PrepField(" AltEmail", textEmail.Text) + ")";
            }

            if (textNote.Text.Length > 0)
            {
                if (CommandText.Length > 0) CommandText += Operation;
                CommandText += PrepField("Comments", textNote.Text);
            }

            ShowPurchases = chkShowPurchases.Checked;

            // An OK result tells the caller to read `CommandText` and `ShowPurchases`.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Fills the country list, applies the checkbox restriction and centres the dialog on its
        /// owner.
        /// </summary>
        private void FormFindCustomer_Load(object sender, EventArgs e)
        {
            if (countries != null)
            {
                foreach (string country in countries)
                {
                    cbCountry.Items.Add(country);
                }
            }

            if (CanShowPurchasesCheckBox == false)
            {
                chkShowPurchases.Enabled = false;
            }

            CenterToParent();

        }

        /// <summary>
        /// Opens the free-text search with the same checkbox restriction. On OK its `CommandText`
        /// replaces this form's rather than adding to it. On cancel this dialog stays open.
        /// </summary>
        private void btnFindAny_Click(object sender, EventArgs e)
        {
            using (FormFindText findForm = new FormFindText())
            {
                findForm.CanShowPurchasesCheckBox = CanShowPurchasesCheckBox;
                if (findForm.ShowDialog(this) == DialogResult.OK)
                {
                    CommandText = findForm.CommandText;
                    ShowPurchases = findForm.ShowPurchases;
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
        }
    }

}

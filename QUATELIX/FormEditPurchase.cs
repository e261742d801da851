/*
 * Edits one purchase record and its customer in a two-tab dialog. On Load the country, product and
 * reseller lists are filled and the fields of m_purchase are copied into the controls. A record
 * without a purchase date gets only the customer tab. Save copies the controls back into that same
 * object, sets DialogResult.OK and closes the form. Callers set m_purchase, Countries, products
 * and the reseller items before showing the dialog, because Load reads them only once.
 */
namespace QUATELIX
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class FormEditPurchase : Form
    {
        private IContainer components = null;
        public string CommandText = "";
        private Label label1;
        private Label label10;
        private Label label11;
        private Label label12;
        private Label label13;
        private Label label14;
        private Label label15;
        private Label label16;
        private Label label17;
        private Label label18;
        private Label label19;
        private Label label2;
        private Label label20;
        private Label label21;
        private Label label22;
        private Label label23;
        private Label label24;
        private Label label25;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label8;
        private Label label9;
        /// <summary>
        /// The record shown and edited in place. Save writes straight into this object, so Cancel
        /// leaves it as it was only because nothing is written until Save.
        /// </summary>
        public FSPurchase m_purchase;
        /// <summary>
        /// Entries for cbProduct in the form "code - text". Save stores the text before the first
        /// space, and Load finds the entry again by the prefix code + " - ".
        /// </summary>
        public List<string> products;
        /// <summary>
        /// Entries for cbCountry that start with a two-letter code and ": ". Save stores the first
        /// two characters, and Load matches on code + ": ".
        /// </summary>
        private List<string> countries;
        private Button btnSave;
        private ComboBox cbCountry;
        private ComboBox cbProduct;
        private ComboBox cbReseller;
        private TextBox textMobile;
        private TextBox textFax;
        private TextBox textHomePhone;
        private TextBox textEmail;
        private TextBox textPostalCode;
        private TextBox textStateProvince;
        private TextBox textCity;
        private TextBox textAddress;
        private Button btnCancel;
        private TextBox txtCustomerNote;
        private DateTimePicker dateExpiration;
        private DateTimePicker datePurchase;
        private TextBox txtPurchaseNote;
        private NumericUpDown spinQty;
        private TabControl tabControl1;
        private TabPage tabPurchase;
        private TabPage tabCustomer;
        private TextBox textLastName;
        private TextBox textFirstName;
        private TextBox textCompany;
        private TextBox textTax;
        private TextBox textCost;
        private TextBox textWorkPhone;
        private TextBox textAltEmail;
        private TextBox textAddress2;
        private CheckBox chkReseller;
        private TextBox textFee;
        private TextBox textOrderNumber;

        public FormEditPurchase()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Lets the caller fill the reseller list. Save treats index 0, the item loaded from
        /// resources, as no reseller and casts every later item to ResellerInfo. Any other item
        /// type there makes Save throw.
        /// </summary>
        public ComboBox ResellerCombo
        {
            get
            {
                return this.cbReseller;
            }
        }

        /// <summary>
        /// Write-only. The list is read only in Load, so setting it after the form has loaded does
        /// not change cbCountry.
        /// </summary>
        public List<string> Countries
        {
            set
            {
                this.countries = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and applies their texts and layout from the resource file. Enter
        /// triggers btnSave and Escape triggers btnCancel, which closes with DialogResult.Cancel.
        /// The checkbox on dateExpiration carries whether an expiration exists. spinQty allows 0 to
        /// 1,000,000.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormEditPurchase));
            this.btnSave = new Button();
            this.textMobile = new TextBox();
            this.label12 = new Label();
            this.textFax = new TextBox();
            this.label11 = new Label();
            this.textHomePhone = new TextBox();
            this.label10 = new Label();
            this.textEmail = new TextBox();
            this.label9 = new Label();
            this.cbCountry = new ComboBox();
            this.label8 = new Label();
            this.textPostalCode = new TextBox();
            this.label7 = new Label();
            this.textStateProvince = new TextBox();
            this.label6 = new Label();
            this.textCity = new TextBox();
            this.label5 = new Label();
            this.textAddress = new TextBox();
            this.label4 = new Label();
            this.btnCancel = new Button();
            this.label13 = new Label();
            this.txtCustomerNote = new TextBox();
            this.spinQty = new NumericUpDown();
            this.label18 = new Label();
            this.txtPurchaseNote = new TextBox();
            this.dateExpiration = new DateTimePicker();
            this.label16 = new Label();
            this.datePurchase = new DateTimePicker();
            this.label15 = new Label();
            this.label14 = new Label();
            this.tabControl1 = new TabControl();
            this.tabPurchase = new TabPage();
            this.textFee = new TextBox();
            this.label24 = new Label();
            this.cbReseller = new ComboBox();
            this.label17 = new Label();
            this.textTax = new TextBox();
            this.label20 = new Label();
            this.textCost = new TextBox();
            this.label19 = new Label();
            this.cbProduct = new ComboBox();
            this.tabCustomer = new TabPage();
            this.chkReseller = new CheckBox();
            this.textAddress2 = new TextBox();
            this.label23 = new Label();
            this.textAltEmail = new TextBox();
            this.label22 = new Label();
            this.textWorkPhone = new TextBox();
            this.label21 = new Label();
            this.textLastName = new TextBox();
            this.label1 = new Label();
            this.textFirstName = new TextBox();
            this.label2 = new Label();
            this.label3 = new Label();
            this.textCompany = new TextBox();
            this.label25 = new Label();
            this.textOrderNumber = new TextBox();
            ((ISupportInitialize)this.spinQty).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPurchase.SuspendLayout();
            this.tabCustomer.SuspendLayout();
            base.SuspendLayout();
            // btnSave
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // textMobile
            resources.ApplyResources(this.textMobile, "textMobile");
            this.textMobile.Name = "textMobile";
            // label12
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // textFax
            resources.ApplyResources(this.textFax, "textFax");
            this.textFax.Name = "textFax";
            // label11
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // textHomePhone
            resources.ApplyResources(this.textHomePhone, "textHomePhone");
            this.textHomePhone.Name = "textHomePhone";
            // label10
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // textEmail
            resources.ApplyResources(this.textEmail, "textEmail");
            this.textEmail.Name = "textEmail";
            // label9
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // cbCountry
            this.cbCountry.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbCountry.FormattingEnabled = true;
            resources.ApplyResources(this.cbCountry, "cbCountry");
            this.cbCountry.Name = "cbCountry";
            // label8
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // textPostalCode
            resources.ApplyResources(this.textPostalCode, "textPostalCode");
            this.textPostalCode.Name = "textPostalCode";
            // label7
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // textStateProvince
            resources.ApplyResources(this.textStateProvince, "textStateProvince");
            this.textStateProvince.Name = "textStateProvince";
            // label6
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // textCity
            resources.ApplyResources(this.textCity, "textCity");
            this.textCity.Name = "textCity";
            // label5
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // textAddress
            resources.ApplyResources(this.textAddress, "textAddress");
            this.textAddress.Name = "textAddress";
            // label4
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // btnCancel
            this.btnCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // label13
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // txtCustomerNote
            resources.ApplyResources(this.txtCustomerNote, "txtCustomerNote");
            this.txtCustomerNote.Name = "txtCustomerNote";
            // spinQty
            resources.ApplyResources(this.spinQty, "spinQty");
            this.spinQty.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.spinQty.Name = "spinQty";
            // label18
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // txtPurchaseNote
            resources.ApplyResources(this.txtPurchaseNote, "txtPurchaseNote");
            this.txtPurchaseNote.Name = "txtPurchaseNote";
            // dateExpiration
            this.dateExpiration.Format = DateTimePickerFormat.Short;
            resources.ApplyResources(this.dateExpiration, "dateExpiration");
            this.dateExpiration.Name = "dateExpiration";
            this.dateExpiration.ShowCheckBox = true;
            this.dateExpiration.Value = new DateTime(2008, 11, 17, 0, 0, 0, 0);
            // label16
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // datePurchase
            this.datePurchase.Format = DateTimePickerFormat.Short;
            resources.ApplyResources(this.datePurchase, "datePurchase");
            this.datePurchase.Name = "datePurchase";
            this.datePurchase.Value = new DateTime(2008, 11, 17, 0, 0, 0, 0);
            // label15
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // label14
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // tabControl1
            this.tabControl1.Controls.Add(this.tabPurchase);
            this.tabControl1.Controls.Add(this.tabCustomer);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // tabPurchase
            this.tabPurchase.Controls.Add(this.textOrderNumber);
            this.tabPurchase.Controls.Add(this.label25);
            this.tabPurchase.Controls.Add(this.textFee);
            this.tabPurchase.Controls.Add(this.label24);
            this.tabPurchase.Controls.Add(this.cbReseller);
            this.tabPurchase.Controls.Add(this.label17);
            this.tabPurchase.Controls.Add(this.textTax);
            this.tabPurchase.Controls.Add(this.label20);
            this.tabPurchase.Controls.Add(this.textCost);
            this.tabPurchase.Controls.Add(this.label19);
            this.tabPurchase.Controls.Add(this.cbProduct);
            this.tabPurchase.Controls.Add(this.dateExpiration);
            this.tabPurchase.Controls.Add(this.label16);
            this.tabPurchase.Controls.Add(this.txtPurchaseNote);
            this.tabPurchase.Controls.Add(this.spinQty);
            this.tabPurchase.Controls.Add(this.label18);
            this.tabPurchase.Controls.Add(this.datePurchase);
            this.tabPurchase.Controls.Add(this.label15);
            this.tabPurchase.Controls.Add(this.label14);
            resources.ApplyResources(this.tabPurchase, "tabPurchase");
            this.tabPurchase.Name = "tabPurchase";
            this.tabPurchase.UseVisualStyleBackColor = true;
            // textFee
            resources.ApplyResources(this.textFee, "textFee");
            this.textFee.Name = "textFee";
            // label24
            resources.ApplyResources(this.label24, "label24");
            this.label24.Name = "label24";
            // cbReseller
            this.cbReseller.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbReseller.DropDownWidth = 300;
            this.cbReseller.FormattingEnabled = true;
            this.cbReseller.Items.AddRange(new object[] { resources.GetString("cbReseller.Items") });
            resources.ApplyResources(this.cbReseller, "cbReseller");
            this.cbReseller.Name = "cbReseller";
            // label17
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // textTax
            resources.ApplyResources(this.textTax, "textTax");
            this.textTax.Name = "textTax";
            // label20
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // textCost
            resources.ApplyResources(this.textCost, "textCost");
            this.textCost.Name = "textCost";
            // label19
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // cbProduct
            this.cbProduct.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbProduct.FormattingEnabled = true;
            resources.ApplyResources(this.cbProduct, "cbProduct");
            this.cbProduct.Name = "cbProduct";
            // tabCustomer
            this.tabCustomer.Controls.Add(this.chkReseller);
            this.tabCustomer.Controls.Add(this.textAddress2);
            this.tabCustomer.Controls.Add(this.label23);
            this.tabCustomer.Controls.Add(this.textAltEmail);
            this.tabCustomer.Controls.Add(this.label22);
            this.tabCustomer.Controls.Add(this.textWorkPhone);
            this.tabCustomer.Controls.Add(this.label21);
            this.tabCustomer.Controls.Add(this.textLastName);
            this.tabCustomer.Controls.Add(this.label1);
            this.tabCustomer.Controls.Add(this.textFirstName);
            this.tabCustomer.Controls.Add(this.label2);
            this.tabCustomer.Controls.Add(this.txtCustomerNote);
            this.tabCustomer.Controls.Add(this.label13);
            this.tabCustomer.Controls.Add(this.label3);
            this.tabCustomer.Controls.Add(this.textCompany);
            this.tabCustomer.Controls.Add(this.textAddress);
            this.tabCustomer.Controls.Add(this.label4);
            this.tabCustomer.Controls.Add(this.textMobile);
            this.tabCustomer.Controls.Add(this.label12);
            this.tabCustomer.Controls.Add(this.textCity);
            this.tabCustomer.Controls.Add(this.label5);
            this.tabCustomer.Controls.Add(this.textFax);
            this.tabCustomer.Controls.Add(this.label11);
            this.tabCustomer.Controls.Add(this.textStateProvince);
            this.tabCustomer.Controls.Add(this.label6);
            this.tabCustomer.Controls.Add(this.textHomePhone);
            this.tabCustomer.Controls.Add(this.label10);
            this.tabCustomer.Controls.Add(this.label7);
            this.tabCustomer.Controls.Add(this.textPostalCode);
            this.tabCustomer.Controls.Add(this.textEmail);
            this.tabCustomer.Controls.Add(this.label9);
            this.tabCustomer.Controls.Add(this.cbCountry);
            this.tabCustomer.Controls.Add(this.label8);
            resources.ApplyResources(this.tabCustomer, "tabCustomer");
            this.tabCustomer.Name = "tabCustomer";
            this.tabCustomer.UseVisualStyleBackColor = true;
            // chkReseller
            resources.ApplyResources(this.chkReseller, "chkReseller");
            this.chkReseller.Name = "chkReseller";
            this.chkReseller.UseVisualStyleBackColor = true;
            // textAddress2
            resources.ApplyResources(this.textAddress2, "textAddress2");
            this.textAddress2.Name = "textAddress2";
            // label23
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            // textAltEmail
            resources.ApplyResources(this.textAltEmail, "textAltEmail");
            this.textAltEmail.Name = "textAltEmail";
            // label22
            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            // textWorkPhone
            resources.ApplyResources(this.textWorkPhone, "textWorkPhone");
            this.textWorkPhone.Name = "textWorkPhone";
            // label21
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            // textLastName
            resources.ApplyResources(this.textLastName, "textLastName");
            this.textLastName.Name = "textLastName";
            // label1
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // textFirstName
            resources.ApplyResources(this.textFirstName, "textFirstName");
            this.textFirstName.Name = "textFirstName";
            // label2
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // label3
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // textCompany
            resources.ApplyResources(this.textCompany, "textCompany");
            this.textCompany.Name = "textCompany";
            // label25
            resources.ApplyResources(this.label25, "label25");
            this.label25.Name = "label25";
            // textOrderNumber
            resources.ApplyResources(this.textOrderNumber, "textOrderNumber");
            this.textOrderNumber.Name = "textOrderNumber";
            // FormEditPurchase
            base.AcceptButton = this.btnSave;
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.btnCancel;
            base.Controls.Add(this.tabControl1);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnSave);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Name = "FormEditPurchase";
            base.ShowIcon = false;
            base.Load += new EventHandler(this.FormEditPurchase_Load);
            ((ISupportInitialize)this.spinQty).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPurchase.ResumeLayout(false);
            this.tabPurchase.PerformLayout();
            this.tabCustomer.ResumeLayout(false);
            this.tabCustomer.PerformLayout();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Copies the controls back into m_purchase in the reverse direction of
        /// FormEditPurchase_Load. Purchase fields are written only when the purchase tab is still
        /// present.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // The amounts are read first, so text that is not a number throws before any field of
            // the record is written.
            double cost = this.textCost.Text.Length > 0 ? Convert.ToDouble(this.textCost.Text) : 0;
            double tax = this.textTax.Text.Length > 0 ? Convert.ToDouble(this.textTax.Text) : 0;
            double fee = this.textFee.Text.Length > 0 ? Convert.ToDouble(this.textFee.Text) : 0;
            this.m_purchase.customer.firstName = this.textFirstName.Text;
            this.m_purchase.customer.lastName = this.textLastName.Text;
            this.m_purchase.customer.company = this.textCompany.Text;
            this.m_purchase.customer.address = this.textAddress.Text;
            this.m_purchase.customer.address2 = this.textAddress2.Text;
            this.m_purchase.customer.city = this.textCity.Text;
            this.m_purchase.customer.stateProvince = this.textStateProvince.Text;
            this.m_purchase.customer.postalCode = this.textPostalCode.Text;
            this.m_purchase.customer.mobile = this.textMobile.Text;
            this.m_purchase.customer.fax = this.textFax.Text;
            this.m_purchase.customer.homePhone = this.textHomePhone.Text;
            this.m_purchase.customer.workPhone = this.textWorkPhone.Text;
            this.m_purchase.customer.email = this.textEmail.Text;
            this.m_purchase.customer.altEmail = this.textAltEmail.Text;
            this.m_purchase.customer.reseller = this.chkReseller.Checked;
            // SelectedIndex 0 and no selection (-1) both store -1 as the reseller id.
            if (this.cbReseller.SelectedIndex > 0)
                this.m_purchase.resellerId = (this.cbReseller.SelectedItem as ResellerInfo).ID;
            else
                this.m_purchase.resellerId = -1;
            this.m_purchase.customer.custNote = this.txtCustomerNote.Text;
            // With no country selected, the stored country stays unchanged. Otherwise only the
            // code prefix is kept, so "DE: ..." is stored as "DE".
            if (this.cbCountry.SelectedIndex >= 0)
            {
                this.m_purchase.customer.country = this.cbCountry.SelectedItem.ToString().Substring(0, 2);
            }
            // Load removes tabPurchase for customer-only records, leaving one page. In that case
            // every purchase field, amounts included, is left untouched.
            if (this.tabControl1.TabPages.Count > 1)
            {
                // An unchecked picker is stored as DateTime.MinValue, the same marker Load reads
                // as no expiration, so the absence survives a round trip.
                if (this.dateExpiration.Checked)
                {
                    this.m_purchase.expirationDate = this.dateExpiration.Value;
                }
                else
                {
                    this.m_purchase.expirationDate = DateTime.MinValue;
                }
                this.m_purchase.purchaseDate = this.datePurchase.Value;
                if (this.cbProduct.SelectedIndex >= 0)
                {
                    this.m_purchase.product = this.cbProduct.SelectedItem.ToString();
                    // An item "X1 - Pro" has its first space at 2 and is stored as "X1". Load then
                    // matches it again with "X1 - ".
                    int index = this.m_purchase.product.IndexOf(' ');
                    if (index > -1)
                    {
                        this.m_purchase.product = this.m_purchase.product.Substring(0, index);
                    }
                }
                // The spinner holds a whole number within its range, so the conversion to int
                // cannot overflow.
                this.m_purchase.quantity = Convert.ToInt32(this.spinQty.Value);
                this.m_purchase.notes = this.txtPurchaseNote.Text;
                this.m_purchase.orderNumber = this.textOrderNumber.Text;
                // An empty box keeps the stored value. Text must parse as a double in the current
                // culture, or Convert throws above before the dialog closes.
                if (this.textCost.Text.Length > 0)
                {
                    this.m_purchase.cost = cost;
                }
                if (this.textTax.Text.Length > 0)
                {
                    this.m_purchase.tax = tax;
                }
                if (this.textFee.Text.Length > 0)
                {
                    this.m_purchase.fee = fee;
                }
            }
            // Makes the caller's ShowDialog return OK, which tells it that m_purchase now holds
            // the edited values.
            base.DialogResult = DialogResult.OK;
            base.Close();
        }

        /// <summary>
        /// Fills the lists before any lookup, because the selection is found by scanning items
        /// already added.
        /// </summary>
        private void FormEditPurchase_Load(object sender, EventArgs e)
        {
            base.CenterToParent();
            if (this.countries != null)
            {
                foreach (string country in this.countries)
                {
                    this.cbCountry.Items.Add(country);
                }
            }
            if (this.m_purchase != null)
            {
                this.textFirstName.Text = this.m_purchase.customer.firstName;
                this.textLastName.Text = this.m_purchase.customer.lastName;
                this.textCompany.Text = this.m_purchase.customer.company;
                this.textAddress.Text = this.m_purchase.customer.address;
                this.textAddress2.Text = this.m_purchase.customer.address2;
                this.textCity.Text = this.m_purchase.customer.city;
                this.textStateProvince.Text = this.m_purchase.customer.stateProvince;
                this.textPostalCode.Text = this.m_purchase.customer.postalCode;
                this.textMobile.Text = this.m_purchase.customer.mobile;
                this.textFax.Text = this.m_purchase.customer.fax;
                this.textHomePhone.Text = this.m_purchase.customer.homePhone;
                this.textWorkPhone.Text = this.m_purchase.customer.workPhone;
                this.textEmail.Text = this.m_purchase.customer.email;
                this.textAltEmail.Text = this.m_purchase.customer.altEmail;
                this.chkReseller.Checked = this.m_purchase.customer.reseller;
                this.txtCustomerNote.Text = this.m_purchase.customer.custNote;
                // The first item starting with the code and ": " is selected. If none matches,
                // nothing is selected, and Save then keeps the stored country.
                if (this.m_purchase.customer.country.Length > 0)
                {
                    int index = 0;
                    foreach (string item in this.cbCountry.Items)
                    {
                        if (item.StartsWith(this.m_purchase.customer.country + ": "))
                        {
                            this.cbCountry.SelectedIndex = index;
                            break;
                        }
                        index++;
                    }
                }
                // A record without a purchase date holds only buyer details, so the purchase tab
                // is dropped, after the customer tab is selected so that it is drawn.
                if (this.m_purchase.purchaseDate == DateTime.MinValue)
                {
                    this.tabControl1.SelectedTab = this.tabCustomer;
                    this.tabControl1.TabPages.Remove(this.tabPurchase);
                }
                else
                {
                    // A MinValue expiration clears the picker's checkbox, and the picker keeps its
                    // designer value, which is not saved while unchecked.
                    if (this.m_purchase.expirationDate != DateTime.MinValue)
                    {
                        this.dateExpiration.Value = this.m_purchase.expirationDate;
                        this.dateExpiration.Checked = true;
                    }
                    else
                    {
                        this.dateExpiration.Checked = false;
                    }
                    if (this.m_purchase.purchaseDate != DateTime.MinValue)
                    {
                        this.datePurchase.Value = this.m_purchase.purchaseDate;
                    }
                    else
                    {
                        this.datePurchase.Value = DateTime.Today;
                    }
                    // Products are added only for full purchase records, since customer-only
                    // records have no product tab.
                    if (this.products != null)
                    {
                        foreach (string product in this.products)
                        {
                            this.cbProduct.Items.Add(product);
                        }
                    }
                    // If no item starts with the stored product + " - ", nothing is selected and
                    // Save keeps the stored product.
                    int index = 0;
                    foreach (string item in this.cbProduct.Items)
                    {
                        if (item.StartsWith(this.m_purchase.product + " - "))
                        {
                            this.cbProduct.SelectedIndex = index;
                            break;
                        }
                        index++;
                    }
                    // NumericUpDown throws ArgumentOutOfRangeException when the quantity is
                    // outside 0 to 1,000,000.
                    this.spinQty.Value = this.m_purchase.quantity;
                    this.txtPurchaseNote.Text = this.m_purchase.notes;
                    this.textOrderNumber.Text = this.m_purchase.orderNumber;
                    if (!double.IsNegativeInfinity(this.m_purchase.cost))
                    {
                        this.textCost.Text = this.m_purchase.cost.ToString();
                    }
                    if (!double.IsNegativeInfinity(this.m_purchase.tax))
                    {
                        this.textTax.Text = this.m_purchase.tax.ToString();
                    }
                    if (!double.IsNegativeInfinity(this.m_purchase.fee))
                    {
                        this.textFee.Text = this.m_purchase.fee.ToString();
                    }
                }
            }
        }
    }
}

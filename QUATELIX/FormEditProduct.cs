/*
 * Dialog that creates or edits a product row through the shared SQLite connection and links it to
 * other products as either an update or a bundle. The combo box picks the kind: index 0 is
 * Regular, 1 is Update and 2 is Bundle. On load it fills the fields from `product`, chooses the
 * kind from the links it finds, and lists candidate products with the linked ones checked. On save
 * it checks the checked rows, inserts or updates the product, drops the links found at load, then
 * adds the new ones. Callers set `sqlconn`, and `product` when editing, before showing the form.
 */
using System;
using System.Drawing;
using System.Data.SQLite;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Resources;


namespace QUATELIX
{
    public class FormEditProduct : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Button btnCancel;
        private Button btnSave;
        private Label label14;
        private TextBox txtProductID;
        private TextBox txtProductCode;
        private Label label1;
        private TextBox txtProductName;
        private Label label2;
        private Label label3;
        private NumericUpDown spinUpdates;
        private Label label4;
        private ComboBox cbType;
        private ListView listProducts;

        /// <summary>
        /// Must be set before the form loads, because Load, the type change and Save all query
        /// through it.
        /// </summary>
        public SQLiteConnection sqlconn;

        /// <summary>
        /// Null means a new product is being created. Save replaces it with the inserted product so
        /// the linking step can use it.
        /// </summary>
        public FSProduct product;

        /// <summary>
        /// IDs of products bundled with the edited product, read at load. A non-empty list makes
        /// Save delete the existing bundle links.
        /// </summary>
        List<string> bundles;
        /// <summary>
        /// ID of the product linked as this one's update, read at load. A non-null value makes Save
        /// delete the existing update links.
        /// </summary>
        string updatedProduct;

        public FormEditProduct()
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEditProduct));
            this.btnCancel = new Button();
            this.btnSave = new Button();
            this.label14 = new Label();
            this.txtProductID = new TextBox();
            this.txtProductCode = new TextBox();
            this.label1 = new Label();
            this.txtProductName = new TextBox();
            this.label2 = new Label();
            this.label3 = new Label();
            this.spinUpdates = new NumericUpDown();
            this.label4 = new Label();
            this.cbType = new ComboBox();
            this.listProducts = new ListView();
            ((System.ComponentModel.ISupportInitialize)(this.spinUpdates)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // txtProductID
            // 
            resources.ApplyResources(this.txtProductID, "txtProductID");
            this.txtProductID.Name = "txtProductID";
            // 
            // txtProductCode
            // 
            resources.ApplyResources(this.txtProductCode, "txtProductCode");
            this.txtProductCode.Name = "txtProductCode";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // txtProductName
            // 
            resources.ApplyResources(this.txtProductName, "txtProductName");
            this.txtProductName.Name = "txtProductName";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // spinUpdates
            // 
            resources.ApplyResources(this.spinUpdates, "spinUpdates");
            this.spinUpdates.Maximum = new decimal(new int[] {
            1200,
            0,
            0,
            0});
            this.spinUpdates.Name = "spinUpdates";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // cbType
            // 
            this.cbType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbType.FormattingEnabled = true;
            this.cbType.Items.AddRange(new object[] {
            resources.GetString("cbType.Items"),
            resources.GetString("cbType.Items1"),
            resources.GetString("cbType.Items2")});
            resources.ApplyResources(this.cbType, "cbType");
            this.cbType.Name = "cbType";
            this.cbType.SelectionChangeCommitted += new EventHandler(this.cbType_SelectionChangeCommitted);
            // 
            // listProducts
            // 
            resources.ApplyResources(this.listProducts, "listProducts");
            this.listProducts.CheckBoxes = true;
            this.listProducts.FullRowSelect = true;
            this.listProducts.MultiSelect = false;
            this.listProducts.Name = "listProducts";
            this.listProducts.UseCompatibleStateImageBehavior = false;
            this.listProducts.View = View.Details;
            this.listProducts.ItemChecked += new ItemCheckedEventHandler(this.listProducts_ItemChecked);
            // 
            // FormEditProduct
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.listProducts);
            this.Controls.Add(this.cbType);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.spinUpdates);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtProductName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtProductCode);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtProductID);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormEditProduct";
            this.Load += new EventHandler(this.FormEditProduct_Load);
            ((System.ComponentModel.ISupportInitialize)(this.spinUpdates)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Validates the checked rows for the chosen kind, writes the product, replaces its links,
        /// and closes the dialog with OK. It returns early and leaves the dialog open when
        /// validation fails.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            List<FSProduct> updates = new List<FSProduct>();

            if (cbType.SelectedIndex > 0)
            {
                // Product with updates or bundle items: collect the checked boxes
                foreach (ListViewItem item in listProducts.Items)
                {
                    // The row's Tag is read as an FSProduct. A Tag of any other type adds null
                    // through `as`.
                    if (item.Checked)
                        updates.Add(item.Tag as FSProduct);
                }

                switch (cbType.SelectedIndex)
                {
                    case 1: // Update
                        // Update needs exactly one checked row. The ItemChecked handler prevents
                        // two, but zero is still possible.
                        if (updates.Count != 1)
                        {
                            MessageBox.Show(Messages.One_Update_Not_Checked);
                            return;
                        }
                        break;
                    case 2: // Bundle
                        if (updates.Count == 0)
                        {
                            MessageBox.Show(Messages.Bundle_Items_Not_Checked);
                            return;
                        }
                        break;
                }
            }

            {
                // A fresh object is built from the fields even when editing. The existing
                // `product` is passed to Update separately.
                FSProduct prod = new FSProduct();
                prod.productId = txtProductID.Text;
                prod.productCode = txtProductCode.Text;
                prod.productName = txtProductName.Text;
                // The spinner allows 0 to 1200 whole values, so the conversion cannot overflow.
                prod.monthsUpdate = Convert.ToInt32(spinUpdates.Value);

                if (product == null)
                {
                    // Insert new item
                    prod.Insert(sqlconn);
                    product = prod;
                }
                else
                {
                    // Update existing
                    prod.Update(product, sqlconn);
                    // Links found at load are deleted whatever kind is now chosen. Switching an
                    // edited product to Regular therefore just removes them before nothing is
                    // re-added.
                    if (bundles != null && bundles.Count > 0)
                        product.DeleteBundles(sqlconn);
                    if (updatedProduct != null)
                        product.DeleteUpdates(sqlconn);
                }

                // Bundles and Updates
                switch (cbType.SelectedIndex)
                {
                    case 1: // Update
                        // Validation above guarantees `updates` holds exactly one item here.
                        product.AddUpdate(updates[0], sqlconn);
                        break;
                    case 2: // Bundle
                        product.AddBundleItems(updates, sqlconn);
                        break;
                }
            }
            DialogResult = DialogResult.OK;
        }


        /// <summary>
        /// Starts at Regular, then lets the product's links override the kind. The update check
        /// runs after the bundle check, so a product with both ends up as Update (index 1).
        /// </summary>
        private void FormEditProduct_Load(object sender, EventArgs e)
        {
            cbType.SelectedIndex = 0; // Regular

            if (product != null)
            {
                txtProductID.Text = product.productId;
                txtProductCode.Text = product.productCode;
                txtProductName.Text = product.productName;
                spinUpdates.Value = product.monthsUpdate;
                txtProductID.Enabled = false;

                // When the product already carries updates, bundles are not loaded and stay null.
                // Save then skips DeleteBundles.
                if (product.updates != null && product.updates.Count > 0)
                {
                    // the upgraded product is checked, and its link replaced on save
                    updatedProduct = product.updates[0].updateProduct;
                    cbType.SelectedIndex = 1; // Update
                }
                else
                {
                    // load bundled
                    bundles = product.LoadBundledProducts(sqlconn);
                    if (bundles != null && bundles.Count > 0)
                        cbType.SelectedIndex = 2; // Bundle

                    // load update
                    updatedProduct = product.LoadUpdate(sqlconn);
                    if (updatedProduct != null)
                        cbType.SelectedIndex = 1; // Update

                }
            }

            // Setting SelectedIndex in code does not raise SelectionChangeCommitted. The list is
            // filled here directly, with previously linked products checked.
            switch (cbType.SelectedIndex)
            {
                case 0: // Regular
                    listProducts.Items.Clear();
                    listProducts.Enabled = false;
                    break;
                case 1: // Update
                    listProducts.Enabled = true;

                    List<FSProduct> products = FSProduct.GetProductList(sqlconn, false, false);
                    foreach (FSProduct p in products)
                    {
                        p.FillListView(listProducts, null);
                        // Checks the list's last row, relying on FillListView having just appended
                        // the row for p.
                        if (p.productId == updatedProduct)
                            listProducts.Items[listProducts.Items.Count - 1].Checked = true;
                    }

                    listProducts.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
                    break;
                case 2: // Bundle
                    listProducts.Enabled = true;

                    List<FSProduct> prod = FSProduct.GetProductList(sqlconn, true, false);
                    foreach (FSProduct p in prod)
                    {
                        p.FillListView(listProducts, null);
                        // `bundles` is non-null here, because index 2 is only chosen above when it
                        // has items.
                        foreach (string item in bundles)
                        {
                            if (item == p.productId)
                            {
                                listProducts.Items[listProducts.Items.Count - 1].Checked = true;
                                break;
                            }
                        }
                    }

                    listProducts.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
                    break;
            }
        }

        /// <summary>
        /// Keeps at most one row checked in Update mode. Checking row B unchecks row A, and that
        /// uncheck fires this handler again with Checked false, which does nothing.
        /// </summary>
        private void listProducts_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (cbType.SelectedIndex == 1 && e.Item.Checked)
            {
                foreach (ListViewItem item in listProducts.Items)
                {
                    if (item.Index != e.Item.Index && item.Checked)
                        item.Checked = false;
                }
            }
        }

        /// <summary>
        /// Fires only on a user choice. The list is cleared and rebuilt with nothing checked, so
        /// earlier checks are lost when the kind changes.
        /// </summary>
        private void cbType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            listProducts.Items.Clear();
            switch (cbType.SelectedIndex)
            {
                case 0: // Regular
                    listProducts.Enabled = false;
                    break;
                case 1: // Update
                    listProducts.Enabled = true;

                    List<FSProduct> products = FSProduct.GetProductList(sqlconn, false, false);
                    foreach (FSProduct p in products)
                    {
                        p.FillListView(listProducts, null);
                    }

                    listProducts.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
                    break;
                case 2: // Bundle
                    listProducts.Enabled = true;

                    List<FSProduct> prod = FSProduct.GetProductList(sqlconn, true, false);
                    foreach (FSProduct p in prod)
                    {
                        p.FillListView(listProducts, null);
                    }

                    listProducts.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
                    break;
            }
        }
    }
}

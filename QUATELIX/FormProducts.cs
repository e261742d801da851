/*
 * Keeps a ListView in step with the products table: on load, and after each add or edit that ends
 * with OK or each delete that succeeds, it clears the list and refills it from
 * FSProduct.GetProductList. Edit and Delete act on the row found by SelectedProduct, which reads
 * the FSProduct kept in that row's Tag. Both pass the same sqlconn on, to FormEditProduct or to
 * FSProduct.Delete.
 */
using System;
using System.Drawing;
using System.Data.SQLite;
using System.Collections.Generic;
using System.Windows.Forms;


namespace QUATELIX
{
    /// <summary>
    /// Lists every product, updates and bundles included, and adds, edits or deletes them through
    /// FormEditProduct. sqlconn must be set before the dialog is shown.
    /// </summary>
    public class FormProducts : Form
    {
        private System.ComponentModel.IContainer components = null;
        private ListView listProducts;
        private Button btnAdd;
        private Button btnEdit;
        private Button btnDelete;
        private Button btnClose;

        public SQLiteConnection sqlconn;

        public FormProducts()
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

        /// <summary>
        /// Double-clicking a row runs the same handler as Edit. Close needs no handler, because its
        /// DialogResult of Cancel ends the modal dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.listProducts = new ListView();
            this.btnAdd = new Button();
            this.btnEdit = new Button();
            this.btnDelete = new Button();
            this.btnClose = new Button();
            this.SuspendLayout();
            // 
            // listProducts
            // 
            this.listProducts.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.listProducts.FullRowSelect = true;
            this.listProducts.HideSelection = false;
            this.listProducts.Location = new Point(12, 12);
            this.listProducts.MultiSelect = false;
            this.listProducts.Name = "listProducts";
            this.listProducts.Size = new Size(400, 300);
            this.listProducts.TabIndex = 0;
            this.listProducts.UseCompatibleStateImageBehavior = false;
            this.listProducts.View = View.Details;
            this.listProducts.DoubleClick += new EventHandler(this.btnEdit_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnAdd.Location = new Point(422, 12);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(75, 23);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "&Add...";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnEdit.Location = new Point(422, 41);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new Size(75, 23);
            this.btnEdit.TabIndex = 2;
            this.btnEdit.Text = "&Edit...";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new EventHandler(this.btnEdit_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnDelete.Location = new Point(422, 70);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(75, 23);
            this.btnDelete.TabIndex = 3;
            this.btnDelete.Text = "&Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(422, 289);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // FormProducts
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(509, 324);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.listProducts);
            this.MinimizeBox = false;
            this.Name = "FormProducts";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Products";
            this.Load += new EventHandler(this.FormProducts_Load);
            this.ResumeLayout(false);
        }

        private void FormProducts_Load(object sender, EventArgs e)
        {
            FillProducts();
        }

        /// <summary>
        /// Reads every product again, updates and bundles included, into the list.
        /// </summary>
        private void FillProducts()
        {
            // Cleared first so that a refill replaces the rows instead of adding to them.
            listProducts.Items.Clear();

            // GetProductList returns null, not an empty list, when there are no products.
            List<FSProduct> products = FSProduct.GetProductList(sqlconn, true, true);
            if (products != null)
            {
                foreach (FSProduct p in products)
                {
                    p.FillListView(listProducts, null);
                }
            }

            // Column widths are worked out again on every refill so they fit the longest content.
            listProducts.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
        }

        /// <summary>
        /// The product of the selected row, or null when no row is selected.
        /// </summary>
        private FSProduct SelectedProduct()
        {
            if (listProducts.SelectedItems.Count == 0)
                return null;

            // With MultiSelect off, at most one row is selected. The as-cast gives null for a row
            // whose Tag is not an FSProduct, and then Edit and Delete do nothing.
            return listProducts.SelectedItems[0].Tag as FSProduct;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            FormEditProduct dlg = new FormEditProduct();
            dlg.sqlconn = sqlconn;
            // The list is read again only when the dialog ends with OK; Cancel leaves it as it
            // was.
            if (dlg.ShowDialog(this) == DialogResult.OK)
                FillProducts();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            FSProduct product = SelectedProduct();
            if (product == null)
                return;

            FormEditProduct dlg = new FormEditProduct();
            dlg.sqlconn = sqlconn;
            dlg.product = product;
            if (dlg.ShowDialog(this) == DialogResult.OK)
                FillProducts();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            FSProduct product = SelectedProduct();
            if (product == null)
                return;

            // Delete refuses a product that has purchases and then changes nothing.
            if (!product.Delete(sqlconn))
            {
                // The list is not refilled, so the product stays on show.
                MessageBox.Show(Messages.Prod_Delete_Error);
                return;
            }

            FillProducts();
        }
    }
}

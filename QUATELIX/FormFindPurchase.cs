/*
 * Builds a filter string from the dialog's expiration dates, purchase dates and product choice,
 * and hands it back to the caller. The caller fills the product list through Products before the
 * form loads, shows the dialog, and reads CommandText once it closes with OK. Each click of Find
 * appends the chosen conditions, joined by " AND ", to a single string field.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace QUATELIX {
    public partial class FormFindPurchase : Form {
        /// <summary>
        /// Holds the conditions built so far, with no leading WHERE keyword. An empty string means
        /// no criterion was chosen.
        /// </summary>
        private string commandText = "";
        /// <summary>
        /// Read only in FormFindPurchase_Load, so setting it after the form has loaded has no
        /// effect on the combo box.
        /// </summary>
        public List<string> products = null;

        public FormFindPurchase() {
            InitializeComponent();
        }

        public string CommandText {
            get { return commandText; }
        }

        public List<string> Products {
            set { products = value; }
        }

        /// <summary>
        /// Each criterion group adds " AND " before its text only when commandText already holds
        /// something, so the string never starts or ends with a joiner.
        /// </summary>
        private void btnFind_Click(object sender, EventArgs e) {
            if (dateExpiration.Checked) {
                if (commandText.Length > 0) {
                    commandText += " AND ";
                }
                // A range is built only when both pickers are checked and hold different values.
                // The bounds are swapped if needed, so the earlier date always comes after ">=".
                if ((dateExpirationTo.Checked == true) && (dateExpiration.Value != dateExpirationTo.Value)) {
                    if (dateExpiration.Value < dateExpirationTo.Value) {
                        commandText += "Expiration >= \"" + dateExpiration.Value.ToString("yyyy-MM-dd") +
                                       "\" AND Expiration <= \"" + dateExpirationTo.Value.ToString("yyyy-MM-dd") +
                                       "\"";
                    } else {
                        commandText += "Expiration >= \"" + dateExpirationTo.Value.ToString("yyyy-MM-dd") +
                                       "\" AND Expiration <= \"" + dateExpiration.Value.ToString("yyyy-MM-dd") +
                                       "\"";
                    }
                } else {
                    // Falls back to a single-day match when the second picker is unchecked or
                    // holds the same value.
                    commandText += "Expiration = \"" + dateExpiration.Value.ToString("yyyy-MM-dd") + "\"";
                }
            } else if (dateExpirationTo.Checked) {
                if (commandText.Length > 0) {
                    commandText += " AND ";
                }
                // With only the "to" picker checked, its date alone is matched exactly rather than
                // treated as an open-ended bound.
                commandText += "Expiration = \"" + dateExpirationTo.Value.ToString("yyyy-MM-dd") + "\"";
            }
            if (datePurchase.Checked) {
                if (commandText.Length > 0) {
                    commandText += " AND ";
                }
                if ((datePurchaseTo.Checked == true) && (datePurchase.Value != datePurchaseTo.Value)) {
                    if (datePurchase.Value < datePurchaseTo.Value) {
                        commandText += "PurchaseDate >= \"" + datePurchase.Value.ToString("yyyy-MM-dd") +
                                       "\" AND PurchaseDate <= \"" + datePurchaseTo.Value.ToString("yyyy-MM-dd") +
                                       "\"";
                    } else {
                        commandText += "PurchaseDate >= \"" + datePurchaseTo.Value.ToString("yyyy-MM-dd") +
                                       "\" AND PurchaseDate <= \"" + datePurchase.Value.ToString("yyyy-MM-dd") +
                                       "\"";
                    }
                } else {
                    commandText += "PurchaseDate = \"" + datePurchase.Value.ToString("yyyy-MM-dd") + "\"";
                }
            } else if (datePurchaseTo.Checked) {
                if (commandText.Length > 0) {
                    commandText += " AND ";
                }
                commandText += "PurchaseDate = \"" + datePurchaseTo.Value.ToString("yyyy-MM-dd") + "\"";
            }
            // Index 0 is the item loaded from resources, so choosing it adds no product condition.
            if (cbProduct.SelectedIndex > 0) {
                string selectedProduct = cbProduct.SelectedItem.ToString();
                // The product id is the text before the first space. For example, "P12 Widget"
                // gives "P12"; an item with no space adds no condition at all.
                int i = selectedProduct.IndexOf(' ');
                if (i > -1) {
                    // Embedded double quotes are doubled so the id stays inside its quoted
                    // literal.
                    string productId = selectedProduct.Substring(0, i).Replace("\"", "\"\"");
                    if (commandText.Length > 0) {
                        commandText += " AND ";
                    }
                    commandText += "((ProductID=\"" + productId +
                                    "\") OR (ProductID IN (SELECT ProductID FROM CompositeProducts WHERE IncludedProduct=\"" +
                                    productId + "\"))";
                    if (chkIncludeUpdates.Checked) {
                        commandText += " OR (ProductID IN (SELECT UpdateID FROM Updates WHERE ProductUpdated=\"" +
                                        productId + "\"))";
                    }
                    commandText += ")";
                }
            }
            // Only a criterion closes the dialog with OK; without one it stays open. A DialogResult
            // on btnFind would close it under Mono even when reset to None here.
            if (commandText.Length == 0) {
                MessageBox.Show(Messages.Select_Criterion);
            } else {
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Products are appended after the resource item, which keeps index 0 as the "no product"
        /// choice.
        /// </summary>
        private void FormFindPurchase_Load(object sender, EventArgs e) {
            if (products != null) {
                foreach (string s in products) {
                    cbProduct.Items.Add(s);
                }
            }
        }
    }
}

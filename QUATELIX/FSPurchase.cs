/*
 * Holds one product purchase by one customer and moves it between delimited import lines,
 * data-table rows, a list view, text templates and the SQLite Purchases table. Cost, tax and fee
 * stay at negative infinity, dates at DateTime.MinValue and the reseller id at -1 until known, and
 * every method treats these values as unset. ReadPurchaseInfo fills the fields from a line.
 * CheckRecord tidies country, state and e-mail data and can open the edit form when an error
 * remains. HandleUpdate ties an update product to an earlier buyer and inserts it itself,
 * returning true only in that case. Insert and Update write the row, and LoadOrderInfo turns all
 * purchases a customer made on one day into an invoice or receipt table.
 */
using System;
using System.Data;
using System.Data.SQLite; // required for using sqlconn
using System.Text.RegularExpressions;
using System.Linq;
using System.Windows.Forms;
using QUATELIX.Properties;

namespace QUATELIX
{
    public class FSPurchase
    {
        /// <summary>
        /// Owned by this purchase. The copy constructor builds a new FSCustomer from the reference
        /// one rather than sharing it, and SetDefault resets it in place instead of replacing it.
        /// </summary>
        public FSCustomer customer = new FSCustomer();
        public String product = "";
        /// <summary>
        /// DateTime.MinValue marks an unknown purchase date: Valid rejects it, Insert and
        /// HandleUpdate replace it with today, and Update refuses to write a record that still has
        /// it.
        /// </summary>
        public DateTime purchaseDate = DateTime.MinValue;
        public String notes = "";
        public String orderNumber = "";
        /// <summary>
        /// Defaults to 1. LoadOrderInfo divides the line cost by this value to get the per-item
        /// price.
        /// </summary>
        public int quantity = 1;
        /// <summary>
        /// Negative infinity marks a cost not given: Insert leaves the column out, Update writes
        /// null and LoadOrderInfo bills it as 25.0. A finite negative cost makes LoadOrderInfo
        /// print it as positive and keep the order as an invoice with the total due.
        /// </summary>
        public Double cost = Double.NegativeInfinity;
        /// <summary>
        /// Uses the same negative-infinity marker as cost; only Insert and Update read it, and
        /// LoadOrderInfo does not.
        /// </summary>
        public Double tax = Double.NegativeInfinity;
        /// <summary>
        /// Uses the same marker as cost; LoadOrderInfo adds every finite fee into a single shipping
        /// line.
        /// </summary>
        public Double fee = Double.NegativeInfinity;
        /// <summary>
        /// MinValue means no expiration. HandleUpdate fills it from the product's update months,
        /// and Update writes null for it.
        /// </summary>
        public DateTime expirationDate = DateTime.MinValue;
        /// <summary>
        /// -1 means no reseller; only positive ids are shown, inserted or written by Update.
        /// </summary>
        public int resellerId = -1;

        /// <summary>
        /// Static, so it applies to every instance. When false, CheckRecord throws the error text
        /// for a record with an error instead of opening the edit dialog.
        /// </summary>
        public static bool displayErrors = true;
        #region Constructors
        /// <summary>
        /// Returns every field to the same values as the field initializers, so one instance can be
        /// reused for each import line without carrying data over.
        /// </summary>
        public void SetDefault()
        {
            customer.SetDefault();
            orderNumber = product = "";
            purchaseDate = DateTime.MinValue;
            notes = "";
            quantity = 1;
            cost = Double.NegativeInfinity;
            tax = Double.NegativeInfinity;
            fee = Double.NegativeInfinity;
            expirationDate = DateTime.MinValue;
            resellerId = -1;
        }
        /// <summary>
        /// Starts in the same state that SetDefault restores.
        /// </summary>
        public FSPurchase()
        {
        }
        // create a copy of the reference Purchase
        public FSPurchase(FSPurchase refPurchase)
        {
            // A new FSCustomer object is built from the reference customer, so assigning to this
            // copy's customer fields leaves the reference purchase's customer as it was; the other
            // fields are value types or immutable strings.
            customer = new FSCustomer(refPurchase.customer);
            product = refPurchase.product;
            orderNumber = refPurchase.orderNumber;
            purchaseDate = refPurchase.purchaseDate;
            notes = refPurchase.notes;
            quantity = refPurchase.quantity;
            cost = refPurchase.cost;
            tax = refPurchase.tax;
            fee = refPurchase.fee;
            expirationDate = refPurchase.expirationDate;
            resellerId = refPurchase.resellerId;
        }
        #endregion

        #region Properties
        public bool Valid
        {
            get
            {
                // Counts as valid once there is a customer object, a purchase date later than the
                // MinValue marker and a non-empty product. Address and price fields are not
                // checked.
                return (customer != null) && (purchaseDate > DateTime.MinValue) && (product.Length > 0);
            }

        }
        #endregion // properties
        #region Validity Checking

        /// <summary>
        /// Fix and test state and province and country
        ///</summary>
        public bool CheckRecord(SQLiteConnection sqlconn, bool bPrompt)
        {
            // retrieve country from email 
            if ((customer.country.Length != 2)
                && (customer.email.Length > 3))
            {
                // get ISO country code from top-level domain if possible
                if (customer.email[customer.email.Length - 3] == '.')
                {
                    customer.country =
                        FSUtils.GetCountryCode(customer.email.Substring(customer.email.Length - 2).ToUpper(),
                        sqlconn);

                }
            }

            // Holds the single error reported at the end. A later country error replaces a state
            // error set here.
            String strError = "";
            // test state/province
            if (sqlconn != null)
            {
                String strCountry = customer.country;
                // An empty country is checked as US here, but it is stored as US only if the state
                // lookup below succeeds.
                if (customer.country.Length == 0)
                    strCountry = "US"; // assume US -- we need to include more countries in our database
                // Only US, Canadian and Australian states are checked. Any other country skips the
                // lookup and keeps its state text as typed.
                if ((strCountry == "US") || (strCountry == "CA") || (strCountry == "AU"))
                {
                    if (strCountry == "AU" && customer.stateProvince.Length == 0)
                    {
                        // try postcode
                        int i = customer.postalCode.IndexOf(' ');
                        if (i > -1)
                        {
                            // For Australia with no state, a postal code such as NSW 2000 is split
                            // at its first space into state NSW and postal code 2000. A code
                            // without a space is left alone.
                            customer.stateProvince = customer.postalCode.Substring(0, i);
                            customer.postalCode = customer.postalCode.Substring(i + 1).Trim();
                        }
                    }
                    // Dots are stripped, codes shorter than four characters are uppercased and
                    // longer names go through CapitalizeWords. So n.y. becomes NY, and a full name
                    // can still match the Province_State name column.
                    String strStateProvince = customer.stateProvince.Replace(".", "");
                    if (strStateProvince.Length < 4)
                        strStateProvince = strStateProvince.ToUpper();
                    else
                        strStateProvince = FSUtils.CapitalizeWords(strStateProvince);
                    // Common alternate abbreviations are rewritten to the codes the lookup expects
                    // before querying.
                    if (strStateProvince == "ONT")
                        strStateProvince = "ON";
                    if ((strStateProvince == "QUE") || (strStateProvince == "QUÉBEC"))
                        strStateProvince = "QC";
                    if (strStateProvince == "NF")
                        strStateProvince = "NL"; // Newfoundland
                    // Tests customer.country, not strCountry, so AL becomes AB only when the
                    // country was given as CA, not when it was empty and assumed to be US.
                    if (customer.country == "CA" && strStateProvince == "AL")
                        strStateProvince = "AB"; // Alberta
                    // The value may match either the code column or the full-name column, limited
                    // to the country. The parameters keep the typed text out of the SQL string.
                    String strQuery =
                        "SELECT Province_StateID FROM Province_State WHERE " +
                        "(Province_StateID=@StateProvince OR Province_State=@StateProvince) AND CountryID=@Country;";
                    using (SQLiteCommand cmd = new SQLiteCommand(strQuery, sqlconn))
                    {
                        cmd.Parameters.AddWithValue("@StateProvince", strStateProvince);
                        cmd.Parameters.AddWithValue("@Country", strCountry);
                        SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
                        DataSet dataSet = new DataSet();
                        // Exactly one match is needed. On a match, the code stored in the table
                        // replaces the typed text, so a matched full name is turned into its code.
                        // Zero or several matches leave the state unchanged, and only a US miss
                        // raises an error; Canadian and Australian misses are ignored.
                        if (da.Fill(dataSet) == 1)
                        {
                            // An empty country is committed as US only here, once the state proved
                            // to be a known US state.
                            if (customer.country.Length == 0)
                                customer.country = "US";
                            strStateProvince = dataSet.Tables[0].Rows[0][0].ToString();
                            if (customer.stateProvince != strStateProvince)
                                customer.stateProvince = strStateProvince;
                        }
                        else
                        {
                            // invalid State/Province
                            if (strCountry == "US")
                                strError = Messages.Invalid_State_Province;
                        }
                    }
                }
            }

            // check for additional email addresses
            char[] separators = new char[] { ';', ',', ' ' };
            // An e-mail field that holds several addresses separated by semicolons, commas or
            // spaces is split. Empty entries from runs of separators are dropped.
            if (customer.email.IndexOfAny(separators) > -1)
            {
                String[] saEmails = customer.email.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                // Two parts, however they are separated, split into main and alternate e-mail.
                if (saEmails.Length == 2)
                {
                    // most common case
                    customer.email = saEmails[0];
                    customer.altEmail = saEmails[1];
                }
                else
                {
                    // weird case of 3 or more Emails, peel off the last one
                    int i;
                    // Any other count, including a single address left after trimming stray
                    // separators, is appended to custNote with commas, after any text the note
                    // already had.
                    for (i = 0; i < saEmails.Length; i++)
                    {
                        if (saEmails[i].Length != 0)
                        {
                            if (customer.custNote.Length > 0)
                                customer.custNote = customer.custNote + ",";
                            customer.custNote += saEmails[i];
                        }
                    }
                    // hopefully there's a , in there
                    int nSep = customer.custNote.LastIndexOf(',');
                    if (nSep > -1)
                    {
                        customer.email = customer.custNote.Substring(nSep + 1);
                        customer.custNote = customer.custNote.Substring(0, nSep);
                    }
                    else
                    {
                        // No comma means the note was empty and received at most one part. That
                        // part moves to email and the note is emptied; with no parts at all, both
                        // end up empty.
                        customer.email = customer.custNote;
                        customer.custNote = "";
                    }
                }
            }

            // An empty country is an error whatever happened above, and its message replaces any
            // state error.
            if (customer.country.Length == 0)
            {
                strError = Messages.Invalid_Country;
            }

            if (strError.Length > 0)
            {
                // Without prompting, a record with an error returns false but keeps any
                // corrections made above.
                if (!bPrompt)
                    return false;

                // The edit dialog is filled with countries, products and resellers, bound to this
                // purchase and titled with the error message.
                FormEditPurchase fe = new FormEditPurchase();
                // set up combo-boxes
                fe.Countries = FSUtils.GetCountries(sqlconn);
                fe.products = FSProduct.GetProducts(sqlconn);
                fe.Text = strError;
                ResellerInfo.AddToCombo(fe.ResellerCombo, resellerId, sqlconn);

                fe.m_purchase = this;
                // If displayErrors is false, the dialog is never shown and the error is thrown.
                // After OK, the whole check runs again on the edited record, so the user is
                // prompted until the record passes or they cancel, which throws.
                if (!displayErrors || fe.ShowDialog() != DialogResult.OK)
                    throw new Exception(strError);
                else
                    return CheckRecord(sqlconn, bPrompt);
            }
            // Also reached when sqlconn is null, in which case no state check was made.
            return true;
        }

        /// <summary>
        /// Double any quotes so a value can sit inside a quoted SQL string
        ///</summary>
        private static String EscapeQuotes(String strValue)
        {
            // Null becomes an empty string, and each double quote becomes two, so a"b becomes
            // a""b. This lets the value sit between the double quotes that HandleUpdate puts
            // around SQL literals.
            return strValue == null ? "" : strValue.Replace("\"", "\"\"");
        }

        /// <summary>
        /// If the customer already exists, decide on updating
        /// Insert new purchase record or modify existing record as needed
        /// The customer object should be valid and checked before calling this method
        ///</summary>
        public bool HandleUpdate(SQLiteConnection sqlconn, Form parent)
        {
            // The product must exist in the database; otherwise an exception naming the product is
            // thrown.
            FSProduct productInfo = FSProduct.FindProductInfo(product, sqlconn);
            if (productInfo == null)
                throw new Exception(String.Format(Messages.Product_Not_In_DB, product));
            // A product with update entries counts as an update and needs an earlier qualifying
            // purchase. This branch either inserts the purchase and returns true, or throws.
            if (productInfo.updates.Count > 0)
            {
                // this is an update; we must verify if there's a previous purchase
                // we must examine the upgrades list to see if it's on the list and *it must be in the purchases table
                // In the case of multiple updates I think the record must be from the same update table, though that is not strictly correct

                // due to the way that we handle subscription upgrades and multiple updates, we need to use the longest update subscription time
                int nMonthsUpdate = productInfo.monthsUpdate; // update subscription offset
                // Update .NET C#_1.0 Pro 1.4.8 $24.99 Nov-22-2011 Update .NET C#_1.0 Pro 1.4.8 $24.99 Nov-22-2012
                ResolveUserForm rform = new ResolveUserForm();
                // The first half of the query finds customers who bought a qualifying product and
                // lists that product with each customer row.
                rform.QueryText = "SELECT Purchases.ProductID AS ProductID,Customers.* FROM Purchases,Customers " +
                    "WHERE Purchases.CustomerID=Customers.CustomerID AND ";
                // Builds a bracketed product test with quotes in names doubled: one update gives
                // (Purchases.ProductID="A"), and two give (Purchases.ProductID IN ("A", "B")).
                String strProductInfo = "(Purchases.ProductID"; // include customers with expired updates
                if (productInfo.updates.Count > 1)
                    strProductInfo += " IN (";
                else
                    strProductInfo += "=";
                // Puts a comma before every name except the first, and only in the IN form.
                Boolean bFirst = true; // a little inelegant, but does the job
                foreach (FSProductUpdate update in productInfo.updates)
                {
                    // we take the largest update time
                    nMonthsUpdate = Math.Max(nMonthsUpdate, update.monthsUpdate);
                    if (productInfo.updates.Count > 1)
                    {
                        if (bFirst)
                            bFirst = false;
                        else
                            strProductInfo += ", ";
                    }
                    strProductInfo = strProductInfo + "\"" + EscapeQuotes(update.updateProduct) + "\"";
                }
                if (productInfo.updates.Count > 1)
                    strProductInfo += ")";

                strProductInfo += ")";
                String strCustomerInfo = "";
                // When an e-mail is known, both address columns are compared with each of this
                // purchase's addresses, e.g. (Email="e" OR AltEmail= "e" OR Email="a" OR AltEmail=
                // "a"). Whichever branch runs supplies the closing bracket.
                if (customer.email.Length > 0)
                {
                    strCustomerInfo = String.Format(" AND (Email=\"{0}\" OR AltEmail= \"{0}\"",
                        EscapeQuotes(customer.email));
                    if (customer.altEmail.Length > 0)
                    {
                            strCustomerInfo += String.Format(" OR Email=\"{0}\" OR AltEmail= \"{0}\")",
                            EscapeQuotes(customer.altEmail));
                    }
                    else
                    {
                        strCustomerInfo += ")";
                    }
                }
                else
                {
                    // Without an e-mail, matching falls back to the last name alone.
                    strCustomerInfo += String.Format(" AND LastName=\"{0}\"", EscapeQuotes(customer.lastName));
                }
                // we must use an altered query to use SQL UNION; Find customer keeps the plain
                // BaseQueryText
                rform.QueryText = rform.QueryText + strProductInfo + strCustomerInfo +
                    " UNION SELECT CompositeProducts.IncludedProduct AS ProductID,Customers.* FROM CompositeProducts,Purchases,Customers " +
                    "WHERE Purchases.CustomerID=Customers.CustomerID AND (Purchases.ProductID=CompositeProducts.ProductID) AND ";
                // The UNION half finds buyers of a composite product that includes a qualifying
                // product. It reuses the same product and customer tests, with the product column
                // replaced by IncludedProduct.
                rform.QueryText = rform.QueryText + strProductInfo.Replace("Purchases.ProductID", "CompositeProducts.IncludedProduct") + strCustomerInfo + ";";
                // Adding a new customer from the dialog is turned off, so the update must be tied
                // to a listed customer.
                rform.AllowAdd = false;
                // I'm assuming that we're OK to rely on the Purchase Date & expiration info from the import data
                if ((nMonthsUpdate > 0) && (expirationDate == DateTime.MinValue))
                {
                    if (purchaseDate == DateTime.MinValue)
                        purchaseDate = DateTime.Today;
                    // Computed only when the import gave no expiration, using the longest update
                    // period found above and today if the date is unset. Example: product months
                    // 12 with update entries of 6 and 24 uses 24, counted from the purchase date
                    // by SetExpiration.
                    expirationDate = FSUtils.SetExpiration(nMonthsUpdate, purchaseDate);
                }
                rform.FindCustomer(sqlconn, this);
                // Continues only on OK with a chosen customer. Any other outcome falls through to
                // the Update_Not_Resolved exception.
                if ((rform.ShowDialog(parent) == DialogResult.OK) && (rform.SelectedCustomer != null))
                {
                    // OK -- now we change our customer record to the selected one
                    customer.CreateDiffRecord(rform.SelectedCustomer);

                    // Let user edit this — but we've already characterized it as an upgrade
                    FormEditPurchase f = new FormEditPurchase();
                    // The purchase, now tied to the chosen customer, is shown for editing before
                    // anything is saved.
                    f.Text = String.Format(Messages.Editing_Customer, customer.id);
                    f.Countries = FSUtils.GetCountries(sqlconn);
                    f.products = FSProduct.GetProducts(sqlconn);
                    ResellerInfo.AddToCombo(f.ResellerCombo, resellerId, sqlconn);

                    // set up the editing from the purchase info
                    f.m_purchase = this;
                    // record for purchase, not for new customer
                    if (f.ShowDialog() == DialogResult.OK)
                    {
                        // The customer row is updated against the selected record first, and the
                        // purchase is inserted only if that succeeds. If either call returns
                        // false, control falls through to the Update_Not_Resolved exception rather
                        // than returning false.
                        if (customer.Update(rform.SelectedCustomer, sqlconn) &&
                            Insert(sqlconn))
                        {
                            return true;
                        }
                    }
                    else
                    {
                        // leave any changes out of the database
                        throw new Exception(Messages.User_Cancelled_Edit);
                    }
                }
                // we didn't resolve this update
                throw new Exception(Messages.Update_Not_Resolved);
            }
            // A product that is not an update gets a default expiration from its own months, but
            // only when none was given. The false return means nothing was written to the database
            // here.
            if ((productInfo.monthsUpdate > 0) && (expirationDate == DateTime.MinValue))
            {
                // compute a default update expiration
                if (purchaseDate == DateTime.MinValue)
                    purchaseDate = DateTime.Today;
                expirationDate = FSUtils.SetExpiration(productInfo.monthsUpdate, purchaseDate);
            }
            return false;
        }
        /// <summary>
        /// Opens the edit dialog bound to this purchase with its lookup lists filled. True means
        /// the user pressed OK; nothing is saved here, and the using block disposes the form.
        /// </summary>
        public bool EditRecord(SQLiteConnection sqlconn)
        {
            using (FormEditPurchase f = new FormEditPurchase())
            {
                f.Countries = FSUtils.GetCountries(sqlconn);
                f.products = FSProduct.GetProducts(sqlconn);
                f.Text = String.Format(Messages.Editing_Customer, customer.id);
                ResellerInfo.AddToCombo(f.ResellerCombo, resellerId, sqlconn);

                // set up the editing from the purchase info
                f.m_purchase = this;
                return (f.ShowDialog() == DialogResult.OK);
            }
        }
        #endregion // Validity Checking
        #region Batch Record Processing
        /// <summary>
        /// Read information from a delimited text file row    
        /// returns true if there was data in the row
        /// throws FSImportException exception on error so calling routine can log the error
        /// </summary>
        public bool ReadPurchaseInfo(String line, String[] columns, String separators, SQLiteConnection sqlconn)
        {
            // SplitQuoted splits the line at the given separator characters. The i-th part is
            // matched to the i-th column name.
            String[] lineparts = FSUtils.SplitQuoted(line, separators);
            // Resets everything first, so a reused instance keeps nothing from the previous line.
            SetDefault();
            for (int i = 0; i < lineparts.Length; i++)
            {
                String strValue = lineparts[i].Trim();
                // Empty parts keep their defaults, parts beyond the column list are ignored, and
                // column names without a case below are skipped.
                if (strValue.Length != 0 && i < columns.Length)
                {
                    try
                    {
                        switch (columns[i])
                        {
                            case "ProductCode":
                                // ProductCode values go through GetProductCode, while ProductID
                                // values are stored as given.
                                product = FSUtils.GetProductCode(strValue);
                                break;
                            case "ProductID":
                                product = strValue;
                                break;
                            case "OrderNumber":
                                orderNumber = strValue;
                                break;
                            case "Company":
                                customer.company = strValue;
                                break;
                            case "CustomerID":
                                // Parsed in base 10. A non-numeric id throws and is reported
                                // through the catch below.
                                customer.id = Convert.ToInt32(strValue, 10);
                                break;
                            case "FullName":
                                FSUtils.GetNames(strValue, ref customer.firstName, ref customer.lastName);
                                break;
                            case "FirstName":
                                customer.firstName = strValue;
                                break;
                            case "LastName":
                                customer.lastName = strValue;
                                break;
                            case "Address":
                                customer.address = strValue;
                                break;
                            case "Address2":
                                customer.address2 = strValue;
                                break;
                            case "City":
                                customer.city = strValue;
                                break;
                            case "StateProvince":
                                customer.stateProvince = strValue;
                                break;
                            case "PostalCode":
                                customer.postalCode = strValue;
                                break;
                            case "Country":
                                customer.country = FSUtils.GetCountryCode(strValue, sqlconn);
                                break;
                            case "Email":
                                customer.email = strValue;
                                break;
                            case "AltEmail":
                                customer.altEmail = strValue;
                                break;
                            case "HomePhone":
                                customer.homePhone = strValue;
                                break;
                            case "Fax":
                                customer.fax = strValue;
                                break;
                            case "WorkPhone":
                                customer.workPhone = strValue;
                                break;
                            case "Mobile":
                                customer.mobile = strValue;
                                break;
                            case "CustomerNotes":
                                customer.custNote = strValue;
                                break;
                            case "Reseller":
                                // Convert.ToBoolean accepts only true or false text, in any case.
                                // Values such as 1 or yes throw and are reported.
                                customer.reseller = Convert.ToBoolean(strValue);
                                break;
                            case "Notes":
                                notes = strValue;
                                break;
                            case "PurchaseDate":
                                // TryParse never throws. Text it cannot read leaves the date at
                                // MinValue, which looks the same as an unset date.
                                DateTime.TryParse(strValue, out purchaseDate);
                                break;
                            case "ExpirationDate":
                                DateTime.TryParse(strValue, out expirationDate);
                                break;
                            case "Quantity":
                                // Parsed as a double and then truncated, so 2.0 and 2.9 both give
                                // 2.
                                quantity = (int)Convert.ToDouble(strValue);
                                break;
                            case "Cost":
                                cost = Convert.ToDouble(strValue);
                                break;
                            case "Tax":
                                tax = Convert.ToDouble(strValue);
                                break;
                            case "Fee":
                                fee = Convert.ToDouble(strValue);
                                break;
                            case "ResellerID":
                                resellerId = Convert.ToInt32(strValue, 10);
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Wraps any conversion failure with the column name and raw value and
                        // stops the line there. Fields set from earlier columns stay set.
                        throw new FSImportException(ref ex, columns[i], strValue);
                    }
                }
            }
            // true if we got enough columns to make sense
            return lineparts.Length >= 15;
        }
        public String ProcessVariables(String strInput, SQLiteConnection sqlconn)
        {
            // Customer placeholders are replaced first. The dates are then written as
            // current-culture short dates, and an unset date is replaced by an empty string.
            String strResult = strInput;
            if (customer != null)
                strResult = customer.ProcessVariables(strResult, sqlconn);

            if (expirationDate > DateTime.MinValue)
                strResult = FSUtils.ReplaceVariable(strResult, Settings.Default.Exp_ExpirationDate,
                    expirationDate.ToShortDateString());
            else
                strResult = FSUtils.ReplaceVariable(strResult, Settings.Default.Exp_ExpirationDate, "");

            if (purchaseDate > DateTime.MinValue)
                strResult = FSUtils.ReplaceVariable(strResult, Settings.Default.Exp_PurchaseDate,
                    purchaseDate.ToShortDateString());
            else
                strResult = FSUtils.ReplaceVariable(strResult, Settings.Default.Exp_PurchaseDate, "");

            // The product lookup runs only when the template contains the product placeholder. A
            // product unknown to the database is shown by its stored id instead of its name.
            if (strResult.IndexOf(Settings.Default.Exp_Product) > -1)
            {
                FSProduct productInfo = FSProduct.FindProductInfo(product, sqlconn);
                if (productInfo == null)
                    strResult = FSUtils.ReplaceVariable(strResult, Settings.Default.Exp_Product,
                        product);
                else
                    strResult = FSUtils.ReplaceVariable(strResult, Settings.Default.Exp_Product,
                        productInfo.productName);
            }
            return strResult;
        }

        /// <summary>
        /// Get the default export format for a given delimiter
        /// Should contain an entry for each column in both delimited and xlsx format
        /// Do not incude the "CustomerID" or "CreationDate"
        ///</summary>
        public static String GetDefaultExportFormat(String delimiter)
        {
            Settings set = Settings.Default;
            // Example with a comma: the text starts with [product,][purchase date,], followed by
            // company and the other customer placeholders, each with a comma after it except the
            // last one, mobile phone. Only the product and purchase-date entries, each with its
            // delimiter, are inside square brackets.
            return "[" + set.Exp_Product + delimiter +
                        "][" + set.Exp_PurchaseDate + delimiter +
                        "]" + set.Exp_Company + delimiter +
                         set.Exp_FirstName + delimiter +
                         set.Exp_LastName + delimiter +
                         set.Exp_Address + delimiter +
                         set.Exp_Address2 + delimiter +
                         set.Exp_City + delimiter +
                         set.Exp_State_Province + delimiter +
                         set.Exp_Zip + delimiter +
                         set.Exp_Country + delimiter +
                         set.Exp_Email + delimiter +
                         set.Exp_AltEmail + delimiter +
                         set.Exp_Work_Phone + delimiter +
                         set.Exp_Home_Phone + delimiter +
                         set.Exp_Fax + delimiter +
                         set.Exp_Mobile_Phone;
        }
        #endregion // batch processing
        #region UI

        public void FillListView(ListView lv)
        {
            // Cells are placed by column name through SetCell, so the item's own text starts
            // empty. The customer adds its cells to the same item before it is added to the list.
            ListViewItem lvi = new ListViewItem("");
            // ProductID: Product, Purchase(PurchaseDate), Customer(CustomerID), Quantity,Cost,Tax, Fee, Expiration(Expiration), notes (Notes) CreationDate (Creation), ResellerID (ResellerID)
            FSUtils.SetCell(lv, lvi, product, "ProductID");
            FSUtils.SetCell(lv, lvi, quantity.ToString(), "Quantity");
            // An unset purchase date is still written and shows as 0001-01-01.
            FSUtils.SetCell(lv, lvi, purchaseDate.ToString("yyyy-MM-dd"), "PurchaseDate");
            FSUtils.SetCell(lv, lvi, orderNumber, "OrderNumber");
            // Unset expiration and reseller cells are left blank.
            if (expirationDate != DateTime.MinValue)
                FSUtils.SetCell(lv, lvi, expirationDate.ToString("yyyy-MM-dd"), "Expiration");
            if (resellerId > 0)
                FSUtils.SetCell(lv, lvi, resellerId.ToString(), "ResellerID");
            FSUtils.SetCell(lv, lvi, notes, "Notes");
            customer.FillListView(lv, lvi);

            lv.Items.Add(lvi);
        }
        /// <summary>
        /// Copies one row into this purchase, matching column names without regard to case. Any
        /// column not named below is skipped.
        /// </summary>
        public void ReadFromTable(System.Data.DataTable table, int nRow)
        {
            // nCol advances with the foreach, so each value is read at the same column position.
            int nCol = 0;
            String strValue = "";
            // PurchaseDate and CustomerID are taken only when this object has none yet, so keys
            // set before the call win. Notes is copied even when it is empty.
            foreach (DataColumn col in table.Columns)
            {
                strValue = table.Rows[nRow][nCol].ToString();
                if (col.ColumnName.Equals("Quantity", StringComparison.CurrentCultureIgnoreCase))
                {
                    quantity = Convert.ToInt32(strValue, 10);
                }
                else if (col.ColumnName.Equals("Cost", StringComparison.CurrentCultureIgnoreCase) && (strValue.Length > 0))
                {
                    // DBNull reads as an empty string and is skipped, so a null cost in the table
                    // keeps the negative-infinity marker.
                    cost = Convert.ToDouble(strValue);
                }
                else if (col.ColumnName.Equals("Tax", StringComparison.CurrentCultureIgnoreCase) && (strValue.Length > 0))
                {
                    tax = Convert.ToDouble(strValue);
                }
                else if (col.ColumnName.Equals("Fee", StringComparison.CurrentCultureIgnoreCase) && (strValue.Length > 0))
                {
                    fee = Convert.ToDouble(strValue);
                }
                else if (col.ColumnName.Equals("Expiration", StringComparison.CurrentCultureIgnoreCase) && (strValue.Length > 0))
                expirationDate = DateTime.Parse(strValue);
                else if (col.ColumnName.Equals("PurchaseDate", StringComparison.CurrentCultureIgnoreCase) && (strValue.Length > 0) && (purchaseDate == DateTime.MinValue))
                    purchaseDate = DateTime.Parse(strValue);
                else if (col.ColumnName.Equals("ResellerID", StringComparison.CurrentCultureIgnoreCase) && (strValue.Length > 0))
                    resellerId = Convert.ToInt32(strValue, 10);
                else if (col.ColumnName.Equals("Notes", StringComparison.CurrentCultureIgnoreCase))
                    notes = strValue;
                else if (col.ColumnName.Equals("ProductID", StringComparison.CurrentCultureIgnoreCase) && (strValue.Length > 0))
                    product = strValue;
                else if (col.ColumnName.Equals("OrderNumber", StringComparison.CurrentCultureIgnoreCase) && (strValue.Length > 0))
                    orderNumber = strValue;
                else if (col.ColumnName.Equals("CustomerID", StringComparison.CurrentCultureIgnoreCase) && (strValue.Length > 0) && (customer.id <= 0))
                    customer.id = Convert.ToInt32(strValue, 10);
                ++nCol;
            }
        }
        #endregion
        #region DB CRUD Operations
        public bool LoadFromDatabase(SQLiteConnection sqlconn)
        {
            if (sqlconn != null)
            {
                // Finds the row by customer id, product and purchase date in yyyy-MM-dd text. The
                // product is passed as a parameter, while the id and date are formatted into the
                // SQL.
                String strQuery =
                    String.Format("SELECT * FROM Purchases WHERE CustomerID={0} AND ProductID=@ProductID AND PurchaseDate=\"{1}\";",
                    customer.id, purchaseDate.ToString("yyyy-MM-dd"));
                SQLiteCommand cmd = new SQLiteCommand(strQuery, sqlconn);
                cmd.Parameters.AddWithValue("@ProductID", product);
                SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
                DataSet ds = new DataSet();
                // Only a single match is loaded; none or several return false and leave the fields
                // unchanged. ReadFromTable keeps an already set date and customer id, so the keys
                // used here stay the same.
                if (da.Fill(ds) == 1)
                {
                    ReadFromTable(ds.Tables[0], 0);
                    return true;
                }
            }
            return false;
        }
        /// <param name="customerId"></param>
        /// <param name="purchaseDate"></param>
        /// <param name="strOrderNum"></param>
        /// <param name="strCustPo"> empty if there's no PO </param>
        /// <param name="strTitle"> Invoice or Receipt</param>
        public static System.Data.DataTable LoadOrderInfo(SQLiteConnection sqlconn, int customerId, DateTime purchaseDate, ref String strOrderNum, ref String strCustPo, ref String strTitle, ref int nResellerId)
        {
            // The customer PO is reset here, but strOrderNum and nResellerId are not. They also
            // act as inputs, and rows fill them only while they are still empty or not positive.
            strCustPo = "";
            // Starts as an invoice and is switched to a receipt at the end unless any cost was
            // negative.
            strTitle = Messages.PDF_Sales_Invoice;
            if (sqlconn != null)
            {
                // Every purchase this customer made on that day becomes one line of the order.
                String strQuery =
                    String.Format("SELECT * FROM Purchases WHERE CustomerID={0} AND PurchaseDate=\"{1}\";",
                    customerId, purchaseDate.ToString("yyyy-MM-dd"));
                SQLiteDataAdapter da = new SQLiteDataAdapter(strQuery, sqlconn);
                DataSet ds = new DataSet();
                int nRows = da.Fill(ds);

                if (nRows > 0)
                {
                    // Five display columns named from resources. Only the copies column is typed
                    // as int; the others hold preformatted text.
                    DataTable dataTable = new DataTable();
                    dataTable.Columns.Add(Messages.PDF_Item_ID);
                    dataTable.Columns.Add(Messages.PDF_Description);
                    dataTable.Columns.Add(Messages.PDF_Item_Price);
                    dataTable.Columns.Add(Messages.PDF_Num_Copies, typeof(int));
                    dataTable.Columns.Add(Messages.PDF_Price);

                    // One product object is reused and reloaded from the database for each row.
                    FSProduct productInfo = new FSProduct();
                    DataRow row;
                    Double dblTotal = 0;
                    Double dblShipping = 0;

                    Boolean bPaperPrice = false;
                    String strPrevOrderNum = "";
                    for (int nRow = 0; nRow < nRows; nRow++)
                    {
                        // Each row is read into a fresh FSPurchase, so an empty cost, fee or
                        // reseller cell is not taken over from the previous row.
                        FSPurchase purchaseInfo = new FSPurchase();
                        purchaseInfo.ReadFromTable(ds.Tables[0], nRow);

                        // The first row with a positive reseller id supplies it, unless the caller
                        // passed one in.
                        if (nResellerId <= 0 && purchaseInfo.resellerId > 0)
                            nResellerId = purchaseInfo.resellerId;
                        productInfo.LoadFromDatabase(purchaseInfo.product, sqlconn);

                        // NK#: OO519462 2315
                        Match regexMatch = System.Text.RegularExpressions.Regex.Match(purchaseInfo.notes, @"OO(\d*) (\d*)");
                        // Group 1, the digits after OO, becomes the order number if none is set
                        // yet. Group 2, after the space, is kept masked for the paid line.
                        // Example: notes containing OO123 98765432 give order 123 and xxxx5432.
                        if (regexMatch != null && (regexMatch.Groups.Count > 1))
                        {
                            if (strOrderNum.Length == 0)
                                strOrderNum = regexMatch.Groups[1].Value;
                            if (strPrevOrderNum.Length == 0 && regexMatch.Groups.Count > 2)
                            {
                                strPrevOrderNum = regexMatch.Groups[2].Value;
                                // protect the last 4 digits of the credit card number
                                if (strPrevOrderNum.Length > 4)
                                    strPrevOrderNum = new String('x', strPrevOrderNum.Length - 4) +
                                        strPrevOrderNum.Substring(strPrevOrderNum.Length - 4);
                            }
                        }
                        else
                        {
                            // Matches PO: word followed later by Cust PO: word. Group 1 fills the
                            // order number and group 2 the customer PO, each only while still
                            // empty.
                            regexMatch = System.Text.RegularExpressions.Regex.Match(purchaseInfo.notes, @"PO:\s(\w+).+Cust PO:\s(\w+)");
                            if (regexMatch != null && (regexMatch.Groups.Count > 1))
                            {
                                if (strOrderNum.Length == 0)
                                    strOrderNum = regexMatch.Groups[1].Value;
                                if ((strCustPo.Length == 0) && (regexMatch.Groups.Count > 2))
                                    strCustPo = regexMatch.Groups[2].Value;
                            }
                        }
                        row = dataTable.NewRow();
                        row[Messages.PDF_Item_ID] = productInfo.productCode;
                        row[Messages.PDF_Description] = productInfo.productName;
                        Double dblCost = purchaseInfo.cost;
                        // A cost still at the marker prints as 25.0. A negative cost is printed as
                        // positive and makes the order an invoice with the total due.
                        if (Double.IsNegativeInfinity(purchaseInfo.cost))
                            dblCost = 25.0;
                        else if (dblCost < 0)
                        {
                            bPaperPrice = true;
                            dblCost = -dblCost;
                        }
                        // Example: a cost of 50 for quantity 2 prints an item price of 25.00 and a
                        // price of 50.00 in the current culture's currency format.
                        row[Messages.PDF_Item_Price] = (dblCost / purchaseInfo.quantity).ToString("C");
                        row[Messages.PDF_Num_Copies] = purchaseInfo.quantity;
                        row[Messages.PDF_Price] = dblCost.ToString("C");
                        dblTotal = dblTotal + dblCost;
                        // Fees from all rows are summed into one shipping line; marker fees add
                        // nothing.
                        if (!Double.IsNegativeInfinity(purchaseInfo.fee))
                        {
                            dblShipping = dblShipping + purchaseInfo.fee;
                        }
                        dataTable.Rows.Add(row);
                    }
                    // A subtotal row appears only for orders with two or more lines.
                    if (nRows > 1)
                    {
                        // subtotal
                        row = dataTable.NewRow();
                        row[Messages.PDF_Item_ID] = Messages.PDF_Subtotal;
                        row[Messages.PDF_Price] = dblTotal.ToString("C");
                        dataTable.Rows.Add(row);
                    }

                    // Shipping is shown and added to the total only when the summed fees are above
                    // zero.
                    if (dblShipping > 0)
                    {
                        row = dataTable.NewRow();
                        row[Messages.PDF_Item_ID] = Messages.PDF_Shipping;
                        row[Messages.PDF_Price] = dblShipping.ToString("C");
                        dataTable.Rows.Add(row);
                        dblTotal += dblShipping;
                    }
                    row = dataTable.NewRow();
                    row[Messages.PDF_Item_ID] = Messages.PDF_Total;
                    row[Messages.PDF_Price] = dblTotal.ToString("C");
                    dataTable.Rows.Add(row);

                    if (!bPaperPrice)
                    {
                        // if we negated the DB field, we don't pay (add line to knock down the balance)

                        // paid
                        if (strPrevOrderNum.Length > 0)
                        {
                            // Added only when no cost was negative and a masked number was found
                            // in the notes. It shows the full total as paid.
                            row = dataTable.NewRow();
                            row[Messages.PDF_Item_ID] = Messages.PDF_Paid_CC + " (" + strPrevOrderNum + ")";
                            row[Messages.PDF_Price] = dblTotal.ToString("C");
                            dataTable.Rows.Add(row);
                        }
                    }

                    // compile total
                    row = dataTable.NewRow();
                    // due
                    row[Messages.PDF_Item_ID] = Messages.PDF_Amount_Due;
                    // The amount due is the full total for an order with a negative cost.
                    // Otherwise it is the text 0, whether or not a paid line was added.
                    row[Messages.PDF_Price] = bPaperPrice ? dblTotal.ToString("C") : "0";
                    dataTable.Rows.Add(row);

                    if (!bPaperPrice)
                        strTitle = Messages.PDF_Sales_Receipt;

                    return dataTable;
                }
            }
            // Null when there is no connection or no purchase for that customer and day.
            return null;
        }
        public bool Insert(SQLiteConnection sqlconn)
        {
            // Needs a positive customer id and a product id of at least two characters; otherwise
            // nothing is written and false is returned.
            if (customer.id <= 0 || product.Length < 2)
                return false;
            // An unset date becomes today and stays on this object.
            if (purchaseDate == DateTime.MinValue)
                purchaseDate = DateTime.Today;
            // table name: Purchases
            // columns:     ProductID, PurchaseDate,CustomerID, Quantity,Cost,Tax, Fee, Expiration, Notes, CreationDate, ResellerID
            String strQuery = "INSERT INTO Purchases (\"CustomerID\"";
            // The column list and the values list grow in step and are joined at the end. A
            // purchase with only cost and notes set gives columns CustomerID, ProductID,
            // PurchaseDate, Quantity, Cost, Notes and values 7, @ProductID, the quoted date, 1,
            // @Cost, @Notes.
            String strValues = ") VALUES(" + customer.id.ToString();
            SQLiteCommand cmd = new SQLiteCommand(sqlconn);

            strQuery += ", \"ProductID\"";
            strValues = strValues + ", @ProductID";
            cmd.Parameters.AddWithValue("@ProductID", product);

            strQuery += ", \"PurchaseDate\"";
            // Dates are written as yyyy-MM-dd text in double quotes, the same form that
            // LoadFromDatabase and Update compare against.
            strValues = strValues + ", \"" + purchaseDate.ToString("yyyy-MM-dd") + "\"";

            strQuery += ", \"Quantity\"";
            strValues = strValues + ", " + quantity;

            // Fields still at their negative-infinity or MinValue marker are left out of the
            // insert, as are empty notes and order number and a reseller id that is not positive,
            // so the database default applies.
            if (!Double.IsNegativeInfinity(cost))
            {
                strQuery += ", \"Cost\"";
                strValues = strValues + ", @Cost";
                cmd.Parameters.AddWithValue("@Cost", cost);
            }
            if (!Double.IsNegativeInfinity(tax))
            {
                strQuery += ", \"Tax\"";
                strValues = strValues + ", @Tax";
                cmd.Parameters.AddWithValue("@Tax", tax);
            }
            if (!Double.IsNegativeInfinity(fee))
            {
                strQuery += ", \"Fee\"";
                strValues = strValues + ", @Fee";
                cmd.Parameters.AddWithValue("@Fee", fee);
            }
            if (expirationDate > DateTime.MinValue)
            {
                strQuery += ", \"Expiration\"";
                strValues = strValues + ", \"" + expirationDate.ToString("yyyy-MM-dd") + "\"";
            }
            if (notes.Length > 0)
            {
                strQuery += ", \"Notes\"";
                strValues = strValues + ", @Notes";
                cmd.Parameters.AddWithValue("@Notes", notes);
            }
            if (orderNumber.Length > 0)
            {
                strQuery += ", \"OrderNumber\"";
                strValues = strValues + ", @OrderNumber";
                cmd.Parameters.AddWithValue("@OrderNumber", orderNumber);
            }
            if (resellerId > 0)
            {
                strQuery += ", \"ResellerID\"";
                strValues = strValues + ", @ResellerID";
                cmd.Parameters.AddWithValue("@ResellerID", resellerId);
            }
            strQuery = strQuery + strValues + ");";
            cmd.CommandText = strQuery;
            // True only when exactly one row was inserted. Database errors surface as exceptions
            // from ExecuteNonQuery.
            int nRows = cmd.ExecuteNonQuery();
            return nRows == 1;
        }

        /// <summary>
        /// Writes only the columns that differ from oldRec. oldRec must hold the record as it was
        /// loaded, because its product and purchase date locate the row.
        /// </summary>
        public bool Update(FSPurchase oldRec, SQLiteConnection sqlconn)
        {
            // Needs a customer, a product id of two or more characters and a set date; otherwise
            // false is returned and nothing is written.
            if (customer.id <= 0 || product.Length < 2 || purchaseDate == DateTime.MinValue)
                return false;

            SQLiteCommand cmd = new SQLiteCommand(sqlconn);
            // we need to update only modified fields
            String strChanges = "";
            // Each changed field adds name=value, with a comma before every entry except the
            // first. Marker values become SQL null: cost, tax or fee at negative infinity,
            // expiration at MinValue, a reseller id that is not positive, and empty notes.
            if (quantity != oldRec.quantity)
                strChanges = "\"Quantity\"=" + quantity;
            // Doubles are compared exactly. Negative infinity equals itself, so two unset values
            // count as unchanged.
            if (cost != oldRec.cost)
            {
                if (strChanges.Length > 0)
                    strChanges += ", ";
                if (Double.IsNegativeInfinity(cost))
                    strChanges += "\"Cost\"=null";
                else
                {
                    strChanges = strChanges + "\"Cost\"=@Cost";
                    cmd.Parameters.AddWithValue("@Cost", cost);
                }
            }
            if (tax != oldRec.tax)
            {
                if (strChanges.Length > 0)
                    strChanges += ", ";
                if (Double.IsNegativeInfinity(tax))
                    strChanges += "\"Tax\"=null";
                else
                {
                    strChanges = strChanges + "\"Tax\"=@Tax";
                    cmd.Parameters.AddWithValue("@Tax", tax);
                }
            }
            if (fee != oldRec.fee)
            {
                if (strChanges.Length > 0)
                    strChanges += ", ";
                if (Double.IsNegativeInfinity(fee))
                    strChanges += "\"Fee\"=null";
                else
                {
                    strChanges = strChanges + "\"Fee\"=@Fee";
                    cmd.Parameters.AddWithValue("@Fee", fee);
                }
            }
            if (expirationDate != oldRec.expirationDate)
            {
                if (strChanges.Length > 0)
                    strChanges += ", ";
                if (expirationDate > DateTime.MinValue)
                    strChanges = strChanges + "\"Expiration\"=\"" + expirationDate.ToString("yyyy-MM-dd") + "\"";
                else
                    strChanges += "\"Expiration\"=null";
            }
            if (resellerId != oldRec.resellerId)
            {
                if (strChanges.Length > 0)
                    strChanges += ", ";
                if (resellerId > 0)
                    strChanges = strChanges + "\"ResellerID\"=" + resellerId.ToString();
                else
                    strChanges += "\"ResellerID\"=null";
            }
            if (notes != oldRec.notes)
            {
                if (strChanges.Length > 0)
                    strChanges += ", ";
                if (notes.Length == 0)
                    strChanges += "\"Notes\"=null";
                else
                {
                    strChanges = strChanges + "\"Notes\"=@Notes";
                    cmd.Parameters.AddWithValue("@Notes", notes);
                }
            }
            // Product and purchase date can be changed because the WHERE clause below uses the old
            // values.
            if (purchaseDate != oldRec.purchaseDate)
            {
                if (strChanges.Length > 0)
                    strChanges += ", ";
                strChanges = strChanges + "\"PurchaseDate\"=\"" + purchaseDate.ToString("yyyy-MM-dd") + "\"";
            }
            if (product != oldRec.product)
            {
                if (strChanges.Length > 0)
                    strChanges += ", ";
                strChanges = strChanges + "\"ProductID\"=@ProductID";
                cmd.Parameters.AddWithValue("@ProductID", product);
            }
            if (orderNumber != oldRec.orderNumber)
            {
                if (strChanges.Length > 0)
                    strChanges += ", ";
                strChanges = strChanges + "\"OrderNumber\"=@OrderNumber";
                cmd.Parameters.AddWithValue("@OrderNumber", orderNumber);
            }

            // If nothing differs, this counts as success and the database is not touched.
            if (strChanges.Length == 0)
                return true; // no save necessary
            // Example: changing quantity from 1 to 3 and the notes gives UPDATE Purchases SET
            // "Quantity"=3, "Notes"=@Notes, followed by a WHERE on CustomerID, @OldProductID and
            // the old date. The customer id is never part of the SET list.
            strChanges = strChanges + " WHERE CustomerID=" + customer.id.ToString() +
                " AND \"ProductID\"=@OldProductID" +
                " AND \"PurchaseDate\"=\"" + oldRec.purchaseDate.ToString("yyyy-MM-dd") + "\";";
            // The old product is a separate parameter, so it can differ from @ProductID in the SET
            // list.
            cmd.Parameters.AddWithValue("@OldProductID", oldRec.product);
            cmd.CommandText = "UPDATE Purchases SET " + strChanges;
            int nRows = cmd.ExecuteNonQuery();
            // False when no row, or more than one row, matched the old keys.
            return nRows == 1;

        }
        #endregion
    }
}

/*
 * Holds one customer record from the SQLite Customers table and moves it between the database, a
 * ListView row, an edit dialog and text templates. The usual path is that new data from somewhere
 * is held in an FSCustomer, and IsRecordTheSame decides whether it matches a stored record.
 * CreateDiffRecord then merges the stored values into the new ones, and Update writes only the
 * columns that differ from the old copy. SetDbField and ReadFromTable map column names to fields,
 * and they are shared by LoadFromDatabase and by ResellerInfo.AddToCombo. ResellerInfo wraps each
 * reseller customer as a combo box entry that shows a name and carries the CustomerID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace QUATELIX
{
    /// <summary>
    /// Every field is public and starts as an empty string, so the Length checks and comparisons
    /// below can run without null tests unless a caller stores null in a field.
    /// </summary>
    public class FSCustomer
    {
        /// <summary>
        /// Stored in the Reseller column as "Y" when true and as null when false (see Update and
        /// Insert).
        /// </summary>
        public bool reseller;
        /// <summary>
        /// Marker placed between a new value and the value it replaced, so a merged field keeps
        /// both, for example "Smith OldRec&gt;&gt; Smyth".
        /// </summary>
        private static String OldValue = " OldRec>> ";
        /// <summary>
        /// Puts the object back into the state of a freshly built one, including id -1, so Insert
        /// will allocate a new CustomerID for it.
        /// </summary>
        public void SetDefault()
        {
            company = "";
            firstName = "";
            lastName = "";
            address = "";
            address2 = "";
            city = "";
            stateProvince = "";
            postalCode = "";
            country = "";
            email = "";
            altEmail = "";
            homePhone = "";
            fax = "";
            workPhone = "";
            mobile = "";
            custNote = "";
            reseller = false;
            id = -1;
        }

        public String company = "";
        public String firstName = "";
        public String lastName = "";
        public String address = "";
        public String address2 = "";
        public String city = "";
        public String stateProvince = "";
        public String postalCode = "";
        public String country = "";
        public String email = "";
        public String altEmail = "";
        public String homePhone = "";
        public String fax = "";
        public String workPhone = "";
        public String mobile = "";
        public String custNote = "";
        /// <summary>
        /// Any value of 0 or less means the record is not yet in the database; Insert then takes
        /// MAX(CustomerID)+1 instead of this value.
        /// </summary>
        public int id = -1;

        public FSCustomer()
        {
        }

        /// <summary>
        /// Copies every field of refCust one by one. Strings are immutable, so later changes to
        /// either object do not affect the other; a caller can keep this copy as the oldData that
        /// Update compares against.
        /// </summary>
        public FSCustomer(FSCustomer refCust)
        {
            this.company = refCust.company;
            this.firstName = refCust.firstName;
            this.lastName = refCust.lastName;
            this.address = refCust.address;
            this.address2 = refCust.address2;
            this.city = refCust.city;
            this.stateProvince = refCust.stateProvince;
            this.postalCode = refCust.postalCode;
            this.country = refCust.country;
            this.email = refCust.email;
            this.altEmail = refCust.altEmail;
            this.homePhone = refCust.homePhone;
            this.fax = refCust.fax;
            this.workPhone = refCust.workPhone;
            this.mobile = refCust.mobile;
            this.custNote = refCust.custNote;
            this.reseller = refCust.reseller;
            this.id = refCust.id;
        }

        /// <summary>
        /// Writes each field into the cell whose column is named by the database column name. When
        /// lvi is null a new item is built, and only that new item gets this object as its Tag and
        /// is added to lv; an existing item keeps its Tag and place.
        /// </summary>
        public void FillListView(System.Windows.Forms.ListView lv, System.Windows.Forms.ListViewItem lvi)
        {
            Boolean bNewEntry = false;
            if (lvi == null)
            {
                lvi = new System.Windows.Forms.ListViewItem("");
                bNewEntry = true;
            }

            FSUtils.SetCell(lv, lvi, this.firstName, "FirstName");
            FSUtils.SetCell(lv, lvi, this.lastName, "LastName");
            FSUtils.SetCell(lv, lvi, this.email, "Email");
            FSUtils.SetCell(lv, lvi, this.altEmail, "AltEmail");
            FSUtils.SetCell(lv, lvi, this.company, "Company");
            FSUtils.SetCell(lv, lvi, this.address, "StreetAddress");
            FSUtils.SetCell(lv, lvi, this.address2, "StreetAddress2");
            FSUtils.SetCell(lv, lvi, this.city, "City");
            FSUtils.SetCell(lv, lvi, this.stateProvince, "Province_State");
            FSUtils.SetCell(lv, lvi, this.postalCode, "PostalCode");
            FSUtils.SetCell(lv, lvi, this.country, "CountryID");
            FSUtils.SetCell(lv, lvi, this.homePhone, "HomePhone");
            FSUtils.SetCell(lv, lvi, this.fax, "Fax");
            FSUtils.SetCell(lv, lvi, this.workPhone, "WorkPhone");
            FSUtils.SetCell(lv, lvi, this.mobile, "Mobile");
            FSUtils.SetCell(lv, lvi, this.custNote, "Comments");

            if (bNewEntry)
            {
                lvi.Tag = this;
                lv.Items.Add(lvi);
            }
        }

        /// <summary>
        /// Merges one field. An empty newVal takes the old value and counts as no change. A
        /// different newVal counts as a change and has the old value appended after OldValue when
        /// the old value is not empty. Equal values count as no change. For example, a new value of
        /// "Smith" against an old "Smyth" becomes "Smith OldRec&gt;&gt; Smyth" and returns true. A
        /// new value of "Bob" against an old "" stays "Bob" and returns true.
        /// </summary>
        private Boolean ProcessField(ref String newVal, String oldVal)
        {
            if (newVal.Length == 0)
                newVal = oldVal;
            else if (newVal != oldVal)
            {
                if (oldVal.Length > 0)
                    newVal = newVal + OldValue + oldVal;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Removes blank space, minus signs, plus signs, parenthesis, periods, forward slashes, pound signs and commas
        /// from the input string.
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private String StripPunctuation(String input)
        {
            String strOut = input.Replace(" ", "");
            strOut = strOut.Replace("-", "");
            strOut = strOut.Replace("+", "");
            strOut = strOut.Replace("(", "");
            strOut = strOut.Replace(")", "");
            strOut = strOut.Replace(",", "");
            strOut = strOut.Replace(".", "");
            strOut = strOut.Replace("/", "");
            strOut = strOut.Replace("#", "");
            return strOut;
        }

        /// <summary>
        /// When both values are the same once punctuation is removed, the old spelling is kept and
        /// ProcessField then sees equal strings and returns false. For example, "(555) 123-4567"
        /// against "555.123.4567" both strip to "5551234567", so the stored formatting wins and no
        /// change is reported.
        /// </summary>
        private Boolean ProcessFieldIgnorePunct(ref String newVal, String oldVal)
        {
            if (StripPunctuation(newVal) == StripPunctuation(oldVal))
                newVal = oldVal;
            return ProcessField(ref newVal, oldVal);
        }

        /// <summary>
        /// Builds a template in which each output line is a bracketed group around one of the
        /// configured field tokens, then has ProcessVariables substitute this customer's values. In
        /// C# source, "\\r\\n" is the four characters backslash, r, backslash, n rather than an
        /// actual line break.
        /// </summary>
        public String GetAddressBlock(SQLiteConnection sqlconn)
        {
            QUATELIX.Properties.Settings set = QUATELIX.Properties.Settings.Default;
            String strOut = "[" + set.Exp_Company + "\\r\\n]" +
                "[[" + set.Exp_FirstName + " ]" + set.Exp_LastName + "\\r\\n]" +
                "[" + set.Exp_Address + "\\r\\n]" +
                "[" + set.Exp_Address2 + "\\r\\n]" +
                "[" + set.Exp_City + "[, " + set.Exp_State_Province + "][ " + set.Exp_Zip + "]\\r\\n]" +
                "[" + set.Exp_Country + "\\r\\n]" +
                "[V: " + set.Exp_Work_Phone + "\\r\\n]" +
                "[A: " + set.Exp_Home_Phone + "\\r\\n]" +
                "[F: " + set.Exp_Fax + "\\r\\n]" +
                "[M: " + set.Exp_Mobile_Phone + "\\r\\n]" +
                "[" + set.Exp_Email + "\\r\\n]";

            return ProcessVariables(strOut, sqlconn);
        }

        /// <summary>
        /// Judges whether this new data describes the same customer as oldData. Last name, street
        /// address and city must match once punctuation is removed; this comparison is still
        /// case-sensitive. The email rules then mirror the branches in CreateDiffRecord.
        /// </summary>
        public Boolean IsRecordTheSame(FSCustomer oldData)
        {
            if (StripPunctuation(this.lastName) != StripPunctuation(oldData.lastName))
                return false;
            if (StripPunctuation(this.address) != StripPunctuation(oldData.address))
                return false;
            if (StripPunctuation(this.city) != StripPunctuation(oldData.city))
                return false;

            String emLoc1 = this.email.Trim();
            String emLoc2 = this.altEmail.Trim();

            // Accepted when the new primary email is empty or equals either stored address, and no
            // alternate email was given. For example, a new email equal to the stored altEmail
            // passes here.
            if ((emLoc1.Length == 0 || emLoc1 == oldData.email || emLoc1 == oldData.altEmail) && emLoc2.Length == 0)
            {
                emLoc1 = oldData.email;
                emLoc2 = oldData.altEmail;
            }
            else if (emLoc1 != oldData.email && oldData.altEmail.Length == 0)
            {
                return false;
            }
            else if (this.email != oldData.email)
            {
                return false;
            }
            else if (this.altEmail != oldData.altEmail)
            {
                return false;
            }
        
            // Now make sure it's not a 'pass-through' Email.
            if (this.lastName.Length == 0)
                return false;

            // With no street address and no email, the record has nothing but a name and city to
            // tie it to the stored one, so it is not treated as a match.
            if (this.address.Length == 0 && this.email.Length == 0)
                return false;

            // Probably the same.
            return true;
        }

        /// <summary>
        /// Turns this object into the merged record to write over oldData and reports whether any
        /// field changed. It takes the stored id so that Update targets the stored row. The |=
        /// operator on bool does not short-circuit, so every ProcessField call runs and every field
        /// gets merged, even after a difference has already been found. Last name, address2 and the
        /// note are compared exactly; the other text fields ignore punctuation.
        /// </summary>
        public Boolean CreateDiffRecord(FSCustomer oldData)
        {
            this.id = oldData.id;
            Boolean bDifferent = false;

            bDifferent |= ProcessFieldIgnorePunct(ref this.firstName, oldData.firstName);
            bDifferent |= ProcessField(ref this.lastName, oldData.lastName);
            bDifferent |= ProcessFieldIgnorePunct(ref this.company, oldData.company);
            bDifferent |= ProcessFieldIgnorePunct(ref this.address, oldData.address);
            bDifferent |= ProcessField(ref this.address2, oldData.address2);
            bDifferent |= ProcessFieldIgnorePunct(ref this.city, oldData.city);
            bDifferent |= ProcessFieldIgnorePunct(ref this.stateProvince, oldData.stateProvince);
            bDifferent |= ProcessFieldIgnorePunct(ref this.postalCode, oldData.postalCode);

            // Trimmed so that stray whitespace around an address does not count as a new email in
            // the tests that follow.
            this.email = this.email.Trim();
            this.altEmail = this.altEmail.Trim();

            // No new email information is present, so both stored addresses are kept as they are.
            if ((this.email.Length == 0 || this.email == oldData.email || this.email == oldData.altEmail) && this.altEmail.Length == 0)
            {
                this.email = oldData.email;
                this.altEmail = oldData.altEmail;
            }
            else if (this.email != oldData.email && oldData.altEmail.Length == 0)
            {
                this.altEmail = oldData.email;
                bDifferent = true;
            }
            else
            {
                bDifferent |= ProcessField(ref this.email, oldData.email);
                bDifferent |= ProcessField(ref this.altEmail, oldData.altEmail);
            }

            bDifferent |= ProcessFieldIgnorePunct(ref this.homePhone, oldData.homePhone);
            bDifferent |= ProcessFieldIgnorePunct(ref this.fax, oldData.fax);
            bDifferent |= ProcessFieldIgnorePunct(ref this.workPhone, oldData.workPhone);
            bDifferent |= ProcessFieldIgnorePunct(ref this.mobile, oldData.mobile);
            bDifferent |= ProcessField(ref this.custNote, oldData.custNote);
            return bDifferent;
        }

        /// <summary>
        /// Opens the purchase edit dialog on a new FSPurchase whose customer is this object, so the
        /// user edits these fields in place. Products, countries and the reseller list are loaded
        /// from sqlconn first. OK writes the changes against oldData through Update. Any other
        /// dialog result throws, so callers must catch the exception to handle a cancelled edit.
        /// </summary>
        public bool ShowDiff(FSCustomer oldData, SQLiteConnection sqlconn)
        {
            QUATELIX.FormEditPurchase dlg = new QUATELIX.FormEditPurchase();
            dlg.products = FSProduct.GetProducts(sqlconn);
            dlg.Countries = FSUtils.GetCountries(sqlconn);

            dlg.Text = String.Format(Messages.Editing_Customer, this.id);
            FSPurchase purch = new FSPurchase();
            purch.customer = this;

            ResellerInfo.AddToCombo(dlg.ResellerCombo, purch.resellerId, sqlconn);

            dlg.m_purchase = purch;
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                return this.Update(oldData, sqlconn);

            throw new Exception(Messages.User_Cancelled_Edit);
        }

        public String FormatEmail(Boolean bAltEmail)
        {
            String theEmail = this.email;
            if (bAltEmail)
                theEmail = this.altEmail;

            if (theEmail.Length > 0 && this.firstName.Length > 0)
            {
                if (this.lastName.Length > 0)
                    return "\"" + this.firstName + " " + this.lastName + "\" <" + theEmail + ">";
                return "\"" + this.firstName + "\" <" + theEmail + ">";
            }
            else if (theEmail.Length > 0 && this.lastName.Length > 0)
                return "\"" + this.lastName + "\" <" + theEmail + ">";
            
            return theEmail;
        }

        /// <summary>
        /// Quotes whichever name parts exist. For example, firstName "Ann" and an empty lastName
        /// give "\"Ann\"", and an empty result means both parts are empty.
        /// </summary>
        public String FormatName()
        {
            if (firstName.Length > 0)
            {
                if (lastName.Length > 0)
                    return "\"" + firstName + " " + lastName + "\"";
                return "\"" + firstName + "\"";
            }
            else if (lastName.Length > 0)
            {
                return "\"" + lastName + "\"";
            }
            return "";
        }

        /// <summary>
        /// Replaces each configured token in strInput with the matching field. Exp_Address2 is
        /// replaced before Exp_Address and Exp_AltEmail before Exp_Email; if one token's text is
        /// contained in the other's, this order lets the longer token match first.
        /// </summary>
        public String ProcessVariables(string strInput, SQLiteConnection sqlconn)
        {
            QUATELIX.Properties.Settings set = QUATELIX.Properties.Settings.Default;
            String strOut = FSUtils.ReplaceVariable(strInput, set.Exp_Address2, this.address2);
            strOut = FSUtils.ReplaceVariable(strOut, set.Exp_Zip, this.postalCode);
            strOut = FSUtils.ReplaceVariable(strOut, set.Exp_State_Province, this.stateProvince);
            strOut = FSUtils.ReplaceVariable(strOut, set.Exp_City, this.city);
            strOut = FSUtils.ReplaceVariable(strOut, set.Exp_Company, this.company);
            strOut = FSUtils.ReplaceVariable(strOut, set.Exp_Address, this.address);
            // The country field holds an ID. The country name needs a database lookup, so the
            // lookup runs only when the template actually contains the country token.
            if (strOut.IndexOf(set.Exp_Country) > -1)
                strOut = FSUtils.ReplaceVariable(strOut, set.Exp_Country, FSUtils.GetCountryName(this.country, sqlconn));
            strOut = FSUtils.ReplaceVariable(strOut, set.Exp_AltEmail, this.altEmail);
            strOut = FSUtils.ReplaceVariable(strOut, set.Exp_Email, this.email);
            strOut = FSUtils.ReplaceVariable(strOut, set.Exp_FirstName, this.firstName);
            strOut = FSUtils.ReplaceVariable(strOut, set.Exp_LastName, this.lastName);
            strOut = FSUtils.ReplaceVariable(strOut, set.Exp_Home_Phone, this.homePhone);
            strOut = FSUtils.ReplaceVariable(strOut, set.Exp_Work_Phone, this.workPhone);
            strOut = FSUtils.ReplaceVariable(strOut, set.Exp_Mobile_Phone, this.mobile);
            strOut = FSUtils.ReplaceVariable(strOut, set.Exp_Fax, this.fax);

            return strOut;
        }

        /// <summary>
        /// Maps a column name to a field, ignoring case. Unknown columns are ignored, which lets
        /// ReadFromTable accept any SELECT result.
        /// </summary>
        public void SetDbField(String colName, String strValue)
        {
            if (colName.Equals("FirstName", StringComparison.CurrentCultureIgnoreCase))
                this.firstName = strValue;
            else if (colName.Equals("LastName", StringComparison.CurrentCultureIgnoreCase))
                this.lastName = strValue;
            else if (colName.Equals("Company", StringComparison.CurrentCultureIgnoreCase))
                this.company = strValue;
            else if (colName.Equals("StreetAddress", StringComparison.CurrentCultureIgnoreCase))
                this.address = strValue;
            else if (colName.Equals("StreetAddress2", StringComparison.CurrentCultureIgnoreCase))
                this.address2 = strValue;
            else if (colName.Equals("PostalCode", StringComparison.CurrentCultureIgnoreCase))
                this.postalCode = strValue;
            else if (colName.Equals("City", StringComparison.CurrentCultureIgnoreCase))
                this.city = strValue;
            else if (colName.Equals("Province_State", StringComparison.CurrentCultureIgnoreCase))
                this.stateProvince = strValue;
            else if (colName.Equals("CountryID", StringComparison.CurrentCultureIgnoreCase))
                this.country = strValue;
            else if (colName.Equals("Email", StringComparison.CurrentCultureIgnoreCase))
                this.email = strValue;
            else if (colName.Equals("AltEmail", StringComparison.CurrentCultureIgnoreCase))
                this.altEmail = strValue;
            else if (colName.Equals("HomePhone", StringComparison.CurrentCultureIgnoreCase))
                this.homePhone = strValue;
            else if (colName.Equals("Fax", StringComparison.CurrentCultureIgnoreCase))
                this.fax = strValue;
            else if (colName.Equals("WorkPhone", StringComparison.CurrentCultureIgnoreCase))
                this.workPhone = strValue;
            else if (colName.Equals("Mobile", StringComparison.CurrentCultureIgnoreCase))
                this.mobile = strValue;
            else if (colName.Equals("Comments", StringComparison.CurrentCultureIgnoreCase))
                this.custNote = strValue;
            else if (colName.Equals("Reseller", StringComparison.CurrentCultureIgnoreCase))
            {
                // An empty value leaves the flag unchanged. Any other value counts as reseller
                // only when it is exactly "Y".
                if (strValue.Length > 0)
                    this.reseller = (strValue == "Y");
            }
            else if (colName.Equals("CustomerID", StringComparison.CurrentCultureIgnoreCase))
            {
                // An empty value keeps the current id. A non-numeric value makes Convert.ToInt32
                // throw a FormatException, and a number outside the int range throws an
                // OverflowException.
                if (strValue.Length > 0)
                    id = Convert.ToInt32(strValue, 10);
            }
        }

        /// <summary>
        /// Reads row nRow into this object column by column. nCol follows the enumeration order of
        /// table.Columns, so it always indexes the column being named. A database NULL arrives as
        /// DBNull, whose ToString gives an empty string, so NULL text columns become "" and NULL
        /// Reseller or CustomerID values are skipped.
        /// </summary>
        public void ReadFromTable(System.Data.DataTable table, int nRow)
        {
            int nCol = 0;
            String strValue;

            foreach (System.Data.DataColumn col in table.Columns)
            {
                strValue = table.Rows[nRow][nCol].ToString();
                SetDbField(col.ColumnName, strValue);
                nCol++;
            }
        }

        /// <summary>
        /// Succeeds only when the query returns exactly one row; no connection or any other row
        /// count returns false and leaves the fields as they were.
        /// </summary>
        public bool LoadFromDatabase(int nId, SQLiteConnection sqlconn)
        {
            if (sqlconn != null)
            {
                String strCmd = String.Format("SELECT * FROM Customers WHERE CustomerID=\"{0}\";", nId);

                SQLiteDataAdapter sql = new SQLiteDataAdapter(strCmd, sqlconn);
                System.Data.DataSet table = new System.Data.DataSet();
                if (sql.Fill(table) == 1)
                {
                    this.ReadFromTable(table.Tables[0], 0);
                    return true;
                }
            }
            return false;
        }

        public bool Update(FSCustomer oldData, SQLiteConnection sqlconn)
        {
            String strCmd = "";
            List<SQLiteParameter> parms = new List<SQLiteParameter>();

            if (oldData == null)
                return false; // We should never allow updates without old data.

            if (this.firstName != oldData.firstName)
            {
                if (strCmd.Length > 0)
                    strCmd = strCmd + ", ";
                strCmd = strCmd + "\"FirstName\" = @FirstName";
                parms.Add(new SQLiteParameter("@FirstName", this.firstName));
            }
            if (this.lastName != oldData.lastName)
            {
                if (strCmd.Length > 0)
                    strCmd = strCmd + ", ";
                strCmd = strCmd + "\"LastName\" = @LastName";
                parms.Add(new SQLiteParameter("@LastName", this.lastName));
            }
            if (this.company != oldData.company)
            {
                if (strCmd.Length > 0)
                    strCmd = strCmd + ", ";
                strCmd = strCmd + "\"Company\" = @Company";
                parms.Add(new SQLiteParameter("@Company", this.company));
            }
            if (this.address != oldData.address)
            {
                if (strCmd.Length > 0)
                    strCmd = strCmd + ", ";
                strCmd = strCmd + "\"StreetAddress\" = @StreetAddress";
                parms.Add(new SQLiteParameter("@StreetAddress", this.address));
            }
            if (this.address2 != oldData.address2)
            {
                if (strCmd.Length > 0)
                    strCmd = strCmd + ", ";
                strCmd = strCmd + "\"StreetAddress2\" = @StreetAddress2";
                parms.Add(new SQLiteParameter("@StreetAddress2", this.address2));
            }
            if (this.city != oldData.city)
            {
                if (strCmd.Length > 0)
                    strCmd = strCmd + ", ";
                strCmd = strCmd + "\"City\" = @City";
                parms.Add(new SQLiteParameter("@City", this.city));
            }
            if (this.stateProvince != oldData.stateProvince)
            {
                if (strCmd.Length > 0)
                    strCmd = strCmd + ", ";
                strCmd = strCmd + "\"Province_State\" = @Province_State";
                parms.Add(new SQLiteParameter("@Province_State", this.stateProvince));
            }
            if (this.postalCode != oldData.postalCode)
            {
                if (strCmd.Length > 0)
                    strCmd = strCmd + ", ";
                strCmd = strCmd + "\"PostalCode\" = @PostalCode";
                parms.Add(new SQLiteParameter("@PostalCode", this.postalCode));
            }
            if (this.country != oldData.country)
            {
                if (strCmd.Length > 0)
                    strCmd = strCmd + ", ";
                strCmd = strCmd + "\"CountryID\" = @CountryID";
                parms.Add(new SQLiteParameter("@CountryID", this.country));
            }
            if (this.email != oldData.email)
            {
                if (strCmd.Length > 0)
                    strCmd = strCmd + ", ";
                strCmd = strCmd + "\"Email\" = @Email";
                parms.Add(new SQLiteParameter("@Email", this.email));
            }
            if (this.altEmail != oldData.altEmail)
            {
                if (strCmd.Length > 0)
                    strCmd = strCmd + ", ";
                strCmd = strCmd + "\"AltEmail\" = @AltEmail";
                parms.Add(new SQLiteParameter("@AltEmail", this.altEmail));
            }
            if (this.homePhone != oldData.homePhone)
            {
                if (strCmd.Length > 0)
                    strCmd = strCmd + ", ";
                strCmd = strCmd + "\"HomePhone\" = @HomePhone";
                parms.Add(new SQLiteParameter("@HomePhone", this.homePhone));
            }
            if (this.fax != oldData.fax)
            {
                if (strCmd.Length > 0)
                    strCmd = strCmd + ", ";
                strCmd = strCmd + "\"Fax\" = @Fax";
                parms.Add(new SQLiteParameter("@Fax", this.fax));
            }
            if (this.workPhone != oldData.workPhone)
            {
                if (strCmd.Length > 0)
                    strCmd = strCmd + ", ";
                strCmd = strCmd + "\"WorkPhone\" = @WorkPhone";
                parms.Add(new SQLiteParameter("@WorkPhone", this.workPhone));
            }
            if (this.mobile != oldData.mobile)
            {
                if (strCmd.Length > 0)
                    strCmd = strCmd + ", ";
                strCmd = strCmd + "\"Mobile\" = @Mobile";
                parms.Add(new SQLiteParameter("@Mobile", this.mobile));
            }
            if (this.custNote != oldData.custNote)
            {
                if (strCmd.Length > 0)
                    strCmd = strCmd + ", ";
                strCmd = strCmd + "\"Comments\" = @Comments";
                parms.Add(new SQLiteParameter("@Comments", this.custNote));
            }
            // The reseller value is written as a literal "Y" or null instead of through a
            // parameter, matching how SetDbField reads it back.
            if (this.reseller != oldData.reseller)
            {
                if (strCmd.Length > 0)
                    strCmd = strCmd + ", ";
                if (this.reseller)
                    strCmd += "\"Reseller\" = \"Y\"";
                else
                    strCmd += "\"Reseller\" = null";
            }

            // With nothing changed, no statement is run and the call counts as a success.
            if (strCmd.Length == 0)
                return true; // No change
            strCmd = "UPDATE Customers SET " + strCmd + " WHERE CustomerID=" + this.id.ToString() + ";";

            using (SQLiteCommand cmd = new SQLiteCommand(strCmd, sqlconn))
            {
                cmd.Parameters.AddRange(parms.ToArray());
                int nRows = cmd.ExecuteNonQuery();
                // Success means exactly one row was updated; a missing CustomerID updates zero
                // rows and returns false.
                if (nRows == 1)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Builds an INSERT that names only the non-empty fields, so omitted columns take whatever
        /// default the table defines. CustomerID is always included, either this.id or one more
        /// than the current maximum. Returns true when one row is inserted and, for a generated ID,
        /// when that ID is also read back into id.
        /// </summary>
        public bool Insert(SQLiteConnection sqlconn)
        {
            String strKeys = "INSERT INTO Customers (\"CustomerID\"";
            String strValues = ") VALUES(";
            List<SQLiteParameter> parms = new List<SQLiteParameter>();
            // An id of 0 or less asks the database to compute the next ID inside the same
            // statement.
            if (this.id <= 0)
                strValues += "((SELECT MAX(CustomerID) from Customers) + 1)";
            else
                strValues += this.id.ToString();

            if (this.firstName.Length > 0)
            {
                strKeys += ", \"FirstName\"";
                strValues += ", @FirstName";
                parms.Add(new SQLiteParameter("@FirstName", this.firstName));
            }
            if (this.lastName.Length > 0)
            {
                strKeys += ", \"LastName\"";
                strValues += ", @LastName";
                parms.Add(new SQLiteParameter("@LastName", this.lastName));
            }
            if (this.company.Length > 0)
            {
                strKeys += ", \"Company\"";
                strValues += ", @Company";
                parms.Add(new SQLiteParameter("@Company", this.company));
            }
            if (this.address.Length > 0)
            {
                strKeys += ", \"StreetAddress\"";
                strValues += ", @StreetAddress";
                parms.Add(new SQLiteParameter("@StreetAddress", this.address));
            }
            if (this.address2.Length > 0)
            {
                strKeys += ", \"StreetAddress2\"";
                strValues += ", @StreetAddress2";
                parms.Add(new SQLiteParameter("@StreetAddress2", this.address2));
            }
            if (this.city.Length > 0)
            {
                strKeys += ", \"City\"";
                strValues += ", @City";
                parms.Add(new SQLiteParameter("@City", this.city));
            }
            if (this.stateProvince.Length > 0)
            {
                strKeys += ", \"Province_State\"";
                strValues += ", @Province_State";
                parms.Add(new SQLiteParameter("@Province_State", this.stateProvince));
            }
            if (this.postalCode.Length > 0)
            {
                strKeys += ", \"PostalCode\"";
                strValues += ", @PostalCode";
                parms.Add(new SQLiteParameter("@PostalCode", this.postalCode));
            }
            if (this.country.Length > 0)
            {
                strKeys += ", \"CountryID\"";
                strValues += ", @CountryID";
                parms.Add(new SQLiteParameter("@CountryID", this.country));
            }
            if (this.email.Length > 0)
            {
                strKeys += ", \"Email\"";
                strValues += ", @Email";
                parms.Add(new SQLiteParameter("@Email", this.email));
            }
            if (this.altEmail.Length > 0)
            {
                strKeys += ", \"AltEmail\"";
                strValues += ", @AltEmail";
                parms.Add(new SQLiteParameter("@AltEmail", this.altEmail));
            }
            if (this.homePhone.Length > 0)
            {
                strKeys += ", \"HomePhone\"";
                strValues += ", @HomePhone";
                parms.Add(new SQLiteParameter("@HomePhone", this.homePhone));
            }
            if (this.fax.Length > 0)
            {
                strKeys += ", \"Fax\"";
                strValues += ", @Fax";
                parms.Add(new SQLiteParameter("@Fax", this.fax));
            }
            if (this.workPhone.Length > 0)
            {
                strKeys += ", \"WorkPhone\"";
                strValues += ", @WorkPhone";
                parms.Add(new SQLiteParameter("@WorkPhone", this.workPhone));
            }
            if (this.mobile.Length > 0)
            {
                strKeys += ", \"Mobile\"";
                strValues += ", @Mobile";
                parms.Add(new SQLiteParameter("@Mobile", this.mobile));
            }
            if (this.custNote.Length > 0)
            {
                strKeys += ", \"Comments\"";
                strValues += ", @Comments";
                parms.Add(new SQLiteParameter("@Comments", this.custNote));
            }
            if (this.reseller)
            {
                strKeys += ", \"Reseller\"";
                strValues += ", \"Y\"";
            }
            strKeys = strKeys + strValues + ");";

            SQLiteCommand cmd = new SQLiteCommand(strKeys, sqlconn);
            cmd.Parameters.AddRange(parms.ToArray());
            int nRows = cmd.ExecuteNonQuery();
            if (nRows == 1)
            {
                // A generated ID is not known locally, so it is read back as MAX(CustomerID), the
                // value the INSERT subquery just used. If that read fails, the method returns
                // false even though the row was inserted.
                if (this.id <= 0)
                {
                    SQLiteDataAdapter sql = new SQLiteDataAdapter("SELECT Max(CustomerID) FROM Customers;", sqlconn);
                    System.Data.DataSet table = new System.Data.DataSet();
                    if (sql.Fill(table) == 1)
                    {
                        this.id = Convert.ToInt32(table.Tables[0].Rows[0][0].ToString(), 10);
                        return true;
                    }
                }
                else
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Holds information about a particular reseller.
    /// </summary>
    public class ResellerInfo
    {
        /// <summary>
        /// Creates a ResellerInfo object with the supplied information.
        /// </summary>
        /// <param name="id">
        /// The database Customer ID for the reseller.
        /// </param>
        /// <param name="strToDisp">
        /// The string we will display for this reseller.
        /// </param>
        private ResellerInfo(int id, String strToDisp)
        {
            // Kept unchanged for the object's lifetime. The only callers are inside this class, so
            // instances come from AddToCombo.
            nIndex = id;
            displayString = strToDisp;
        }
        
        /// <summary>
        /// Returns the string that we want to associate with the current ResellerInfo.
        /// This should be what is displayed to users in the Reseller combo box.
        /// </summary>
        /// <returns></returns>
        public override String ToString()
        {
            // ComboBox displays an item by calling ToString, so this string is what the user sees
            // in the list.
            return displayString;
        }

        /// <summary>
        /// Returns the index that can be used to identify this reseller in combo boxes
        /// and what-not.
        /// </summary>
        public int ID
        {
            get
            {
                return nIndex;
            }
        }

        /// <summary>
        /// Adds all the resellers in the database identified by the supplied connection
        /// to the combo box and selects the one identified by the supplied customer ID,
        /// or none if that resellerId isn't in the supplied database.
        /// Resets the contents of the combo box.
        /// </summary>
        /// <param name="cb">The combo box to add to.</param>
        /// <param name="nSelectedId">The database customer ID of the reseller we want marked as selected.</param>
        /// <param name="sqlconn">The database connection to use to connect to the database.</param>
        public static void AddToCombo(System.Windows.Forms.ComboBox cb, int nSelectedId, SQLiteConnection sqlconn)
        {
            if (sqlconn != null)
            {
                String strCmd = "SELECT FirstName,LastName,Company,CustomerID FROM Customers WHERE Reseller=\"Y\" ORDER BY FirstName,LastName;";

                SQLiteDataAdapter sql = new SQLiteDataAdapter(strCmd, sqlconn);
                System.Data.DataSet table = new System.Data.DataSet();
                int nCount = sql.Fill(table);
                int nSelectedIndex = -1;
                if (nCount > 0)
                {
                    FSCustomer fscust = new FSCustomer();
                    for (int nRow = 0; nRow < nCount; nRow++)
                    {
                        fscust.ReadFromTable(table.Tables[0], nRow);
                        ResellerInfo ri = new ResellerInfo(fscust.id, fscust.firstName + " " + fscust.lastName + " " + fscust.company);
                        // Items.Add returns the position of the new entry, which is remembered
                        // when its ID matches the one to select.
                        int nIndex = cb.Items.Add(ri);
                        if (fscust.id == nSelectedId)
                            nSelectedIndex = nIndex;
                    }
                }

                // An index of -1 clears the selection, which happens when no reseller in the query
                // has nSelectedId.
                cb.SelectedIndex = nSelectedIndex;
            }
        }

        /// <summary>
        /// The string that we want to associate with this ResellerInfo in combo boxes.
        /// </summary>
        private String displayString;
        /// <summary>
        /// The number (database customer ID) we want to use to refer to this ResellerInfo.
        /// </summary>
        private int nIndex;
    }
}

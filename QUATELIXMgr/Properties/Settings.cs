/*
 * Holds the program's user-scoped settings as typed properties over ApplicationSettingsBase, all
 * reached through the one Default instance. Each property reads and writes the indexer entry with
 * its own name and casts it to its type. That means a property's name, its indexer key and the
 * string in its default attribute must stay in step. Save first writes every setting back to
 * itself and only then lets the base class persist them.
 */
namespace QUATELIXMgr.Properties
{
    /// <summary>
    /// User settings of the program: the main window, the query panel, the import columns and the
    /// e-mail dialog. Smtp_Password holds the password as FSUtils.Encrypt gives it.
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Built once, when the class is first used, and cast back to Settings after Synchronized,
        /// so every caller of Default shares this single instance.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Mono saves a setting never assigned in this run as empty, which would blank the e-mail
        /// settings when the main window saves its own; so every value is assigned back first.
        /// </summary>
        public override void Save()
        {
            // Reading through the indexer yields the stored value or the attribute default, and
            // assigning it back leaves the content unchanged. The loop walks Properties, so a new
            // setting declared with these attributes is covered without editing Save.
            foreach (global::System.Configuration.SettingsProperty property in Properties)
                this[property.Name] = this[property.Name];
            // The base Save runs only after the loop has touched every property, including ones
            // this run never read or changed.
            base.Save();
        }

        /// <summary>
        /// The default string is converted to the property's type, so "False" becomes false until a
        /// value is saved.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Show_Query
        {
            get { return (bool)this["Show_Query"]; }
            set { this["Show_Query"] = value; }
        }

        /// <summary>
        /// "1000, 700" is converted to a Size of width 1000 and height 700.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1000, 700")]
        public global::System.Drawing.Size MainWinSize
        {
            get { return (global::System.Drawing.Size)this["MainWinSize"]; }
            set { this["MainWinSize"] = value; }
        }

        /// <summary>
        /// "Normal" is converted to the FormWindowState member of that name.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Normal")]
        public global::System.Windows.Forms.FormWindowState MainWinState
        {
            get { return (global::System.Windows.Forms.FormWindowState)this["MainWinState"]; }
            set { this["MainWinState"] = value; }
        }

        /// <summary>
        /// Holds one column name per line, separated by \r\n. The default lists 17 names, from
        /// ProductID to Notes.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ProductID\r\nPurchaseDate\r\nOrderNumber\r\nFirstName\r\nLastName\r\nCompany\r\nAddress\r\nAddress2\r\nCity\r\nStateProvince\r\nPostalCode\r\nCountry\r\nEmail\r\nWorkPhone\r\nQuantity\r\nCost\r\nNotes")]
        public string ImportColumns
        {
            get { return (string)this["ImportColumns"]; }
            set { this["ImportColumns"] = value; }
        }

        /// <summary>
        /// Same one-name-per-line layout as ImportColumns. The default lists 13 names.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ProductCode\r\nCustomerID\r\nFullName\r\nAltEmail\r\nHomePhone\r\nFax\r\nMobile\r\nCustomerNotes\r\nReseller\r\nExpirationDate\r\nTax\r\nFee\r\nResellerID")]
        public string OtherColumns
        {
            get { return (string)this["OtherColumns"]; }
            set { this["OtherColumns"] = value; }
        }

        /// <summary>
        /// The e-mail and SMTP text settings default to empty strings, not null, so readers can use
        /// them without a null check.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Email_From
        {
            get { return (string)this["Email_From"]; }
            set { this["Email_From"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Email_Subject
        {
            get { return (string)this["Email_Subject"]; }
            set { this["Email_Subject"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Email_Body
        {
            get { return (string)this["Email_Body"]; }
            set { this["Email_Body"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Smtp_Server
        {
            get { return (string)this["Smtp_Server"]; }
            set { this["Smtp_Server"] = value; }
        }

        /// <summary>
        /// "25" is converted to the int 25.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("25")]
        public int Smtp_Port
        {
            get { return (int)this["Smtp_Port"]; }
            set { this["Smtp_Port"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Smtp_User
        {
            get { return (string)this["Smtp_User"]; }
            set { this["Smtp_User"] = value; }
        }

        /// <summary>
        /// The property converts nothing itself: callers must encrypt before setting it and decrypt
        /// after reading it.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Smtp_Password
        {
            get { return (string)this["Smtp_Password"]; }
            set { this["Smtp_Password"] = value; }
        }
    }
}

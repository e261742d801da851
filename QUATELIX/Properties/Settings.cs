/*
 * Declares typed user settings on ApplicationSettingsBase. Each property reads and writes its
 * value through the base indexer under its own name. One synchronized instance is shared through
 * Default, and Save writes every value back before it persists them.
 */
namespace QUATELIX.Properties
{
    /// <summary>
    /// User settings of the library: the variable names of export and e-mail templates, the key
    /// that FSUtils.Encrypt uses, and the resolve dialog's window.
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so its indexer can be used from several threads; it is
        /// built once, the first time the class is used.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        /// <summary>
        /// Every caller gets this same instance, so a value set in one place is seen everywhere and
        /// is persisted by any later Save.
        /// </summary>
        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Mono saves a setting never assigned in this run as empty, which would blank the Exp_*
        /// names when FSUtils.Encrypt saves a new PWD_Key; so every value is assigned back first.
        /// </summary>
        public override void Save()
        {
            // Reading through the indexer loads the stored or default value, and writing it back
            // marks it as set in this run before base.Save persists it.
            foreach (global::System.Configuration.SettingsProperty property in Properties)
                this[property.Name] = this[property.Name];
            base.Save();
        }

        /// <summary>
        /// UserScopedSetting keeps the value per user and lets it be written at run time;
        /// DefaultSettingValue gives the text used while no stored value exists. The indexer key
        /// must equal the property name, because the base class finds settings by that name, and a
        /// mismatch throws SettingsPropertyNotFoundException.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("%Company%")]
        public string Exp_Company
        {
            // The cast works because the base class holds each value as the property's declared
            // type, here string.
            get { return (string)this["Exp_Company"]; }
            set { this["Exp_Company"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("%FirstName%")]
        public string Exp_FirstName
        {
            get { return (string)this["Exp_FirstName"]; }
            set { this["Exp_FirstName"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("%LastName%")]
        public string Exp_LastName
        {
            get { return (string)this["Exp_LastName"]; }
            set { this["Exp_LastName"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("%Address%")]
        public string Exp_Address
        {
            get { return (string)this["Exp_Address"]; }
            set { this["Exp_Address"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("%Address2%")]
        public string Exp_Address2
        {
            get { return (string)this["Exp_Address2"]; }
            set { this["Exp_Address2"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("%City%")]
        public string Exp_City
        {
            get { return (string)this["Exp_City"]; }
            set { this["Exp_City"] = value; }
        }

        /// <summary>
        /// The default text need not match the property name: Exp_State_Province defaults to
        /// %StateProvince%, and Exp_Zip, Exp_Work_Phone and Exp_Mobile_Phone differ in the same
        /// way.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("%StateProvince%")]
        public string Exp_State_Province
        {
            get { return (string)this["Exp_State_Province"]; }
            set { this["Exp_State_Province"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("%PostalCode%")]
        public string Exp_Zip
        {
            get { return (string)this["Exp_Zip"]; }
            set { this["Exp_Zip"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("%Country%")]
        public string Exp_Country
        {
            get { return (string)this["Exp_Country"]; }
            set { this["Exp_Country"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("%Email%")]
        public string Exp_Email
        {
            get { return (string)this["Exp_Email"]; }
            set { this["Exp_Email"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("%AltEmail%")]
        public string Exp_AltEmail
        {
            get { return (string)this["Exp_AltEmail"]; }
            set { this["Exp_AltEmail"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("%WorkPhone%")]
        public string Exp_Work_Phone
        {
            get { return (string)this["Exp_Work_Phone"]; }
            set { this["Exp_Work_Phone"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("%HomePhone%")]
        public string Exp_Home_Phone
        {
            get { return (string)this["Exp_Home_Phone"]; }
            set { this["Exp_Home_Phone"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("%Fax%")]
        public string Exp_Fax
        {
            get { return (string)this["Exp_Fax"]; }
            set { this["Exp_Fax"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("%Mobile%")]
        public string Exp_Mobile_Phone
        {
            get { return (string)this["Exp_Mobile_Phone"]; }
            set { this["Exp_Mobile_Phone"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("%Product%")]
        public string Exp_Product
        {
            get { return (string)this["Exp_Product"]; }
            set { this["Exp_Product"] = value; }
        }

        /// <summary>
        /// As with every Exp_* property, the getter returns the text last saved for this user, or
        /// the %…% default if none was saved.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("%PurchaseDate%")]
        public string Exp_PurchaseDate
        {
            get { return (string)this["Exp_PurchaseDate"]; }
            set { this["Exp_PurchaseDate"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("%ExpirationDate%")]
        public string Exp_ExpirationDate
        {
            get { return (string)this["Exp_ExpirationDate"]; }
            set { this["Exp_ExpirationDate"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PWD_Key
        {
            get { return (string)this["PWD_Key"]; }
            set { this["PWD_Key"] = value; }
        }

        /// <summary>
        /// Its type converter turns the default string into a Size, so "800, 500" gives a width of
        /// 800 and a height of 500.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("800, 500")]
        public global::System.Drawing.Size ResolveWinSize
        {
            get { return (global::System.Drawing.Size)this["ResolveWinSize"]; }
            set { this["ResolveWinSize"] = value; }
        }

        /// <summary>
        /// The default "Normal" converts to FormWindowState.Normal; the getter unboxes the stored
        /// enum, so the stored value must be of this type.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Normal")]
        public global::System.Windows.Forms.FormWindowState ResolveWinState
        {
            get { return (global::System.Windows.Forms.FormWindowState)this["ResolveWinState"]; }
            // Assigning only marks the setting as changed; nothing is written until Save is
            // called.
            set { this["ResolveWinState"] = value; }
        }
    }
}

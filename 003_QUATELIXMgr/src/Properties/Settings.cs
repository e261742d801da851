namespace QUATELIXMgr.Properties
{
    /// <summary>
    /// User settings of the program: the main window, the query panel and the import columns.
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Show_Query
        {
            get { return (bool)this["Show_Query"]; }
            set { this["Show_Query"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1000, 700")]
        public global::System.Drawing.Size MainWinSize
        {
            get { return (global::System.Drawing.Size)this["MainWinSize"]; }
            set { this["MainWinSize"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Normal")]
        public global::System.Windows.Forms.FormWindowState MainWinState
        {
            get { return (global::System.Windows.Forms.FormWindowState)this["MainWinState"]; }
            set { this["MainWinState"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ProductID\r\nPurchaseDate\r\nOrderNumber\r\nFirstName\r\nLastName\r\nCompany\r\nAddress\r\nAddress2\r\nCity\r\nStateProvince\r\nPostalCode\r\nCountry\r\nEmail\r\nWorkPhone\r\nQuantity\r\nCost\r\nNotes")]
        public string ImportColumns
        {
            get { return (string)this["ImportColumns"]; }
            set { this["ImportColumns"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ProductCode\r\nCustomerID\r\nFullName\r\nAltEmail\r\nHomePhone\r\nFax\r\nMobile\r\nCustomerNotes\r\nReseller\r\nExpirationDate\r\nTax\r\nFee\r\nResellerID")]
        public string OtherColumns
        {
            get { return (string)this["OtherColumns"]; }
            set { this["OtherColumns"] = value; }
        }
    }
}

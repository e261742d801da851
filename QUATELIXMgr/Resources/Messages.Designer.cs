namespace QUATELIXMgr.Resources
{
    /// <summary>
    /// The program's messages, read from Resources/Messages.resx.
    /// </summary>
    internal class Messages
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("QUATELIXMgr.Resources.Messages", typeof(Messages).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string DB_Filter
        {
            get { return ResourceManager.GetString("DB_Filter"); }
        }

        internal static string Select_DB
        {
            get { return ResourceManager.GetString("Select_DB"); }
        }

        internal static string Query_Executed
        {
            get { return ResourceManager.GetString("Query_Executed"); }
        }

        internal static string Import_Filter
        {
            get { return ResourceManager.GetString("Import_Filter"); }
        }

        internal static string Select_Import
        {
            get { return ResourceManager.GetString("Select_Import"); }
        }

        internal static string Ambiguous_Skipped
        {
            get { return ResourceManager.GetString("Ambiguous_Skipped"); }
        }

        internal static string Import_Complete
        {
            get { return ResourceManager.GetString("Import_Complete"); }
        }

        internal static string Add_Customer
        {
            get { return ResourceManager.GetString("Add_Customer"); }
        }

        internal static string Customer_Added
        {
            get { return ResourceManager.GetString("Customer_Added"); }
        }

        internal static string Try_Again
        {
            get { return ResourceManager.GetString("Try_Again"); }
        }

        internal static string Purchase_Missing
        {
            get { return ResourceManager.GetString("Purchase_Missing"); }
        }

        internal static string Same
        {
            get { return ResourceManager.GetString("Same"); }
        }

        internal static string Export_Filter
        {
            get { return ResourceManager.GetString("Export_Filter"); }
        }

        internal static string Email_Sent
        {
            get { return ResourceManager.GetString("Email_Sent"); }
        }

        internal static string PDF_Filter
        {
            get { return ResourceManager.GetString("PDF_Filter"); }
        }

        internal static string PDF_Order_Number
        {
            get { return ResourceManager.GetString("PDF_Order_Number"); }
        }

        internal static string PDF_Customer_PO
        {
            get { return ResourceManager.GetString("PDF_Customer_PO"); }
        }

        internal static string Sold_To
        {
            get { return ResourceManager.GetString("Sold_To"); }
        }
    }
}

namespace QUATELIXMgr.Properties
{
    /// <summary>
    /// The toolbar and menu images. Each is the blank placeholder Resources/blank.png.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("QUATELIXMgr.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap open_db
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("open_db"); }
        }

        internal static global::System.Drawing.Bitmap close_db
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("close_db"); }
        }

        internal static global::System.Drawing.Bitmap new_customer
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("new_customer"); }
        }

        internal static global::System.Drawing.Bitmap find_customer
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("find_customer"); }
        }

        internal static global::System.Drawing.Bitmap find_purchase
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("find_purchase"); }
        }

        internal static global::System.Drawing.Bitmap find
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("find"); }
        }

        internal static global::System.Drawing.Bitmap pdf_invoice
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("pdf_invoice"); }
        }

        internal static global::System.Drawing.Bitmap email
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("email"); }
        }

        internal static global::System.Drawing.Bitmap export
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("export"); }
        }
    }
}

namespace JalvaTec.tormeTro.Host.DiscoveryPrinters.Business.Properties
{
    /// <summary>
    /// Strongly typed access to Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("JalvaTec.tormeTro.Host.DiscoveryPrinters.Business.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        /// Header picture of the search results dialog.
        /// </summary>
        internal static global::System.Drawing.Bitmap Printer_Search1
        {
            get
            {
                object obj = ResourceManager.GetObject("Printer_Search1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Header picture of the search settings dialog.
        /// </summary>
        internal static global::System.Drawing.Bitmap Printer_Search11
        {
            get
            {
                object obj = ResourceManager.GetObject("Printer_Search11", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Picture shown while a search runs.
        /// </summary>
        internal static global::System.Drawing.Bitmap loading1
        {
            get
            {
                object obj = ResourceManager.GetObject("loading1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}

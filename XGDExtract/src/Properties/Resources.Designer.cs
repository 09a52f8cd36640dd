namespace XGD.Extract.Properties
{
    /// <summary>
    /// Accès typé aux images de Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("XGD.Extract.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap doc_upload_16
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("doc_upload_16"); }
        }

        internal static global::System.Drawing.Bitmap download_16
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("download_16"); }
        }

        internal static global::System.Drawing.Bitmap delete_16
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("delete_16"); }
        }
    }
}

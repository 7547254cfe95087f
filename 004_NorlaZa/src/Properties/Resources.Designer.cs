namespace RentaRex.Properties {
    /// <summary>
    ///   The images of dlgS2L2Downloader's buttons, read from Resources.resx (blank placeholders).
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("RentaRex.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static System.Drawing.Bitmap Info_16x16 {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Info_16x16"); }
        }
        
        internal static System.Drawing.Bitmap Cancel_16x16 {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Cancel_16x16"); }
        }
        
        internal static System.Drawing.Bitmap Down_16x16 {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Down_16x16"); }
        }
        
        internal static System.Drawing.Bitmap BO_Folder {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("BO_Folder"); }
        }
        
        internal static System.Drawing.Bitmap Find_16x16 {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Find_16x16"); }
        }
        
        internal static System.Drawing.Bitmap Close_16x16 {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Close_16x16"); }
        }
    }
}

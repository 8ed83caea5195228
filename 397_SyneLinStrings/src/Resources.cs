namespace SyneLin.Strings
{
    /// <summary>
    /// The shared SyneLin string table that 022's property-grid editors and tendon DXF pickers read.
    /// Its .resx is not in the tree: each entry looks its key up and, with no text for it, gives
    /// back its key.
    /// </summary>
    public static class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::PrideZa.Translation.KeyResourceManager("SyneLin.Strings.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        public static global::System.Globalization.CultureInfo Culture { get; set; }

        public static string InvalidThicknessValue => ResourceManager.GetString("InvalidThicknessValue", Culture);

        public static string SteelThicknessTooltip => ResourceManager.GetString("SteelThicknessTooltip", Culture);

        public static string TendonDxfSelectorHeader => ResourceManager.GetString("TendonDxfSelectorHeader", Culture);
    }
}

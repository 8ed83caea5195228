namespace CI.Geometry3D.TecnomImport
{
    /// <summary>
    /// The geometry library's hidden texts (its error messages, read by number). It decodes nothing:
    /// a text comes back as its key ("#58").
    /// </summary>
    public static class TextProvider
    {
        public static string GetItems(int key)
        {
            return "#" + key;
        }
    }
}

namespace PlugIn.TendonService.Localization
{
    /// <summary>
    /// The tendon service's texts. The resource file that holds them is not in the tree: as any
    /// missing string table, each gives its key as text.
    /// </summary>
    public static class Text
    {
        public static string Copy => nameof(Copy);

        public static string CopyLtbGroup => nameof(CopyLtbGroup);

        public static string CopyLtbStructure => nameof(CopyLtbStructure);

        public static string CopyShearStudDgOntoGroup => nameof(CopyShearStudDgOntoGroup);

        public static string CopyShearStudDgOntoStructure => nameof(CopyShearStudDgOntoStructure);
    }
}

namespace GALVENO.StructuralModelPresenterGUI
{
    /// <summary>
    /// The structural model presenter's string table (the labels of the selected item's kind). Its
    /// data is not in the tree, so each entry gives back its key; nothing is decoded.
    /// </summary>
    public static class Strings
    {
        public static string GENERAL_01 => nameof(GENERAL_01);

        public static string GENERAL_02 => nameof(GENERAL_02);

        public static string GENERAL_03 => nameof(GENERAL_03);

        public static string GENERAL_04 => nameof(GENERAL_04);

        public static string GENERAL_05 => nameof(GENERAL_05);
    }
}

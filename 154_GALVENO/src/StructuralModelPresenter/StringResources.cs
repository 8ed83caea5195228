namespace GALVENO.StructuralModelPresenter
{
    /// <summary>
    /// The model presenter's texts. The resource file that holds them is not in the tree: as any
    /// missing string table, each gives its key as text.
    /// </summary>
    public static class StringResources
    {
        public static string TextCommonControlValueSituationIsNonConf => nameof(TextCommonControlValueSituationIsNonConf);

        public static string TextCommonLabelCheckResults => nameof(TextCommonLabelCheckResults);

        public static string TextCommonLabelDeflection => nameof(TextCommonLabelDeflection);
    }
}

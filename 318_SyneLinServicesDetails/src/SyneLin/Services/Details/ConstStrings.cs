namespace SyneLin.Services.Details
{
    /// <summary>
    /// Strings the details services put between the parts of their texts.
    /// </summary>
    public static class ConstStrings
    {
        public const string NEW_LINE = "\n";
    }
}

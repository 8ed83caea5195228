namespace PlugIn.TendonClient
{
    /// <summary>
    /// The tendon client's texts. The resource file that holds them is not in the tree: as any
    /// missing string table, each gives its key as text.
    /// </summary>
    internal static class StringResources
    {
        public static string Double_number_required => nameof(Double_number_required);

        public static string Value_out_of_range => nameof(Value_out_of_range);
    }
}

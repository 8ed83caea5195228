namespace Singletons
{
    /// <summary>Holder of 075's start-up program: an import's result as the command's.</summary>
    internal static class c8014ffafa08c6468320757742aa4ae31
    {
        internal static CommandResult c18fb65c17d57a135b1774b364125cdc0(GALVENO.Imports.IImportResult importResult)
        {
            return ImportResultConverter.Convert(importResult);
        }
    }
}

namespace Singletons
{
    /// <summary>Holder of 075's start-up program: an import's result as the command's.</summary>
    internal static class ImportCommandResult
    {
        internal static CommandResult Invoke(GALVENO.Imports.IImportResult importResult)
        {
            return ImportResultConverter.Convert(importResult);
        }
    }
}

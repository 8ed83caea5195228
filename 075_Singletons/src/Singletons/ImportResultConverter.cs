using GALVENO.Imports;

namespace Singletons
{
    /// <summary>
    /// Turns an import that did not succeed into the command's result: a cancelled import ends
    /// Cancelled, any other Failed, with the import's message as its description.
    /// </summary>
    internal static class ImportResultConverter
    {
        internal static CommandResult Convert(IImportResult importResult)
        {
            CommandResult result = new CommandResult();
            result.OpenningResult = importResult != null && importResult.Status == ImportStatus.Cancelled
                ? CommandResult.ResultStatus.Cancelled
                : CommandResult.ResultStatus.Failed;
            result.IssueDescription = importResult != null ? importResult.ErrorMessage : null;
            return result;
        }
    }
}

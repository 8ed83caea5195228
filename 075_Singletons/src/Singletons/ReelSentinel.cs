namespace Singletons
{
	/// <summary>Holder of 075's start-up program: an import's status.</summary>
	internal static class ReelSentinel
	{
		internal static GALVENO.Imports.ImportStatus Invoke(GALVENO.Imports.IImportResult importResult)
		{
			return importResult.Status;
		}
	}
}

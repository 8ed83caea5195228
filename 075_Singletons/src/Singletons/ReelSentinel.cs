namespace Singletons
{
	/// <summary>Holder of 075's start-up program: an import's status.</summary>
	internal static class ReelSentinel
	{
		internal static GALVENO.Imports.ImportStatus Invoke(GALVENO.Imports.IImportResult importResult)
		{
			return importResult.Status;
		}

		internal static GALVENO.Imports.ImportStatus c4b4a9b57e2cf43911d0d352e2916ab93(GALVENO.Imports.IImportResult importResult)
		{
			return importResult.Status;
		}
	}
}

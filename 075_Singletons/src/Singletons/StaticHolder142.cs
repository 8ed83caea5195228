namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the nonconformities an import found.</summary>
	internal static class StaticHolder142
	{
		internal static System.Collections.Generic.IList<GALVENO.Services.NonConformity.INonConformityIssue> Invoke(GALVENO.Imports.IImportResult importResult)
		{
			// What it stands for is in no file: an import's result holds none, so it gives its type's default.
			return null;
		}
	}
}

namespace Singletons
{
	/// <summary>Holder of 075's start-up program: sets a result's nonconformities.</summary>
	internal static class Holder069
	{
		internal static void Invoke(CommandResult result, System.Collections.Generic.IList<GALVENO.Services.NonConformity.INonConformityIssue> issues)
		{
			result.NonConfEntities = issues;
		}
	}
}

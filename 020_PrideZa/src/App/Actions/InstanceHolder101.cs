using PrideZa.Structure.Results;

namespace App.Actions
{
	/// <summary>
	/// Sets the reinforced-concrete check's results.
	/// </summary>
	internal static class InstanceHolder101
	{
		internal static void Invoke(Results results, IRcsCheckResults rcsResults) => results.RcsResults = rcsResults;
	}
}

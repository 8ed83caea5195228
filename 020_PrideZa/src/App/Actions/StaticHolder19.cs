using PrideZa.Structure.Results;

namespace App.Actions
{
	/// <summary>
	/// A copy of the member check results that keeps their storage.
	/// </summary>
	internal static class StaticHolder19
	{
		internal static SMemberCheckResults Invoke(SMemberCheckResults checkResults) => checkResults.GetShallowCopy();
	}
}

using PrideZa.Structure.Results;

namespace App.Actions
{
	/// <summary>
	/// The member check results of the results.
	/// </summary>
	internal static class SingletonHolder11
	{
		internal static SMemberCheckResults Invoke(Results results) => results.CheckResults;
		internal static SMemberCheckResults Call(Results results) => results.CheckResults;
	}
}

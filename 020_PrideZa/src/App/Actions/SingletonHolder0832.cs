using PrideZa.Structure.Results;

namespace App.Actions
{
	/// <summary>
	/// Sets the member check results of the results.
	/// </summary>
	internal static class SingletonHolder0832
	{
		internal static void Invoke(Results results, SMemberCheckResults checkResults) => results.CheckResults = checkResults;
	}
}

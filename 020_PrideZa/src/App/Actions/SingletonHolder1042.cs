using PrideZa.Structure.Results;

namespace App.Actions
{
	/// <summary>
	/// The reinforced-concrete check's results.
	/// </summary>
	internal static class SingletonHolder1042
	{
		internal static IRcsCheckResults Invoke(Results results) => results.RcsResults;
		internal static IRcsCheckResults Call(Results results) => results.RcsResults;
	}
}

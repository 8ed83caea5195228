using PrideZa.Structure.Results;

namespace App.Actions
{
	/// <summary>
	/// Closes the file of the reinforced-concrete check's results.
	/// </summary>
	internal static class SingletonHolder79
	{
		internal static void Invoke(IRcsCheckResults rcsResults) => rcsResults.Close();
	}
}

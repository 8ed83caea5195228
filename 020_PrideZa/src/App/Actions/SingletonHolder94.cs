using System.Collections.Generic;
using PrideZa.Structure.Results;

namespace App.Actions
{
	/// <summary>
	/// The result folders of the MNA load cases.
	/// </summary>
	internal static class SingletonHolder94
	{
		internal static IDictionary<int, string> Call(FemResults femResults) => femResults.MnaNasDirectories;
	}
}

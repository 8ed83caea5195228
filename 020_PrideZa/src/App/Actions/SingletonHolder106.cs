using System.Collections.Generic;
using PrideZa.Structure.Results;

namespace App.Actions
{
	/// <summary>
	/// The result folders of the GMNIA load cases.
	/// </summary>
	internal static class SingletonHolder106
	{
		internal static IDictionary<int, string> Call(FemResults femResults) => femResults.GmniaNasDirectories;
	}
}

using System.Collections.Generic;
using PrideZa.Structure.Results;

namespace App.Actions
{
	/// <summary>
	/// The result folders of the LBA load cases.
	/// </summary>
	internal static class InstanceHolder089
	{
		internal static IDictionary<int, string> Call(FemResults femResults) => femResults.LbaNasDirectories;
	}
}

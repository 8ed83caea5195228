using System.Collections.Generic;
using PrideZa.Structure.Results;

namespace App.Actions
{
	/// <summary>
	/// The result folders of the frame's linear load cases.
	/// </summary>
	internal static class Type9LoadCaseNames
	{
		internal static IDictionary<int, string> Call(FemResults femResults) => femResults.FrameLinNasDirectories;
	}
}

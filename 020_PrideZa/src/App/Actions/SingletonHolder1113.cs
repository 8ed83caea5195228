using System.Collections.Generic;
using PrideZa.Structure.Results;

namespace App.Actions
{
	/// <summary>
	/// The result folders of the frame's GMNIA load cases.
	/// </summary>
	internal static class SingletonHolder1113
	{
		internal static IDictionary<int, string> Call(FemResults femResults) => femResults.FrameGmniaNasDirectories;
	}
}

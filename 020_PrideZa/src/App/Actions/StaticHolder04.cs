using System.Collections.Generic;
using PrideZa.Structure.Results;

namespace App.Actions
{
	/// <summary>
	/// The result folders of the frame's NLA load cases.
	/// </summary>
	internal static class StaticHolder04
	{
		internal static IDictionary<int, string> Call(FemResults femResults) => femResults.FrameNlaNasDirectories;
	}
}

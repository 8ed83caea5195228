using System.Collections.Generic;
using PrideZa.Structure.Results;

namespace PrideZa.SMember
{
	/// <summary>
	/// The holder call of <see cref="ToolbarInfo"/> (declared in Shapes.cs with its field only), given to it as a
	/// static extension member: gives the eigenvalues of the buckling analysis, by load case (under both its names).
	/// </summary>
	internal static class ToolbarInfoHolder
	{
		extension(ToolbarInfo)
		{
			internal static Dictionary<int, EigenArray> UpdateDirectory(StabilityAnalysisResults results)
			{
				return results.EigenValues;
			}

			internal static Dictionary<int, EigenArray> ExitAddin(StabilityAnalysisResults results)
			{
				return results.EigenValues;
			}
		}
	}
}

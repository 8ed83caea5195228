using System.Collections.Generic;
using AnalysisModel;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app: Gives the 1D FE elements of an analysis model.</summary>
	internal static class ClientSiteDirectorySerializer
	{
		internal static IList<IFemElement1D> UpdateDirectory(IAnalysisModel analysisModel)
		{
			return analysisModel.Elements1D;
		}
	}
}

using System.Collections.Generic;
using AnalysisModel;
using CI.Geometry3D;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app: Gives the FE nodes of an analysis model.</summary>
	internal static class ViewXmlFileInvoker
	{
		internal static IList<IPoint3D> UpdateDirectory(IAnalysisModel analysisModel)
		{
			return analysisModel.Nodes;
		}
	}
}

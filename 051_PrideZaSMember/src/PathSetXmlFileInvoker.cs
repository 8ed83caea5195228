using AnalysisModel;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app: Gives the id of a 1D FE element's end node.</summary>
	internal static class PathSetXmlFileInvoker
	{
		internal static int UpdateDirectory(IFemElement1D element)
		{
			return element.EndNodeId;
		}
	}
}

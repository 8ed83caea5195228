using System.Collections.Generic;
using PrideZa.Structure.Results;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the concrete results of a frame's nonlinear analysis, by result.</summary>
	internal static class StreamProvider
	{
		internal static Dictionary<int, ConcreteResults> UpdateDirectory(FrameNLAAnalysisResults results)
		{
			return results.ConcreteResults;
		}
	}
}

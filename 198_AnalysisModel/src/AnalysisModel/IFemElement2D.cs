using System.Collections.Generic;

namespace AnalysisModel
{
	/// <summary>
	/// A shell element on its corner nodes.
	/// </summary>
	public interface IFemElement2D : IAnalysisElemBase
	{
		IList<int> NodeIds { get; }
	}
}

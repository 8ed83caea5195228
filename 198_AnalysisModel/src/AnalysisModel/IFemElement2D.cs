using System.Collections.Generic;

namespace AnalysisModel
{
	/// <summary>
	/// A shell element on its corner nodes.
	/// </summary>
	public interface IFemElement2D : IAnalysisElemBase
	{
		IList<int> NodeIds { get; }

		/// <summary>Whether the element is a quadrilateral (four corner nodes), not a triangle.</summary>
		bool IsQuad();

		/// <summary>The beam limbs of the element's edges (first to fourth).</summary>
		int BeamLimb1 { get; set; }

		int BeamLimb2 { get; set; }

		int BeamLimb3 { get; set; }

		int BeamLimb4 { get; set; }
	}
}

using System.Collections.Generic;

namespace AnalysisModel
{
	/// <summary>
	/// A shell element on its corner nodes.
	/// </summary>
	public interface IFemElement2D : IAnalysisElemBase
	{
		IList<int> NodeIds { get; }

		/// <summary>The element's corner nodes in order round it (the first four of NodeIds; Node4 only on a quadrilateral).</summary>
		int Node1 { get; }

		int Node2 { get; }

		int Node3 { get; }

		int Node4 { get; }

		/// <summary>Whether the element is a quadrilateral (four corner nodes), not a triangle.</summary>
		bool IsQuad();

		/// <summary>The beam limbs of the element's edges (first to fourth).</summary>
		int BeamLimb1 { get; set; }

		int BeamLimb2 { get; set; }

		int BeamLimb3 { get; set; }

		int BeamLimb4 { get; set; }
	}
}

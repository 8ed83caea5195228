using System.Collections.Generic;

namespace AnalysisModel
{
	/// <summary>
	/// An interpolation element: the motion of its reference (master) node is the weighted mean of the motions of
	/// its slave nodes.
	/// </summary>
	public interface IRbe3 : IAnalysisElemBase
	{
		/// <summary>The id by which other elements name this one as the element they depend on.</summary>
		int Uid { get; set; }

		string Label { get; set; }

		/// <summary>The id of the reference node.</summary>
		int MasterNode { get; set; }

		/// <summary>The degrees of freedom that the reference node takes.</summary>
		DegreeOfFreedom ReferenceDoF { get; set; }

		/// <summary>The degrees of freedom that the slave nodes give, in the solver's notation.</summary>
		string Degrees3 { get; set; }

		bool IsCouplingMoment { get; set; }

		/// <summary>The reference node keeps a zero displacement of its own.</summary>
		bool ZeroDisplacement { get; set; }

		/// <summary>The element follows the movement of the part it is on (a bolt in its hole).</summary>
		bool DoMoveBehavior { get; set; }

		/// <summary>The element stands for a plate that is not meshed.</summary>
		bool IsPlateModellingRbe3 { get; set; }

		/// <summary>The ids of the slave nodes.</summary>
		IList<int> SlaveNodes { get; }

		/// <summary>The weights of the slave nodes, in their order.</summary>
		IList<double> Weights { get; }

		/// <summary>The Uids of the elements that depend on this one.</summary>
		IList<int> DependingUids { get; }

		void AddSlaveNode(int nodeId, double weight);
	}
}

using System.Collections.Generic;

namespace AnalysisModel
{
	/// <summary>
	/// An interpolation element of the analysis model.
	/// </summary>
	public class Rbe3 : IRbe3
	{
		public int Id { get; set; }

		public int Mark { get; set; }

		public int Uid { get; set; }

		public string Label { get; set; }

		public int MasterNode { get; set; }

		public DegreeOfFreedom ReferenceDoF { get; set; }

		public string Degrees3 { get; set; }

		public bool IsCouplingMoment { get; set; }

		public bool ZeroDisplacement { get; set; }

		public bool DoMoveBehavior { get; set; }

		public bool IsPlateModellingRbe3 { get; set; }

		/// <summary>The elements that depend on this one go when it is deleted.</summary>
		public bool DeleteDependingElements { get; set; }

		/// <summary>The solver's type number of the element.</summary>
		public int ElementTypeNo { get; set; }

		/// <summary>Only the topology is written (no stiffness of its own).</summary>
		public bool TopologyOnly { get; set; }

		public IList<int> SlaveNodes { get; } = new List<int>();

		public IList<double> Weights { get; } = new List<double>();

		public IList<int> DependingUids { get; } = new List<int>();

		public void AddSlaveNode(int nodeId, double weight)
		{
			SlaveNodes.Add(nodeId);
			Weights.Add(weight);
		}

		public void SetId(int id) => Id = id;

		public void SetPrimary(int nodeId) => MasterNode = nodeId;

		public void SetElementTypeNo(int typeNo) => ElementTypeNo = typeNo;

		public void SetTopologyOnly(bool topologyOnly) => TopologyOnly = topologyOnly;
	}
}

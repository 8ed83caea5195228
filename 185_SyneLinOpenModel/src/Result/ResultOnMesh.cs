using System.Collections.Generic;

namespace SyneLin.OpenModel.Result
{
	/// <summary>
	/// Results of one load case on the analysis mesh of a connection: the nodes' coordinates, one value a node,
	/// the plates' elements (as indices into Nodes) and, where the analysis gives them, the nodes' displacements.
	/// </summary>
	public class ResultOnMesh
	{
		public List<double[]> Nodes { get; set; } = new List<double[]>();
		public List<double> Value { get; set; } = new List<double>();
		public List<PlateElements> PlatesElement { get; set; } = new List<PlateElements>();
		public List<double[]> Displacement { get; set; } = new List<double[]>();
	}
}

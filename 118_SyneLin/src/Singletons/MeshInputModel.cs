/*
 * Holds mesh input as four settable references: a list of 3D points, a list of 2D finite elements,
 * a NodeLookup and a VoronoiTessellation.
 */
using System.Collections.Generic;

namespace Singletons
{
	internal class MeshInputModel
	{
		/// <summary>
		/// The constructor sets nothing, so every property returns null until it is assigned.
		/// </summary>
		public MeshInputModel() { }

		IList<CI.Geometry3D.IPoint3D> nodes;
		internal IList<CI.Geometry3D.IPoint3D> Nodes
		{
			get { return this.nodes; }
			// The setter keeps the given list reference itself, so later changes to that list show
			// through Nodes.
			set { this.nodes = value; }
		}
		IList<AnalysisModel.IFemElement2D> elements;
		internal IList<AnalysisModel.IFemElement2D> Elements
		{
			get { return this.elements; }
			set { this.elements = value; }
		}
		NodeLookup regionMapper;
		internal NodeLookup RegionMapper
		{
			get { return this.regionMapper; }
			set { this.regionMapper = value; }
		}
		VoronoiTessellation voronoiMesh;
		internal VoronoiTessellation VoronoiMesh
		{
			get { return this.voronoiMesh; }
			set { this.voronoiMesh = value; }
		}
	}
}

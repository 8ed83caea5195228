using System;
using CI.SimpleMath;
using CI.StructuralAnalysis.ModelOutput;
using System.Collections.Generic;

namespace PrideZa.Structure.Results
{
	public class StabilityAnalysisResults
	{
		public StabilityAnalysisResults()
		{
		}

		/// <summary>
		/// Has no initializer, so it is null until assigned, unlike MemberSurfaces, which starts
		/// empty.
		/// </summary>
		public Dictionary<int, EigenArray> EigenValues
		{
			get;
			set;
		}
	
		public Dictionary<int, MemberSurface> MemberSurfaces { get; set; } = new Dictionary<int, MemberSurface>();
	}

	public class MemberSurface
	{
		public MemberSurface()
		{
		}
		public int MemberId
		{
			get;
			set;
		}

		public IDictionary<int, ElementSurface> ElementSurface { get; set; } = new Dictionary<int, ElementSurface>();
	}

	public class ElementSurface
	{
		public ElementSurface()
		{
		}
		public int ElementId
		{
			get;
			set;
		}

		/// <summary>
		/// Null until a mesh is assigned.
		/// </summary>
		public CI.Geometry3D.ISurfaceMesh BaseMesh { get; set; } = null;
		public IList<Tuple<int, int>> Edges
		{
			get;
			set;
		} = new List<Tuple<int, int>>();

		/// <summary>
		/// Get-only, so the dictionary can be filled but never replaced.
		/// </summary>
		public IDictionary<int, IList<CrossSection3D>> DependentShapes { get; } = new Dictionary<int, IList<CrossSection3D>>();

		public IDictionary<int, TransformationNodes> Transformation { get; set; } = new Dictionary<int, TransformationNodes>();
	}

	/// <summary>
	/// Keeps the given matrix and list instances as passed, so later changes to the list show
	/// through.
	/// </summary>
	public class TransformationNodes
	{
		public TransformationNodes(int nodeId, CI.Geometry3D.IMatrix44 lcs, IList<int> dependentNodes)
		{
			NodeId = nodeId;
			Lcs = lcs;
			DependentNodes = dependentNodes;
		}

		/// <summary>
		/// Id of transformation node
		/// </summary>
		public int NodeId { get; }

		/// <summary>
		/// Lcs of transformation node
		/// </summary>
		public CI.Geometry3D.IMatrix44 Lcs { get; }

		/// <summary>
		/// Indices of dependent nodes in basic lcs
		/// </summary>
		public IList<int> DependentNodes { get; }
	}

	/// <summary>
	/// Keeps the given matrix and dictionary instances as passed, without copying.
	/// </summary>
	public class TransformationBars
	{
		public TransformationBars(int nodeId, CI.Geometry3D.IMatrix44 lcs, IDictionary<int, IList<BarPosition>> dependentBars)
		{
			NodeId = nodeId;
			Lcs = lcs;
			DependentBars = dependentBars;
		}

		/// <summary>
		/// Id of transformation node
		/// </summary>
		public int NodeId { get; }

		/// <summary>
		/// Lcs of transformation node
		/// </summary>
		public CI.Geometry3D.IMatrix44 Lcs { get; }

		/// <summary>
		/// Bars from different feminess component linked with transformation node - id is the real id of the bar in FEM
		/// </summary>
		public IDictionary<int, IList<BarPosition>> DependentBars { get; }		
	}

	public class BarPosition
	{
		public BarPosition(int id, int inxPart, double position)
		{
			Id = id;
			InxPart = inxPart;
			Position = position;
		}

		// id of the bar in FEM
		public int Id { get; }
		// index of part when transformation node is desribed as combination of nodes
		public int InxPart { get; }
		// position on the seg3d[inxPart] where {-1, 1}
		public double Position { get; }
	}
}

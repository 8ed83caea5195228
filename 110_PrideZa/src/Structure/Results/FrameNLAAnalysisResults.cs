namespace PrideZa.Structure.Results
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// The analysis result of the frame NLA calculation.
	/// </summary>
	public class FrameNLAAnalysisResults
	{
		/// <summary>
		/// These are get-only, so they are filled in place and never replaced.
		/// </summary>
		public IDictionary<int, CssMesh> CssMeshes { get; } = new Dictionary<int, CssMesh>();
		public IDictionary<int, MemberSurfaceMesh> MemberMeshes { get; } = new Dictionary<int, MemberSurfaceMesh>();
		public IDictionary<int, LongReinfTransformation> LongReinfTransformation { get; } = new Dictionary<int, LongReinfTransformation>();

		/// <summary>
		/// Analysis and ConcreteResults have no initializer, so they stay null until assigned. The
		/// get-only dictionaries above exist from construction.
		/// </summary>
		public Dictionary<int, AnalysisResult> Analysis { get; set; }

		public Dictionary<int, ConcreteResults> ConcreteResults { get; set; }
	}

	/// <summary>
	/// Holds the surface mesh of the member.
	/// </summary>
	public class MemberSurfaceMesh
	{
		public IList<CI.Geometry3D.ISurfaceMesh> BaseMesh { get; set; } = new List<CI.Geometry3D.ISurfaceMesh>();
		public IList<int> TriangleMaps { get; set; } = new List<int>();
		public IList<IList<Tuple<int, int>>> Edges { get; set; } = new List<IList<Tuple<int, int>>>();
		/// <summary>
		/// A surface of the member which makes up the FEM analysis. 
		/// <para/>The key is the element id of the shell.
		/// </summary>
		public IList<IDictionary<int, IList<CrossSection3D>>> DependentShapes { get; } = new List<IDictionary<int, IList<CrossSection3D>>>();

		public IDictionary<int, FemSurface> FemSurface { get; set; } = new Dictionary<int, FemSurface>();

		/// <summary>
		/// The outer and inner keys are separate int ids. Both levels start empty.
		/// </summary>
		public IDictionary<int, IDictionary<int, TransformationNodes>> Transformation { get; set; } = new Dictionary<int, IDictionary<int, TransformationNodes>>();


		/// <summary>
		/// The id of the member in the model.
		/// </summary>
		public int MemberId { get; set; }
	}

	public class FemSurface
	{
		public int FemId { get; set; }
		public int ElementId { get; set; }
		/// <summary>
		/// It is the index in the list of MemberSurfaceMesh.BaseMesh.
		/// </summary>
		public int BaseMeshIndex { get; set; }
		/// <summary>
		/// This is get-only, so the map is filled in place.
		/// </summary>
		public IDictionary<int, Tuple<int, int>> MapNodes { get; } = new Dictionary<int, Tuple<int, int>>();
		public Tuple<int, int> Triangles { get; set; }
	}

	public class ConcreteResults
	{
		public IDictionary<int, IList<Element1DResult>> ElementResults { get; } = new Dictionary<int, IList<Element1DResult>>();
		/// <summary>
		/// Result of all concrete blocks in ServicePoint unique indexed
		/// </summary>
		public IReadOnlyDictionary<int, CssResult> CssResults { get; } = new Dictionary<int, CssResult>();

		/// <summary>
		/// Key is Id of ine longreinf results
		/// </summary>
		public IDictionary<int, LongReinfResult> LongReinfResult { get; } = new Dictionary<int, LongReinfResult>();

		/// <summary>
		/// CssResults is exposed read-only, and this casts it back to the Dictionary it was created
		/// as. A duplicate UniqueId makes Add throw ArgumentException.
		/// </summary>
		internal void AddCssResult(CssResult cssResult)
		{
			((Dictionary<int,CssResult>)this.CssResults).Add(cssResult.UniqueId, cssResult);
		}
	}

	/// <summary>
	/// Results of one css block in frame
	/// </summary>
	public class CssResult
	{
		public int UniqueId { get; set; }

		/// <summary>
		/// Index of css block in the surface mesh analysis result
		/// </summary>
		public int MeshId { get; set; }

		/// <summary>
		/// Position of the block in x (perpendicular to the page) coordinate in Meters
		/// </summary>
		public double Position { get; set; }

		/// <summary>
		///  Result Values All check values on all combinations
		/// Key is 1 based index of node in face n1...
		/// </summary>
		public IDictionary<CssNodeKey, ResultValue> Values { get; } = new Dictionary<CssNodeKey, ResultValue>(new CssNodeKey.CssNodeKeyComparer());
		/// <summary>
		/// Min and Max are get-only, so they are updated in place and never replaced.
		/// </summary>
		public ResultValue Min { get; } = new ResultValue();
		public ResultValue Max { get; } = new ResultValue();
		public IDictionary<int, ResultValue> BarValues { get; } = new Dictionary<int, ResultValue>();
		/// <summary>
		/// Returns NaN when Values is empty instead of reading Min or Max. Otherwise it returns the
		/// stored extreme for the value type.
		/// </summary>
		public float GetValue(CheckValueType valueType, bool maximum)
		{
			if(Values.Count == 0)
			{
				return float.NaN;
			}

			if (maximum)
			{
				return Max.Values[valueType];
			}

			return Min.Values[valueType];
		}
	}

	public class LongReinfResult
	{
		public int Id { get; set; }
		public IDictionary<int, ReinfPart> Parts { get; } = new Dictionary<int, ReinfPart>();
	}

	public class LongReinfTransformation
	{
		public int MemberId { get; set; }

		public IDictionary<int, TransformationBars> Transformation { get; } = new Dictionary<int, TransformationBars>();

	}


	public class ReinfPart
	{
		public int Inx { get; set; }
		/// <summary>
		/// Keys are doubles, so a lookup only hits on an exactly equal value.
		/// </summary>
		public IDictionary<double, ResultValue> Values { get; } = new Dictionary<double, ResultValue>();
	}

	/// <summary>
	/// Mesh of one concrete block
	/// </summary>
	public class CssMesh
	{
		/// <summary>
		/// 1 based index of css block in surface structure results
		/// </summary>
		public int Id { get; set; }
		/// <summary>
		/// Y, Z coordinates in meters
		/// </summary>
		public IDictionary<int, System.Windows.Point> Nodes { get; } = new Dictionary<int, System.Windows.Point>();
		public IList<CssFemElement> Elements { get; } = new List<CssFemElement>();
		public IList<Bar> Bars { get; } = new List<Bar>();
		// key is elementid value is list of nodeids
		public IDictionary<int, IList<int>> MapElementsToNodes { get; } = new Dictionary<int, IList<int>>();

		// Link to original sections and long reinforcement
		public GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection ReinforcedSection { get; set; }
		/// <summary>
		/// This property has a setter and no initializer, so it is null until assigned.
		/// </summary>
		public CrossSection3D CrossSection3D { get; set; }
	}
}

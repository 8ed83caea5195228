using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Geometry3D;
using PrideZa.BIM.Common;
using PrideZa.ConDesignProposer.Common;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Topology
{
	/// <summary>
	/// A connected member as the typology factory classifies it: the member, the axis line it is
	/// classified on (its reference line, shifted by its offsets where the factory sets it), its
	/// cross-section class and classification, its index and position in the typology and the
	/// half-axes found around it.
	/// </summary>
	public class ClassifiedBeam : ICloneable
	{
		public ClassifiedBeam(IConnectedBeam beam)
		{
			Beam = beam;
			BeamLine = beam?.ReferenceLine;
		}

		public IConnectedBeam Beam { get; }

		/// <summary>
		/// The line the member is classified on.
		/// </summary>
		public IPolyLine3D BeamLine { get; private set; }

		public IList<ISegment3D> Segments => BeamLine?.Segments;

		public CssData Classification { get; set; }

		public CssClass CssClass { get; set; }

		public int Index { get; set; }

		public int Position { get; set; }

		/// <summary>
		/// The half-axes of the member's joint class, primary (D), secondary (U1) and tertiary
		/// (U2), that the typology builds for it; the other members are matched against them in
		/// this order.
		/// </summary>
		public List<(Halfaxis, Vector3D)> D { get; set; } = new List<(Halfaxis, Vector3D)>();

		public List<(Halfaxis, Vector3D)> U1 { get; set; } = new List<(Halfaxis, Vector3D)>();

		public List<(Halfaxis, Vector3D)> U2 { get; set; } = new List<(Halfaxis, Vector3D)>();

		public List<(Halfaxis, Vector3D)> JointTopology { get; set; } = new List<(Halfaxis, Vector3D)>();

		public List<(Halfaxis, Vector3D)> AdjacentPointATopology { get; set; } = new List<(Halfaxis, Vector3D)>();

		public List<(Halfaxis, Vector3D)> AdjacentPointBTopology { get; set; } = new List<(Halfaxis, Vector3D)>();

		/// <summary>
		/// A cantilever member ends in the joint: its connection point lies at one end of its
		/// reference line (within 1e-6 of 0 or 1), where a continuous member passes through.
		/// </summary>
		public bool IsCantilever => Beam != null && (Beam.PositionOnRefLine <= 1e-6 || Beam.PositionOnRefLine >= 1.0 - 1e-6);

		/// <summary>
		/// The member as the items sorter takes it: its frame, the ends of its line and the bounds
		/// of its cross-section; its parent is this classified beam.
		/// </summary>
		public Member Member
		{
			get
			{
				IPoint3D begin = Segments?.FirstOrDefault()?.StartPoint;
				IPoint3D end = Segments?.LastOrDefault()?.EndPoint;
				Rect bounds = Beam?.CrossSection?.Bounds ?? Rect.Empty;
				return new Member(this, Beam?.LCS, begin, end, bounds);
			}
		}

		public void SetBeamLine(IPolyLine3D line)
		{
			BeamLine = line;
		}

		/// <summary>
		/// The straight axis of the classified line: through its start, pointing to its end.
		/// </summary>
		public StraightLine GetLine()
		{
			IPoint3D start = Segments.First().StartPoint;
			IPoint3D end = Segments.Last().EndPoint;
			return new StraightLine(start, GeomOperation.Subtract(end, start).GetNormalized());
		}

		public StraightLine StraightLine()
		{
			return GetLine();
		}

		public object Clone()
		{
			ClassifiedBeam copy = new ClassifiedBeam(Beam)
			{
				BeamLine = BeamLine,
				Classification = Classification,
				CssClass = CssClass,
				Index = Index,
				Position = Position,
				D = new List<(Halfaxis, Vector3D)>(D),
				U1 = new List<(Halfaxis, Vector3D)>(U1),
				U2 = new List<(Halfaxis, Vector3D)>(U2),
				JointTopology = new List<(Halfaxis, Vector3D)>(JointTopology),
				AdjacentPointATopology = new List<(Halfaxis, Vector3D)>(AdjacentPointATopology),
				AdjacentPointBTopology = new List<(Halfaxis, Vector3D)>(AdjacentPointBTopology),
			};
			return copy;
		}
	}
}

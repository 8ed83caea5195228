using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// A member connected in the joint: its cross-section, its reference line through the
	/// connection point, the plates of its cross-section and their welds, its cuts and stub.
	/// </summary>
	public class ConnectedBeam : CompoundConnectionPart, IConnectedBeam, IBeamProperties
	{
		private IBeamSegmentStub stub;

		public ConnectedBeam(ICompoundPartFactory factory)
			: base(factory)
		{
		}

		public ICrossSection CrossSection { get; set; }

		public IPoint3D ConnectionPoint { get; set; }

		public IPolyLine3D ReferenceLine { get; set; }

		/// <summary>
		/// Where the connection point lies on the reference line, 0 at its start and 1 at its end.
		/// </summary>
		public double PositionOnRefLine
		{
			get
			{
				double position = 0.0;
				if (ReferenceLine != null && ConnectionPoint != null)
				{
					GeomOperation.GetRelativePosition(ReferenceLine, ConnectionPoint, ref position, 1e-6);
				}

				return position;
			}
		}

		public double CalculatedPinPosition { get; set; }

		public IList<ICut> Cuts { get; } = new List<ICut>();

		public IBeamSegmentStub Stub => stub;

		public IList<SupportedEdge> SupportedEdges { get; set; } = new List<SupportedEdge>();

		public ICircumscribedBox BoundingBoxInLcs { get; set; }

		/// <summary>
		/// How the member's end behaves in the analysis.
		/// </summary>
		public BeamSegmentEndFlags StaticBehavior { get; set; }

		public bool IsBearingMember { get; set; }

		public string OriginalModelId { get; set; }

		public BeamType BeamType { get; set; }

		public ForcesIn ForcesIn { get; set; }

		public double ForcesAbsPosition { get; set; }

		public bool IsAutomaticLength { get; set; }

		public IList<ISolidBlock> Solids { get; set; } = new List<ISolidBlock>();

		public IList<SolidModification> ModificationSequence { get; set; } = new List<SolidModification>();

		public int SupportCode { get; set; }

		public object Parameters { get; set; }

		/// <summary>
		/// The member's axis pointing into the connection: from the far end of its reference line
		/// to the connection point.
		/// </summary>
		public StraightLine GetToConnectionDir()
		{
			IPoint3D start = ReferenceLine.Segments.First().StartPoint;
			IPoint3D end = ReferenceLine.Segments.Last().EndPoint;
			IPoint3D far = ConnectionPoint == null || start.Distance(ConnectionPoint) >= end.Distance(ConnectionPoint) ? start : end;
			IPoint3D near = far == start ? end : start;
			return new StraightLine(ConnectionPoint ?? near, GeomOperation.Subtract(near, far).GetNormalized());
		}

		public IBeamProperties GetBeamProperties()
		{
			return this;
		}

		public void SetStub(IBeamSegmentStub stub)
		{
			this.stub = stub;
		}

		/// <summary>
		/// Turns the member's reference line round, its axes with it.
		/// </summary>
		public void ResetDirection()
		{
			if (ReferenceLine != null)
			{
				var reversed = new PolyLine3D();
				foreach (var segment in ReferenceLine.Segments.Reverse())
				{
					reversed.Add(GeomOperation.Reverse(segment));
				}

				ReferenceLine = reversed;
			}

			if (LCS != null)
			{
				LCS = new Matrix44(LCS.Origin, -LCS.AxisX, -LCS.AxisY, LCS.AxisZ);
			}
		}

		public bool IsHollowSection()
		{
			return IsTube() || IsSectionOf(CrossSectionType.RolledRHS, CrossSectionType.RHSg, CrossSectionType.ColdFormedRHS,
				CrossSectionType.Steel_Rectangular_Hollow, CrossSectionType.crossSectionTubeSquare);
		}

		public bool IsTube()
		{
			return IsSectionOf(CrossSectionType.CircularHollow, CrossSectionType.RolledCHS, CrossSectionType.CHSg, CrossSectionType.ColdFormedCHS,
				CrossSectionType.CHSD_FIP, CrossSectionType.Pipe, CrossSectionType.Tube, CrossSectionType.TubeGeneral, CrossSectionType.crossSectionTube,
				CrossSectionType.crossSectionTubeElliptic);
		}

		public bool IsRod()
		{
			return IsSectionOf(CrossSectionType.Rod, CrossSectionType.Circle);
		}

		public bool IsTimberSection()
		{
			return Material is GALVENO.StructModel.Libraries.Material.IMatTimber || IsSectionOf(CrossSectionType.crossSectionWood);
		}

		public bool IsWingel()
		{
			return IsSectionOf(CrossSectionType.Angle, CrossSectionType.RolledAngle, CrossSectionType.Steel_Angle, CrossSectionType.Lg,
				CrossSectionType.LgMirrored, CrossSectionType.ColdFormedL, CrossSectionType.ColdFormedLGen, CrossSectionType.CFL,
				CrossSectionType.FabricatedAngle, CrossSectionType.WeldedL);
		}

		public bool IsU()
		{
			return IsSectionOf(CrossSectionType.RolledU, CrossSectionType.Ug, CrossSectionType.ColdFormedU, CrossSectionType.CFU,
				CrossSectionType.FabricatedU, CrossSectionType.Steel_Channel, CrossSectionType.crossSectionChannel, CrossSectionType.UCrossSection);
		}

		private bool IsSectionOf(params CrossSectionType[] types)
		{
			return CrossSection != null && types.Contains(CrossSection.CrossSectionType);
		}
	}
}

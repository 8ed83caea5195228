/*
 * Turns structural loads into solver loads on the connection's finite-element model, using the
 * shared structure and analysisModel fields. Surface loads are matched to a plate, and then to
 * that plate's FEM elements by plate name, and handed to the generator. A line load on a connected
 * beam that is a hollow section, or that lies on all borders, goes to the generator as a line load
 * on the FEM elements of one beam part. Any other line load is reduced to one resultant force,
 * which is split evenly into nodal forces added straight to the load case.
 */
using AnalysisModel;
using AnalysisModel.StrucureModelContainment;
using AnalysisModelCreator;
using AnalysisModelCreatorConnection;
using GALVENO;
using CI.Geometry3D;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using SyneLin.Connections.Model;
using SyneLin.Connections.Structure;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.AnalysisModelCreatorStructure
{
	public partial class StructureAnalysisDispatcher
	{
		/// <summary>
		/// Collects every element whose start and end points both lie on the segment, within a
		/// tolerance of 0.0001. The list is empty when nothing matches.
		/// </summary>
		private IList<IElement1D> GetElem1Ds(ISegment3D sg)
		{
			IList<IElement1D> elements = new List<IElement1D>();
			foreach (IMemberInSubstructureModel memberInSubstructure in structure.MembersInSubstructure)
			{
				foreach (IMember1D member1D in memberInSubstructure.MemberAsPart.DesignMember.Members1D)
				{
					foreach (IElement1D element in member1D.Elements1D)
					{
						double min = 0.0;
						if (sg.IsPointOnSegment(element.GetLine().GetStart(), ref min, 0.0001, 0.0001, false) && sg.IsPointOnSegment(element.GetLine().GetEnd(), ref min, 0.0001, 0.0001, false))
						{
							elements.Add(element);
						}
					}
				}
			}
			return elements;
		}

		/// <summary>
		/// The == comparison is on interface types, so it is a reference comparison. Only an
		/// element that returns this same segment object matches. Returns the first match, or null.
		/// </summary>
		private IElement1D GetElem1D(ISegment3D sg)
		{
			foreach (IMemberInSubstructureModel memberInSubstructure in structure.MembersInSubstructure)
			{
				foreach (IMember1D member1D in memberInSubstructure.MemberAsPart.DesignMember.Members1D)
				{
					foreach (IElement1D element in member1D.Elements1D)
					{
						if (element.GetLine() == sg)
						{
							return element;
						}
					}
				}
			}
			return null;
		}

		private void UpdateLoad(ConnectionAnalysisDispatch generator, SolverLoadCase analysisLoadCase, IList<ILoadOnSurface> loadCaseLoadsOnSurface)
		{
			foreach (ILoadOnSurface surfaceLoad in loadCaseLoadsOnSurface)
			{
				IPlate plate = GetPlate(surfaceLoad.Surface);
				// A load is skipped when its surface has no plate, or when the plate's name has no
				// entry in the FEM dictionary.
				if (plate != null && analysisModel.GetFemesAsDictionary().TryGetValue(plate.Name, out IList<IFemElement2D> femElems))
				{
					IList<IPoint3D> loadPoints = AnalysisModelCreatorExtensions.GetLoadPoints(femElems, analysisModel);
					generator.CreateLoadPlate(surfaceLoad, analysisLoadCase, femElems, loadPoints, analysisModel);
				}
			}
		}

		private void UpdateLoad(ConnectionAnalysisDispatch generator, SolverLoadCase analysisLoadCase, IList<ILoadOnLine> loadCaseLoadsOnLine)
		{
			foreach (ILoadOnLine lineLoad in loadCaseLoadsOnLine)
			{
				// LoadBeam takes precedence, and Element1D is used only when it is null. Loads
				// that resolve to no connected beam are dropped.
				IConnectedBeam connectedBeam = GetBeam(lineLoad.LoadBeam ?? lineLoad.Element1D);
				if (connectedBeam != null)
				{
					if (connectedBeam.IsHollowSection() || lineLoad.Position == Border.All)
					{
						UpdateLoadMember(generator, analysisLoadCase, connectedBeam, lineLoad);
					}
					else
					{
						UpdateLoadHollow(generator, analysisLoadCase, connectedBeam, lineLoad);
					}
				}
			}
		}

		private void UpdateLoadMember(ConnectionAnalysisDispatch generator, SolverLoadCase analysisLoadCase, IConnectedBeam beam, ILoadOnLine loadLine)
		{
			ConnectionPartType beamPart = GetBeamPart(loadLine);
			IList<IFemElement2D> beamFemElements = new List<IFemElement2D>();
			AddBeamMembers(beam, beamFemElements, beamPart);
			IPlate plateFromConnectedBeam = GetPlateFromConnectedBeam(beam, beamPart);
			IList<IFemElement2D> loadedElements = new List<IFemElement2D>();
			loadedElements.AddRange(beamFemElements);
			IList<int> femIds = GetFemIds(loadedElements);
			IList<IPoint3D> loadPoints = GetLoadPointsByFemIds(femIds, analysisModel);
			// With no load points, nothing is sent to the generator for this load.
			if (loadPoints != null && loadPoints.Any())
			{
				IList<ILoadOnLine> loadLines = new List<ILoadOnLine>(1);
				loadLines.Add(loadLine);
				generator.CreateLoadLines(loadLines, analysisLoadCase, beamFemElements, loadPoints, plateFromConnectedBeam.Id);
			}
		}

		private ConnectionPartType GetBeamPart(ILoadOnLine loadLine)
		{
			// Top is tested first, so a position carrying both Top and Bottom maps to Top. A
			// position with neither maps to Web.
			if (loadLine.Position.HasFlag(Border.Top))
			{
				return ConnectionPartType.Top;
			}
			if (loadLine.Position.HasFlag(Border.Bottom))
			{
				return ConnectionPartType.Bottom;
			}
			return ConnectionPartType.Web;
		}

		private void UpdateLoadHollow(ConnectionAnalysisDispatch generator, SolverLoadCase analysisLoadCase, IConnectedBeam beam, ILoadOnLine loadLine)
		{
			IList<IFemElement2D> beamFemElements = new List<IFemElement2D>();
			AddBeamMembers(beam, beamFemElements, loadLine);
			IMatrix44 matrix = beam.GetMatrix();
			if (loadLine.Direction == LoadDirection.LEN_Z_L)
			{
				// Only the matrix used to turn the resultant is replaced. The points below are
				// still mapped with the beam's own matrix.
				matrix = GeometryHelper.GetSwitchedZMatrix();
			}
			IPoint3D loadStart = loadLine.Element1D.GetPointOnElement(loadLine.LineBegin);
			IPoint3D loadEnd = loadLine.Element1D.GetPointOnElement(loadLine.LineEnd);
			IPoint3D beamStart = beam.Geometry.Segments.FirstOrDefault().GetStart();
			IPoint3D beamEnd = beam.Geometry.Segments.Last().GetEnd();
			IPoint3D begin = beam.GetMatrix().MultiplyPoint(loadStart);
			IPoint3D end = beam.GetMatrix().MultiplyPoint(loadEnd);
			IPoint3D beg = beam.GetMatrix().MultiplyPoint(beamStart);
			IPoint3D endPt = beam.GetMatrix().MultiplyPoint(beamEnd);
			// Clips the load to the beam along local X. For a load from X=2 to X=6 on a beam from
			// X=0 to X=5, the clipped range is 2..5.
			IPoint3D clippedBegin = GlobalBegin(beg, begin, end);
			IPoint3D clippedEnd = GlobalEnd(endPt, begin, end);
			// The length is the 3D distance between the clipped points, not only their X
			// difference.
			double loadLength = clippedBegin.DistTo(clippedEnd);
			// This is the trapezoid area of a linearly varying load. For end values Z=-2 and -4
			// over length 3, resultantZ = (-2 + -4) * 3 * 0.5 = -9.
			double resultantX = (loadLine.LoadForce.X + loadLine.LoadForce2.X) * loadLength * 0.5;
			double resultantY = (loadLine.LoadForce.Y + loadLine.LoadForce2.Y) * loadLength * 0.5;
			double resultantZ = (loadLine.LoadForce.Z + loadLine.LoadForce2.Z) * loadLength * 0.5;
			Vector3D v = new Vector3D(resultantX, resultantY, resultantZ);
			Vector3D transformedResultant = matrix.Transform(v);
			AddImpuls(beamFemElements, transformedResultant.X, transformedResultant.Y, transformedResultant.Z, analysisLoadCase);
		}

		/// <summary>
		/// Orders the two load points by X, then returns whichever lies at the smaller X: the beam
		/// end or the load's far end.
		/// </summary>
		private IPoint3D GlobalEnd(IPoint3D lep, IPoint3D lbeg, IPoint3D lend)
		{
			if (lbeg.X > lend.X)
			{
				IPoint3D formerBegin = lbeg;
				lbeg = lend;
				lend = formerBegin;
			}
			if (lep.X < lend.X)
			{
				return lep;
			}
			return lend;
		}

		/// <summary>
		/// Orders the two load points by X, then returns whichever lies at the larger X: the beam
		/// start or the load's near end.
		/// </summary>
		private IPoint3D GlobalBegin(IPoint3D lsp, IPoint3D lbeg, IPoint3D lend)
		{
			if (lbeg.X > lend.X)
			{
				IPoint3D formerBegin = lbeg;
				lbeg = lend;
				lend = formerBegin;
			}
			if (lsp.X < lbeg.X)
			{
				return lbeg;
			}
			return lsp;
		}

		private void AddImpuls(IList<IFemElement2D> femElems, double impulsX, double impulsY, double impulsZ, SolverLoadCase analysisLoadCase)
		{
			IList<int> femIds = GetFemIds(femElems);
			// Nothing is added when there are no nodes, which also keeps the division below from
			// being by zero.
			if (!femIds.Any())
			{
				return;
			}
			// A force whose components are all within 0.001 of zero adds no loads.
			if (impulsX.IsEqual(0.0, 0.001) && impulsY.IsEqual(0.0, 0.001) && impulsZ.IsEqual(0.0, 0.001))
			{
				return;
			}
			// Splits the force equally over the nodes. For example, -9 over 3 nodes gives -3 at
			// each node.
			double nodeImpulsX = impulsX / femIds.Count;
			double nodeImpulsY = impulsY / femIds.Count;
			double nodeImpulsZ = impulsZ / femIds.Count;
			foreach (int femId in femIds)
			{
				ForceInNode analysisLoad = new ForceInNode();
				analysisLoad.IMPULSE1 = nodeImpulsX;
				analysisLoad.IMPULSE2 = nodeImpulsY;
				analysisLoad.IMPULSE3 = nodeImpulsZ;
				analysisLoad.NODEID = femId;
				analysisLoad.LOADCASE = analysisLoadCase.Id;
				// Each nodal force carries the load case id and is appended to that load case's
				// own list.
				analysisLoadCase.Loads.Add(analysisLoad);
			}
		}
	}
}

/*
 * Turns a joint picked in a Revit model, read through its Advance Steel objects, into an
 * open-model structure: nodes, members, sections and materials, plus one ConnectionData holding
 * the joint's beams, plates, folded plates, bolt and anchor grids, welds and cuts. Revit load
 * cases, combinations and line-graph internal forces go into the same model and a result object.
 * Starting a new model clears the node, material and section caches; AddConnectionToOpenModel then
 * adds beams, connected items and cuts in that order, because later steps read the last connection
 * and the beams, plates and welds gathered in connectionDescriptor. AddLoadCases must come before
 * AddCombinations and result reading, and results also need the document that
 * AddConnectionToOpenModel stores. Lengths arrive in millimetres (Revit curves in feet) and are
 * written in metres.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.CADLink.Database;
using Autodesk.AdvanceSteel.ConstructionTypes;
using Autodesk.AdvanceSteel.DotNetRoots.DatabaseAccess;
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AdvanceSteel.Modelling;
using Autodesk.AdvanceSteel.Profiles;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ResultsBuilder;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Result;
using PrideZa.LinkTools;
using PrideZa.Plugin;
using PrideZa.Revit;
using static PrideZa.AdvanceSteel.DoubleExtension;
using IOM = SyneLin.OpenModel;
using Material = SyneLin.OpenModel.Material.Material;
using Plate = Autodesk.AdvanceSteel.Modelling.Plate;
using Element = Autodesk.Revit.DB.Element;
using LoadCase = Autodesk.Revit.DB.Structure.LoadCase;
using LoadCaseCategory = Autodesk.Revit.DB.Structure.LoadCaseCategory;


namespace PrideZa.RevitPlugin
{
	/// <summary>
	/// One instance keeps its id counters and connectionDescriptor across calls; starting a new
	/// model clears only the node, material and section caches.
	/// </summary>
	public class RevitToIOM
	{
		#region Class members

		/// <summary>
		/// Pairs an exported cross-section with the Advance Steel beam it was first built from;
		/// RevitToIOM_CSS2 caches one per profile run name, so every later beam with that profile
		/// reuses it.
		/// </summary>
		public class CSSRevitParameter
		{
			public CSSRevitParameter()
			{
				// An empty parametric section fills the property until RevitToIOM_CSS2 replaces it
				// with the one built by GetCrossSection.
				CrossSectionParameter = new IOM.CrossSection.CrossSectionParameter();
			}

			public IOM.CrossSection.CrossSection CrossSectionParameter { get; set; }

			public Beam Beam { get; set; }
		}


		/// <summary>
		/// Counters for anchor grid, bolt grid, section and material ids start at 1 and grow with
		/// each object made. Starting a new model does not reset them, so ids keep rising across
		/// models built by the same instance. Section and material ids are replaced by
		/// TableCrossSection and TableMaterials when those tables are set.
		/// </summary>
		internal int anchorId = 1;
		internal int beamId = 1;
		internal int boltId = 1;
		private int CssId = 1;
		private int MaterialId = 1;
		#endregion

		/// <summary>
		/// Converts an anchor pattern into an AnchorGrid and appends it to the model's last
		/// connection, so a connection must already exist (AddBeams2 makes one). Sizes fall back to
		/// other catalogue values when the primary one is not positive, the grid frame is turned,
		/// and an isolated footing found among the anchor's drivers becomes its concrete block.
		/// </summary>
		public void AddAnchor(OpenModel openModel, AnchorPattern anchor)
		{
			AnchorGrid boltGrid = new AnchorGrid() { Id = anchorId++ };
			boltGrid.ConnectedPartIds = new List<string>();

			boltGrid.Diameter = anchor.ScrewDiameter * 0.001; // to m
			// The head diameter falls back to MaxTopDiameter when BoltHeadDiameter is zero or
			// negative, and the nut thickness below does the same; values are millimetres scaled
			// to metres, so 30 mm becomes 0.03.
			boltGrid.HeadDiameter = 0.001 * (anchor.BoltHeadDiameter > 0 ? anchor.BoltHeadDiameter : anchor.MaxTopDiameter);  // to m
			boltGrid.DiagonalHeadDiameter = 0.001 * (anchor.BoltHeadDiameter > 0 ? anchor.BoltHeadDiameter : anchor.MaxTopDiameter);  // ! incorrect !
			// Without a head height the shank diameter stands in: a 20 mm anchor gets a 0.02 m
			// head.
			boltGrid.HeadHeight = 0.001 * (anchor.BoltHeadHeight > 0 ? anchor.BoltHeadHeight : anchor.ScrewDiameter);  // to m
			// The bore hole is the shank plus the hole tolerance, e.g. 20 + 2 = 22 mm, written as
			// 0.022 m.
			boltGrid.BoreHole = 0.001 * (anchor.ScrewDiameter + anchor.HoleTolerance);  // to m
			// The tensile stress area comes from the joint calculation singleton, given the bolt
			// type's name and the unscaled diameter in millimetres.
			boltGrid.TensileStressArea = AstorJointsCalculation.Instance.getBoltTensileStressArea(anchor.ScrewBoltType.ToString(), anchor.ScrewDiameter, true);
			boltGrid.NutThickness = 0.001 * (anchor.NutHeight > 0 ? anchor.NutHeight : anchor.MaxTopDiameter); // to m
			boltGrid.AnchorLen = anchor.ScrewLength * 0.001; // to m
			boltGrid.Material = anchor.Material;// for analytical bar
			boltGrid.Standard = anchor.Standard;

			// These three checks run in order so the head ends up wider than the shank and the
			// diagonal wider than the head. Example: a 20 mm shank with no head diameter and a 16
			// mm top diameter gives head 0.016 < 0.020, so the head becomes 0.025; the diagonal
			// 0.016 is not above 0.025, so it becomes 0.03125.
			if(boltGrid.Diameter.IsGreater(boltGrid.HeadDiameter))
			{
				boltGrid.HeadDiameter = boltGrid.Diameter * 1.25;
			}
			// Catches a head exactly as wide as the shank; a head that was narrower is already
			// 1.25 times the shank after the check above and does not pass here.
			if (boltGrid.Diameter.IsEqual(boltGrid.HeadDiameter))
			{
				boltGrid.HeadDiameter = boltGrid.HeadDiameter * 1.25;
			}
			if (boltGrid.HeadDiameter.IsGreaterOrEqual(boltGrid.DiagonalHeadDiameter))
			{
				boltGrid.DiagonalHeadDiameter = boltGrid.HeadDiameter * 1.25;
			}

			Point3d origin;
			Vector3d axis_x, axis_y, axis_z;
			anchor.CS.GetCoordSystem(out origin, out axis_x, out axis_y, out axis_z);
			// Negating y and z while keeping x turns the frame half round about its x axis and
			// keeps it right-handed.
			axis_y = axis_y.Negate();
			axis_z = axis_z.Negate();

			// Origin and bolt positions are scaled from millimetres to metres; the axes are unit
			// vectors and are copied as they are.
			boltGrid.Origin = new Point3D { X = origin.x *0.001, Y = origin.y* 0.001, Z=origin.z* 0.001 };
			boltGrid.AxisX = new Vector3D { X = axis_x.x, Y = axis_x.y, Z = axis_x.z };
			boltGrid.AxisY = new Vector3D { X = axis_y.x, Y = axis_y.y, Z = axis_y.z };
			boltGrid.AxisZ = new Vector3D { X = axis_z.x, Y = axis_z.y, Z = axis_z.z };

			Point3d[] boltPositions;
			// Positions is created on the first midpoint, so a pattern with no midpoints leaves it
			// null.
			anchor.GetMidpoints(out boltPositions);
			foreach (Point3d boltPosition in boltPositions)
			{
				if (boltGrid.Positions == null)
					boltGrid.Positions = new List<Point3D>();

				boltGrid.Positions.Add(new Point3D { X = boltPosition.x * 0.001, Y = boltPosition.y * 0.001, Z = boltPosition.z * 0.001 });
			}

			IEnumerable<ObjectId> conObjects;
			// Each connected part is named as the other exporters name it: a plate by its ASId
			// followed by its Handle, as AddPlate writes PlateData.OriginalModelId, any other part
			// by its ASId alone.
			anchor.GetConnectedObjects(out conObjects, anchor.AssemblyLocation);
			foreach (ObjectId objectId in conObjects)
			{
				FilerObject filerObject = FilerObject.GetFilerObjectByHandle(objectId.Handle);
				string partId = filerObject.ASId.ToString();
				if (filerObject is Plate)
					partId = ((Plate)filerObject).ASId + ((Plate)filerObject).Handle;

				if (boltGrid.ConnectedPartIds == null)
					boltGrid.ConnectedPartIds = new List<string>();
				boltGrid.ConnectedPartIds.Add(partId);
			}

			// only 1 footing is supported at the moment
			// concrete footing for the bolt
			FootingIsolated footing = null;
			// The footing is looked for among the drivers of the anchor's user construction
			// object; when several drivers are isolated footings, the last one read is kept.
			if (anchor.HasDrivingPassiveConstructionObject)
			{
				if (anchor.DrivingPassiveConstructionObject is UserAutoConstructionObject obj)
				{
					foreach (ObjectId objId in obj.Drivers)
					{
						FilerObject driver = DatabaseManager.Open(objId);
						if (driver.Type() == FilerObject.eObjectType.kIsolatedFooting)
						{
							footing = driver as FootingIsolated;
						}
					}
				}
			}
			if(footing != null)
			{
				// The footing's material is found or added through GetConceteMaterial, and its
				// thickness, length and width become the block's height, length and width in
				// metres.
				var material = GetConceteMaterial(openModel, footing.Material);
				boltGrid.ConcreteBlock = new ConcreteBlock
				{
					Material = material.Name,
					Height = footing.Thickness * 0.001,
					Lenght = footing.Length * 0.001,
					Width = footing.Width * 0.001
				};
			}

			// The grid goes to the last connection in the list, the one AddBeams2 created for the
			// current joint.
			if (openModel.Connections[openModel.Connections.Count - 1].AnchorGrids == null)
				openModel.Connections[openModel.Connections.Count - 1].AnchorGrids = new List<AnchorGrid>();
			openModel.Connections[openModel.Connections.Count - 1].AnchorGrids.Add(boltGrid);
		}

		/// <summary>
		/// Exports one picked beam of the joint: its end nodes, segment, element and member, its
		/// ConnectedMember entry on the connection point and its BeamData in the last connection.
		/// selectedBeams pairs each Revit element id with the beam's ASId and the Revit element,
		/// which gives the analytical curve and location line used to orient the member. Notches
		/// and shortenings at the joint's end are kept for AddCutBeamByBeams.
		/// </summary>
		public void AddBeam(OpenModel openModel, Beam beam, ConnectionPoint connection, List<Tuple<Autodesk.Revit.DB.ElementId, long, Element>> selectedBeams, bool isAdded=false)
		{
			// Beams sharing a profile run name share one section object, cached by
			// RevitToIOM_CSS2.
			var crossSectionParametr = RevitToIOM_CSS2(ref openModel, beam);

			ProfileType profileType = ProfilesManager.GetProfileType(new ProfileName(beam.ProfName));
			// The member id is keyed on the beam's ASId text, so the same beam keeps the same id
			// across joints; FormatLinearResultsOutput keys forces on the same table with the same
			// ASId, which puts them on this member.
			Member1D item_openBeam = new Member1D() { Id = ConversionMemberIdTable.GetPointId(beam.ASId.ToString()) };  //get id from conversiontable
			string title = "B" + item_openBeam.Id;

			// Polyline, segment and element all take the member's id, which the removals below
			// rely on.
			PolyLine3D item_polyBeam = new PolyLine3D() { Id = item_openBeam.Id };
			LineSegment3D item_lineSegment3d = new LineSegment3D() { Id = item_openBeam.Id };

			Element revitElem = null;

			// The last tuple with this ASId wins; with none, revitElem stays null and the Advance
			// Steel geometry alone decides the orientation.
			foreach(var tuple in selectedBeams)
			{
				if (tuple.Item2 == beam.ASId)
					revitElem = tuple.Item3;
			}

			Autodesk.Revit.DB.FamilyInstance beamRevit = revitElem as Autodesk.Revit.DB.FamilyInstance;
			// The null-conditional call leaves analyticalModel null when the element is missing or
			// not a family instance.
			var analyticalModel = beamRevit?.GetAnalyticalModel();

			XYZ p1 = null;
			XYZ p2 = null;
			Point3d p_xyz_a = null, p_xyz_b = null;
			if (analyticalModel != null)
			{
				var curve = analyticalModel.GetCurve();
				if (curve != null)
				{
					p1 = curve.GetEndPoint(0);
					// Revit coordinates are in feet: dividing by unIn gives metres and by
					// CssUnitScale millimetres, so 3.28083989501312 ft becomes 1 m, then 1000 mm.
					p_xyz_a = new Point3d() { x = p1.X / unIn / CssUnitScale, y = p1.Y / unIn / CssUnitScale, z = p1.Z / unIn / CssUnitScale }; // mm
					p2 = curve.GetEndPoint(1);
					p_xyz_b = new Point3d() { x = p2.X / unIn / CssUnitScale, y = p2.Y / unIn / CssUnitScale, z = p2.Z / unIn / CssUnitScale }; // mm
				}
			}

			// Advance Steel end points are in millimetres, like the converted analytical points
			// they are compared with.
			Point3d point3d_beg = beam.GetPointAtStart();
			Point3d point3d_end = beam.GetPointAtEnd();
			// The analytical end points only choose the direction; the nodes are always placed at
			// the Advance Steel start and end. When analytical end 0 is nearer the Advance Steel
			// start than end 1 is, and farther from the Advance Steel end than end 1 is, the order
			// start to end is kept; every other case, an ambiguous one included, is drawn end to
			// start.
			if (p_xyz_a == null || p_xyz_b == null)
			{
				p_xyz_a = point3d_beg;
				p_xyz_b = point3d_end;
			}
			else if (p_xyz_a.DistanceTo(point3d_beg) < p_xyz_b.DistanceTo(point3d_beg) &&
				p_xyz_a.DistanceTo(point3d_end) > p_xyz_b.DistanceTo(point3d_end))
			{
				p_xyz_a = point3d_beg;
				p_xyz_b = point3d_end;
			}
			else
			{
				p_xyz_a = point3d_end;
				p_xyz_b = point3d_beg;
			}

			// One id stands for one member: a copy of this beam that an earlier joint of the same
			// pick made as its added member (drawn end to start, without results) gives way to the
			// joint's own member.
			openModel.Member1D.RemoveAll(m => m.Id == item_openBeam.Id);
			openModel.Element1D.RemoveAll(e => e.Id == item_openBeam.Id);
			openModel.LineSegment3D.RemoveAll(l => l.Id == item_openBeam.Id);
			openModel.PolyLine3D.RemoveAll(l => l.Id == item_openBeam.Id);
			openModel.PolyLine3D.Add(item_polyBeam);
			openModel.LineSegment3D.Add(item_lineSegment3d);

			// AddNodeToOpenModel2 takes millimetres and reuses a node already within 1 mm of the
			// point, so members meeting at a point share a node.
			Point3D pBegIn = AddNodeToOpenModel2(p_xyz_a, openModel, -1);
			Point3D pEndIn = AddNodeToOpenModel2(p_xyz_b, openModel, -1);

			item_lineSegment3d.StartPoint = new ReferenceElement(pBegIn);
			item_lineSegment3d.EndPoint = new ReferenceElement(pEndIn);

			item_polyBeam.Segments.Add(new ReferenceElement(item_lineSegment3d));


			// The element is named after the member, e.g. member 12 gives element EB12.
			Element1D element1D_beam = new Element1D() { Id = item_openBeam.Id, Name = "E" + title, Segment = new ReferenceElement(item_lineSegment3d) };

			// Looks up the joint's node by the id the connection refers to; when several share it
			// the last wins, and with no match pointOfConnection stays a new Point3D.
			Point3D pointOfConnection = new Point3D();
			foreach (Point3D p in openModel.Point3D)
			{
				if (p.Id == connection.Node.Id)
				{
					pointOfConnection = p;
				}
			}

			// The node is in metres; dividing by CssUnitScale brings it back to millimetres to
			// compare with the beam's ends.
			Point3d point = new Point3d(pointOfConnection.X / CssUnitScale, pointOfConnection.Y / CssUnitScale, pointOfConnection.Z / CssUnitScale);
			double distBeg = (beam.GetPointAtStart() - point).GetLength();
			double distEnd = (beam.GetPointAtEnd() - point).GetLength();
			double width = profileType.GetGeometricalData(ProfileType.eCommonData.kWidth);
			double height = profileType.GetGeometricalData(ProfileType.eCommonData.kHeight);
			bool isContinuous = false;
			// The beam counts as running through the joint when the node is more than three
			// profile widths and three heights from both ends. Example: a 200 × 400 mm profile
			// needs the node more than 1200 mm from each end.
			if (distBeg > 3 * width && distBeg > 3 * height && distEnd > 3 * width && distEnd > 3 * height)
			{
				isContinuous = true;
			}

			// beam.Offsets are millimetres scaled to metres; the same offset goes to both ends, x
			// as the Y eccentricity and y as the Z eccentricity. A zero offset leaves the
			// eccentricities at their defaults.
			Vector2d offset = CssUnitScale * beam.Offsets;
			if (!offset.GetLength().IsZero())
			{
				element1D_beam.EccentricityBeginY = offset.x;
				element1D_beam.EccentricityEndY = offset.x;

				element1D_beam.EccentricityBeginZ = offset.y;
				element1D_beam.EccentricityEndZ = offset.y;
			}
			element1D_beam.CrossSectionBegin = new ReferenceElement(crossSectionParametr.CrossSectionParameter);
			element1D_beam.CrossSectionEnd = new ReferenceElement(crossSectionParametr.CrossSectionParameter);

			Point3d origin;
			Vector3d axis_x, axis_y, axis_z;
			beam.CS.GetCoordSystem(out origin, out axis_x, out axis_y, out axis_z);

			// The roll angle is copied unchanged from the Advance Steel beam.
			element1D_beam.RotationRx = beam.Angle;

			int offsetSign = 1;
			// When the Revit line direction differs from the Advance Steel x axis, the member is
			// made to follow the Revit direction. A symmetric profile turns its x and y axes half
			// round about z and flips its Y eccentricity, keeping offsetSign at -1 for the
			// reference offset below. A non-symmetric profile keeps its axes and swaps the
			// segment's end nodes instead; FormatLinearResultsOutput makes the same test to
			// reverse the stations of such a member.
			if (beamRevit?.Location is Autodesk.Revit.DB.LocationCurve lc)
			{
				if (lc.Curve is Autodesk.Revit.DB.Line line)
				{
					if (!axis_x.IsEqualTo(new Vector3d() { x = line.Direction.X, y = line.Direction.Y, z = line.Direction.Z }))
					{
						if (profileType.IsSymmetric)
						{
							axis_x = axis_x.Negate();
							axis_y = axis_y.Negate();
							offsetSign = -1;
							element1D_beam.EccentricityBeginY *= offsetSign;
							element1D_beam.EccentricityEndY *= offsetSign;
						}
						else
						{
							var start = new Point3D();
							start.X = pEndIn.X;
							start.Y = pEndIn.Y;
							start.Z = pEndIn.Z;
							item_lineSegment3d.StartPoint = new ReferenceElement(pEndIn);
							item_lineSegment3d.EndPoint = new ReferenceElement(pBegIn);
						}
					}
				}
			}

			// The local frame is copied from the Advance Steel axes as turned above; swapping the
			// segment's end nodes does not change it.
			item_lineSegment3d.LocalCoordinateSystem = new CoordSystemByVector()
			{
				VecX = new Vector3D()
				{
					X = axis_x.x,
					Y = axis_x.y,
					Z = axis_x.z
				},
				VecY = new Vector3D()
				{
					X = axis_y.x,
					Y = axis_y.y,
					Z = axis_y.z
				},
				VecZ = new Vector3D()
				{
					X = axis_z.x,
					Y = axis_z.y,
					Z = axis_z.z
				},
			};

			// The Advance Steel vectors are disposed once their components are copied.
			axis_x.Dispose();
			axis_y.Dispose();
			axis_z.Dispose();

			Vector3d offsets;
			// The profile's offset for the beam's reference axis, in millimetres, is turned into
			// extra eccentricity on top of beam.Offsets.
			profileType.GetRefOffset(beam.RefAxis, out offsets);
			if (!offsets.GetLength().IsZero())
			{
				// mirror is 1 for a mirrored section and -1 otherwise. Example: a 100 mm x offset
				// on an unmirrored beam with offsetSign 1 gives offset_y = 0.001 × 100 × -1 = -0.1
				// m.
				int mirror = (beam.CrossSectionMirrored) ? 1 : -1;
				double offset_y = 0.001 * offsets.x * mirror * offsetSign;
				double offset_z = 0.001 * offsets.y * mirror;
				var css = crossSectionParametr.CrossSectionParameter as IOM.CrossSection.CrossSectionParameter;
				// For an ISymm section both offsets grow by half of themselves times mirror, then
				// by an eighth of the tf parameter. Example: offset_y = -0.1 with mirror -1 gives
				// -0.1 + 0.05 = -0.05, and tf / 8 is added to that.
				if (css != null && css.CrossSectionType == IOM.CrossSection.CrossSectionType.ISymm)
				{
					offset_y += offset_y * 0.5 * mirror;
					offset_z += offset_z * 0.5 * mirror;
					var parameterD = css.Parameters.Find(x => x.Name == "tf") as IOM.CrossSection.ParameterDouble;
					if (parameterD != null)
					{
						offset_y += (parameterD.Value / 8);
						offset_z += (parameterD.Value / 8);
					}
				}
				var css2 = crossSectionParametr.CrossSectionParameter as IOM.CrossSection.CrossSectionParameter;
				// For an IUnSymm section only a mirrored beam is changed: its Y offset grows by
				// half and its Z offset changes sign.
				if (css2 != null && css2.CrossSectionType == IOM.CrossSection.CrossSectionType.IUnSymm)
				{
					if (mirror > 0)
					{
						offset_y += offset_y * 0.5 * mirror;
						offset_z = -offset_z * mirror;
					}

				}
				// Both ends get the same reference offset, added to any eccentricity set from
				// beam.Offsets.
				element1D_beam.EccentricityBeginY += offset_y;
				element1D_beam.EccentricityEndY += offset_y;
				element1D_beam.EccentricityBeginZ += offset_z;
				element1D_beam.EccentricityEndZ += offset_z;
			}
			element1D_beam.CrossSectionBegin = new ReferenceElement(crossSectionParametr.CrossSectionParameter);
			element1D_beam.CrossSectionEnd = new ReferenceElement(crossSectionParametr.CrossSectionParameter);

			// Element, member and the member's element reference are added once all eccentricities
			// are final.
			openModel.Element1D.Add(element1D_beam);
			item_openBeam.Elements1D.Add(new ReferenceElement(element1D_beam));
			openModel.Member1D.Add(item_openBeam);

			// The ConnectedMember shares the member's id and carries the continuity found above.
			if (connection != null)
			{
				//find connected beam that I will appended to this connection
				ConnectedMember connectedBeam = new ConnectedMember()
				{
					Id = item_openBeam.Id,
					MemberId = new ReferenceElement(item_openBeam),
					IsContinuous = isContinuous
				};
				connection.ConnectedMembers.Add(connectedBeam);
			}

			// BeamData uses the member id; OriginalModelId, the ASId text, is how
			// AddConnedtedItems, AddCutBeamByBeam and ExistCutBeamByBeam find this beam again.
			BeamData cBeam = new BeamData()
			{
				Id = item_openBeam.Id,
				OriginalModelId = beam.ASId.ToString(),
				IsAdded = isAdded,
				MirrorY = false,
				RefLineInCenterOfGravity = true,
				AutoAddCutByWorkplane = true

			};

			// A connection is created only if none exists; normally AddBeams2 has added one for
			// this joint, and the beam goes to the last in the list.
			if (openModel.Connections.Count == 0)
			{
				openModel.Connections.Add(new ConnectionData());
			}
			if (openModel.Connections[openModel.Connections.Count - 1].Beams == null)
				openModel.Connections[openModel.Connections.Count - 1].Beams = new List<BeamData>();
			openModel.Connections[openModel.Connections.Count - 1].Beams.Add(cBeam);

			var notches = beam.GetFeatures(true); // multicontour notches, cope, beamCut

			List<BeamMultiContourNotch> beamMultiContourNotch = new List<BeamMultiContourNotch>();

			// determinate situatuon beam -> beam node
			Point3d sBeg = beam.GetPointAtStart();
			Point3d sEnd = beam.GetPointAtEnd();
			Point3d sPoint = new Point3d(0, 0, 0);
			// semirigon connection
			foreach (Point3D p in openModel.Point3D)
			{
				if (p.Id == connection.Node.Id)
				{
					sPoint = new Point3d(p.X / CssUnitScale, p.Y / CssUnitScale, p.Z / CssUnitScale);
					break;
				}
			}
			// Picks the beam end nearer the joint node. dBeg holds the distance to the end and
			// dEnd the distance to the start; when the end is farther, the start (kEndA) is near,
			// otherwise kEndB, ties included. Example: a node at the start, 0 mm from it and 5000
			// mm from the end, gives kEndA.
			double dBeg = sPoint.DistanceTo(sEnd);
			double dEnd = sPoint.DistanceTo(sBeg);
			Beam.eEnd begIsNear = Beam.eEnd.kEndB;
			if (dBeg.IsGreater(dEnd))
			{
				begIsNear = Beam.eEnd.kEndA;
			}
			// Each feature is kept only at the joint's end: a multi-contour notch whose origin
			// lies nearer that end by the same test, or a shortening whose End is that end.
			foreach (ObjectId id in notches)
			{
				FilerObject feature = FilerObject.GetFilerObjectByHandle(id.Handle);
				if (feature != null && feature.IsKindOf(FilerObject.eObjectType.kMultiContourNotch))
				{
					BeamMultiContourNotch notch = feature as BeamMultiContourNotch;
					//  for notch get distance from beam position
					notch.CS.GetCoordSystem(out Point3d origin_, out Vector3d axis_x_, out Vector3d axis_y_, out Vector3d axis_z_);
					double distA = origin_.DistanceTo(sEnd);
					double distB = origin_.DistanceTo(sBeg);
					Beam.eEnd end_ = Beam.eEnd.kEndB;
					if (distA.IsGreater(distB))
					{
						end_ = Beam.eEnd.kEndA;
					}
					if (begIsNear == end_)
					{
						beamMultiContourNotch.Add(notch);
					}
				}
				// A shortening at the joint end becomes a cut plane on this beam's BeamData.
				if (feature != null && feature.IsKindOf(FilerObject.eObjectType.kBeamShortening))
				{
					BeamShortening shortening = feature as BeamShortening;
					if (begIsNear == shortening.End)
						AddCut(cBeam, shortening);
				}
			}
			// Notches are stored by ASId for AddCutBeamByBeams, and the beam itself goes to
			// connectionDescriptor.Beams, where that step finds the cutting and modified beams.
			if (beamMultiContourNotch.Count > 0)
				connectionDescriptor.BeamMultiContourNotches.Add(beam.ASId, beamMultiContourNotch);
			connectionDescriptor.Beams.Add(beam);
		}

		/// <summary>
		/// Exports a beam that the joint's connected objects bring in without it being picked. It
		/// builds the same objects as AddBeam but draws the member from the Advance Steel end to
		/// its start, needs no Revit element, sets no continuity and no ConnectedMember, and takes
		/// every shortening whatever its end. Its BeamData is marked IsAdded with AddedMember set,
		/// so result reading gives it zero forces unless an earlier joint gave its member results.
		/// </summary>
		public void AddAddedBeam(OpenModel openModel, Beam beam, ConnectionPoint connection)
		{
			var crossSectionParametr = RevitToIOM_CSS2(ref openModel, beam);

			ProfileType profileType = ProfilesManager.GetProfileType(new ProfileName(beam.ProfName));
			Member1D item_openBeam = new Member1D() { Id = ConversionMemberIdTable.GetPointId(beam.ASId.ToString()) };  //get id from conversiontable
			string title = "B" + item_openBeam.Id;

			PolyLine3D item_polyBeam = new PolyLine3D() { Id = item_openBeam.Id };
			LineSegment3D item_lineSegment3d = new LineSegment3D() { Id = item_openBeam.Id };

			// A beam that an earlier joint of the same pick joins is already a member of the model.
			Member1D existing = openModel.Member1D.Find(m => m.Id == item_openBeam.Id);
			openModel.PolyLine3D.Add(item_polyBeam);
			openModel.LineSegment3D.Add(item_lineSegment3d);

			// Start and end are swapped here: beg is the beam's end point and end its start.
			Point3d beg = beam.GetPointAtEnd();
			Point3d end = beam.GetPointAtStart();

			Point3D pBegIn = AddNodeToOpenModel2(beg, openModel, -1);
			Point3D pEndIn = AddNodeToOpenModel2(end, openModel, -1);

			item_lineSegment3d.StartPoint = new ReferenceElement(pBegIn);
			item_lineSegment3d.EndPoint = new ReferenceElement(pEndIn);

			item_polyBeam.Segments.Add(new ReferenceElement(item_lineSegment3d));


			Element1D element1D_beam = new Element1D() { Id = item_openBeam.Id, Name = "E" + title, Segment = new ReferenceElement(item_lineSegment3d) };

			// beam.Offsets in millimetres become equal eccentricities at both ends, x to Y and y
			// to Z.
			Vector2d offset = CssUnitScale * beam.Offsets;
			if (!offset.GetLength().IsZero())
			{
				element1D_beam.EccentricityBeginY = offset.x;
				element1D_beam.EccentricityEndY = offset.x;
				element1D_beam.EccentricityBeginZ = offset.y;
				element1D_beam.EccentricityEndZ = offset.y;
			}

			element1D_beam.CrossSectionBegin = new ReferenceElement(crossSectionParametr.CrossSectionParameter);
			element1D_beam.CrossSectionEnd = new ReferenceElement(crossSectionParametr.CrossSectionParameter);

			Vector3d offsets;
			profileType.GetRefOffset(beam.RefAxis, out offsets);
			// A reference offset is added to the eccentricities taken from beam.Offsets, as
			// AddBeam and the Advance Steel link's AddAddedBeam add it. It is always negated,
			// with no mirror handling.
			if (!offsets.GetLength().IsZero())
			{
				double offset_y = 0.001 * offsets.x * -1;
				double offset_z = 0.001 * offsets.y * -1;
				element1D_beam.EccentricityBeginY += offset_y;
				element1D_beam.EccentricityEndY += offset_y;
				element1D_beam.EccentricityBeginZ += offset_z;
				element1D_beam.EccentricityEndZ += offset_z;
			}
			offsets.Dispose();

			Point3d origin;
			Vector3d axis_x, axis_y, axis_z;
			// Unlike AddBeam, the Advance Steel axes are copied without any turn to a Revit
			// direction.
			beam.CS.GetCoordSystem(out origin, out axis_x, out axis_y, out axis_z);

			element1D_beam.RotationRx = beam.Angle;

			item_lineSegment3d.LocalCoordinateSystem = new CoordSystemByVector()
			{
				VecX = new Vector3D()
				{
					X = axis_x.x,
					Y = axis_x.y,
					Z = axis_x.z
				},
				VecY = new Vector3D()
				{
					X = axis_y.x,
					Y = axis_y.y,
					Z = axis_y.z
				},
				VecZ = new Vector3D()
				{
					X = axis_z.x,
					Y = axis_z.y,
					Z = axis_z.z
				},
			};

			axis_x.Dispose();
			axis_y.Dispose();
			axis_z.Dispose();

			element1D_beam.CrossSectionBegin = new ReferenceElement(crossSectionParametr.CrossSectionParameter);
			element1D_beam.CrossSectionEnd = new ReferenceElement(crossSectionParametr.CrossSectionParameter);

			openModel.Element1D.Add(element1D_beam);
			item_openBeam.Elements1D.Add(new ReferenceElement(element1D_beam));
			openModel.Member1D.Add(item_openBeam);
			// That member stands (one id, one member) and the added beam refers to it.
			if (existing != null)
			{
				// Only the polyline, segment, element and member built here are removed; the two
				// nodes added above stay in the model.
				openModel.PolyLine3D.Remove(item_polyBeam);
				openModel.LineSegment3D.Remove(item_lineSegment3d);
				openModel.Element1D.Remove(element1D_beam);
				openModel.Member1D.Remove(item_openBeam);
				item_openBeam = existing;
			}

			// The id is the same either way, since both members come from the same ASId key.
			BeamData cBeam = new BeamData()
			{
				Id = item_openBeam.Id,
				OriginalModelId = beam.ASId.ToString(),
				IsAdded = true,
				AddedMember = new ReferenceElement(item_openBeam),
				RefLineInCenterOfGravity = true,
				MirrorY = false,
				AutoAddCutByWorkplane = true
			};

			if (openModel.Connections.Count == 0)
			{
				openModel.Connections.Add(new ConnectionData());
			}
			if (openModel.Connections[openModel.Connections.Count - 1].Beams == null)
				openModel.Connections[openModel.Connections.Count - 1].Beams = new List<BeamData>();
			openModel.Connections[openModel.Connections.Count - 1].Beams.Add(cBeam);


			var notches = beam.GetFeatures(true); // multicontour notches, cope, beamCut

			// Every shortening is turned into a cut, with no test of the end it lies at.
			foreach (ObjectId id in notches)
			{
				FilerObject feature = FilerObject.GetFilerObjectByHandle(id.Handle);
				if (feature != null && feature.IsKindOf(FilerObject.eObjectType.kBeamShortening))
				{
					BeamShortening shortening = feature as BeamShortening;
					AddCut(cBeam, shortening);
				}
			}
		}

		/// <summary>
		/// Adds one cut plane to the beam: its point is the shortening's origin in metres and its
		/// normal the cross product of the shortening's x and y axes; the BeamData's Cuts list is
		/// created if it is null.
		/// </summary>
		private void AddCut(BeamData beamData, BeamShortening shortening)
		{
			CutData cut = new CutData();
			shortening.CS.GetCoordSystem(out Point3d origin, out Vector3d axisX, out Vector3d axisY, out Vector3d axisZ);

			Vector3d normalVector = axisX.CrossProduct(axisY);
			if (shortening.End == Beam.eEnd.kEndA)
				normalVector.Negate();
			System.Windows.Media.Media3D.Vector3D p1 = new System.Windows.Media.Media3D.Vector3D(origin.x, origin.y, origin.z);

			// The origin is in millimetres; CssUnitScale makes it metres, e.g. 2500 mm becomes 2.5
			// m.
			p1 *= CssUnitScale;

			cut.PlanePoint = new Point3D { X = p1.X, Y = p1.Y, Z = p1.Z };
			cut.NormalVector = new Vector3D { X = normalVector.x, Y = normalVector.y, Z = normalVector.z };
			if (beamData.Cuts == null)
				beamData.Cuts = new List<CutData>();
			beamData.Cuts.Add(cut);

			// The Advance Steel geometry objects are disposed once their values are copied.
			normalVector.Dispose();
			axisX.Dispose();
			axisY.Dispose();
			origin.Dispose();

		}

		/// <summary>
		/// Converts a bolt pattern of any kind the callers pass into a BoltGrid in the last
		/// connection, which must already exist. Unlike AddAnchor, sizes are copied without
		/// fallbacks or checks and the frame is taken as it is.
		/// </summary>
		public void AddBolt(OpenModel openModel, ScrewBoltPattern bolt)
		{
			BoltGrid boltGrid = new BoltGrid() { Id = boltId++ };
			boltGrid.ConnectedPartIds = new List<string>();

			boltGrid.Diameter = bolt.ScrewDiameter * 0.001; // to m
			boltGrid.HeadDiameter = bolt.BoltHeadDiameter * 0.001; // to m
			boltGrid.DiagonalHeadDiameter = bolt.BoltHeadDiameter * 0.001;
			boltGrid.HeadHeight = bolt.BoltHeadHeight* 0.001; // to m
			// Bore hole = shank + hole tolerance in millimetres, scaled: 16 + 2 = 18 mm gives
			// 0.018 m.
			boltGrid.BoreHole = (bolt.ScrewDiameter + bolt.HoleTolerance) * 0.001; // to m
			boltGrid.TensileStressArea = AstorJointsCalculation.Instance.getBoltTensileStressArea(bolt.ScrewBoltType.ToString(), bolt.ScrewDiameter, true);
			boltGrid.NutThickness = bolt.NutHeight * 0.001; //to m
			boltGrid.AnchorLen =  bolt.ScrewLength * 0.001; // to m
			boltGrid.Material = bolt.Material;
			boltGrid.Standard = bolt.Standard;

			Point3d origin;
			Vector3d axis_x, axis_y, axis_z;
			bolt.CS.GetCoordSystem(out origin, out axis_x, out axis_y, out axis_z);

			boltGrid.Origin = new Point3D { X = origin.x * 0.001, Y = origin.y * 0.001, Z = origin.z * 0.001 };
			boltGrid.AxisX = new Vector3D { X = axis_x.x, Y = axis_x.y, Z = axis_x.z };
			boltGrid.AxisY = new Vector3D { X = axis_y.x, Y = axis_y.y, Z = axis_y.z };
			boltGrid.AxisZ = new Vector3D { X = axis_z.x, Y = axis_z.y, Z = axis_z.z };

			Point3d[] boltPositions;
			bolt.GetMidpoints(out boltPositions);
			foreach (Point3d boltPosition in boltPositions)
			{
				if (boltGrid.Positions == null)
					boltGrid.Positions = new List<Point3D>();

				boltGrid.Positions.Add(new Point3D { X = boltPosition.x * 0.001, Y = boltPosition.y * 0.001, Z = boltPosition.z * 0.001 });
			}

			IEnumerable<ObjectId> conObjects;
			bolt.GetConnectedObjects(out conObjects, bolt.AssemblyLocation);
			// Plates are named ASId followed by Handle, matching PlateData.OriginalModelId from
			// AddPlate; other parts by ASId.
			foreach (ObjectId objectId in conObjects)
			{
				FilerObject filerObject = FilerObject.GetFilerObjectByHandle(objectId.Handle);
				string partId = filerObject.ASId.ToString();
				if (filerObject is Plate)
					partId = ((Plate)filerObject).ASId + ((Plate)filerObject).Handle;
				if (boltGrid.ConnectedPartIds == null)
					boltGrid.ConnectedPartIds = new List<string>();
				boltGrid.ConnectedPartIds.Add(partId);
			}

			if (openModel.Connections[openModel.Connections.Count - 1].BoltGrids == null)
				openModel.Connections[openModel.Connections.Count - 1].BoltGrids = new List<BoltGrid>();
			openModel.Connections[openModel.Connections.Count - 1].BoltGrids.Add(boltGrid);
		}

		/// <summary>
		/// Returns the cached section pair for the beam's profile run name or builds one through
		/// GetCrossSection. The cache is keyed on the profile alone, so later beams of that profile
		/// share the first beam's section and its material. A new section is added to the model's
		/// CrossSection list only when no section with its id is already there.
		/// </summary>
		public CSSRevitParameter RevitToIOM_CSS2(ref OpenModel openStructModel, Autodesk.AdvanceSteel.Modelling.Beam beam)
		{
			ProfileType profileType = ProfilesManager.GetProfileType(new ProfileName(beam.ProfName));

			string profileName = profileType.RunName;
			if (dictCrossSectionParameter.ContainsKey(profileType.RunName))
			{
				dictCrossSectionParameter.TryGetValue(profileType.RunName, out CSSRevitParameter crossSectionParameter);
				return crossSectionParameter;
			}

			var crossSectionParameter1 = new CSSRevitParameter
			{
				Beam = beam
			};
			crossSectionParameter1.CrossSectionParameter = GetCrossSection(openStructModel, beam);
			// A section that an earlier joint of the same pick put in the model under this id
			// stands once: the joint's members refer to it.
			var known = openStructModel.CrossSection.Find(c => c != null && c.Id == crossSectionParameter1.CrossSectionParameter?.Id);
			if (known != null)
				crossSectionParameter1.CrossSectionParameter = known;
			else
			{
				openStructModel.CrossSection.Add(crossSectionParameter1.CrossSectionParameter);
			}

			dictCrossSectionParameter.Add(profileName, crossSectionParameter1);
			return crossSectionParameter1;
		}

		/// <summary>
		/// Builds the exported section for a beam. A compound beam yields a one-component section
		/// from its first element; a profile whose section class letter is I, O, U, W, H, D or F is
		/// filled parametrically in metres; any other profile is traced from its outline into a
		/// centerline component, or gives null when that fails. Every path uses the material from
		/// GetMaterial2, and ids are mapped through TableCrossSection when it is set.
		/// </summary>
		public IOM.CrossSection.CrossSection GetCrossSection(OpenModel openStructModel, Autodesk.AdvanceSteel.Modelling.Beam beam)
		{
			ProfileType profileType = ProfilesManager.GetProfileType(new ProfileName(beam.ProfName));

			string profileName = profileType.RunName;

			Material material = GetMaterial2(openStructModel, beam.Material);
			// create geometric data
			if (beam.Type() == FilerObject.eObjectType.kCompoundBeam)
			{
				// Only the first compound element decides: the loop returns on its first pass, a
				// component when that element is a straight beam and null otherwise.
				var compoundBeam = beam as CompoundBeam;
				var inverseOCSTransform = compoundBeam.SysCSStart.GetInverse();
				compoundBeam.getCompoundElements(out MainAlias[] definitions);
				if (definitions.Length < 1)
					return null;
				for (int i = 0; i < definitions.Length; i++)
				{
					if (definitions[i] is StraightBeam)
					{
						var beam1 = definitions[i] as StraightBeam;
						Point3d pMin1, pMax1;
						Vector3d offset1;
						Matrix3d transformCS1;
						var profileType1 = ProfilesManager.GetProfileType(new ProfileName(beam1.ProfName));

						profileType1.GetGeomExtents(out pMin1, out pMax1);
						profileType1.GetRefOffset(beam1.RefAxis, out offset1);

						transformCS1 = beam1.SysCSStart;

						Polyline3d polyline3d = new Polyline3d();
						// The element's profile extents, shifted by its reference offset, give a
						// rectangle in the y-z plane of its own system; it is carried by the
						// element's start system, then by the inverse of the compound beam's start
						// system.
						polyline3d.Append(new Point3d(0, pMin1.x - offset1.x, pMin1.y - offset1.y));
						polyline3d.Append(new Point3d(0, pMin1.x - offset1.x, pMax1.y - offset1.y));
						polyline3d.Append(new Point3d(0, pMax1.x - offset1.x, pMax1.y - offset1.y));
						polyline3d.Append(new Point3d(0, pMax1.x - offset1.x, pMin1.y - offset1.y));
						polyline3d.IsClosed = true;

						polyline3d.TransformBy(transformCS1);
						polyline3d.TransformBy(inverseOCSTransform);
						IOM.Geometry2D.Region2D profileGeometry1 = new IOM.Geometry2D.Region2D();
						IOM.Geometry2D.PolyLine2D polyline = new IOM.Geometry2D.PolyLine2D();
						profileGeometry1.Outline = polyline;

						polyline3d.GetVertexAt(0, out Point3d p0);
						// Section points use the 3D y as X and minus z as Y, in metres: a vertex
						// at y = 100, z = 50 mm gives (0.1, -0.05).
						polyline.StartPoint = new IOM.Geometry2D.Point2D { X = 0.001 * p0.y, Y = -0.001 * p0.z };
						for (int verticeId = 1; verticeId < 4; verticeId++)
						{
							polyline3d.GetVertexAt(verticeId, out Point3d p1);
							polyline.Segments.Add(new IOM.Geometry2D.LineSegment2D() { EndPoint = new IOM.Geometry2D.Point2D { X = 0.001 * p1.y, Y = -0.001 * p1.z } });
						}
						// A closing segment back to the start is added when the last end differs
						// from the start.
						if (polyline.Segments.Count > 0 && polyline.StartPoint != polyline.Segments[polyline.Segments.Count - 1].EndPoint)
						{
							polyline.Segments.Add(new IOM.Geometry2D.LineSegment2D() { EndPoint = polyline.StartPoint });
						}


						IOM.CrossSection.CssComponent cssComponent = new IOM.CrossSection.CssComponent { Material = new ReferenceElement(material), Phase = 0, Geometry = profileGeometry1 };

						IOM.CrossSection.CrossSectionComponent component = new IOM.CrossSection.CrossSectionComponent();
						component.Components.Add(cssComponent);
						// The counter gives an id first; a set TableCrossSection replaces it with
						// the id mapped from the profile name.
						component.Id = CssId++;
						component.Name = profileName;
						if (TableCrossSection != null)
						{
							component.Id = TableCrossSection.MapId(component.Name);
						}
						return component;
					}
					else
						return null;
				}
				return null;
			} //end of kCompoundBeam


			// cross section with predefined parametric data
			IList<CI.Geometry2D.IPolyLine2D> regions = null;
			// The first value from GetSectionClass is the section class letter that picks the
			// branch below.
			profileType.GetSectionClass(out string laws, out string safe);

			// A counter id is taken here even on the outline path, which reuses it for its
			// component.
			IOM.CrossSection.CrossSectionParameter parameter = new IOM.CrossSection.CrossSectionParameter() { Id = CssId++ };
			parameter.Material = new ReferenceElement(material);
			if (laws.Equals("I"))
			{
				double b = profileType.GetGeometricalData(ProfileType.eCommonData.kWidth) * 0.001;
				double h = profileType.GetGeometricalData(ProfileType.eCommonData.kHeight) * 0.001;
				double tw = profileType.GetGeometricalData(ProfileType.eCommonData.kWebThickness) * 0.001;
				double tf = profileType.GetGeometricalData(ProfileType.eCommonData.kFlangeThickness) * 0.001;
				double r = profileType.GetGeometricalData(ProfileType.eCommonData.kFilletRadius) * 0.001;
				double r1 = profileType.GetGeometricalData(ProfileType.eCommonData.kFlangeSlopeD) * 0.001;
				double d = 0;
				IOM.CrossSection.CrossSectionFactory.FillCssIarc(parameter, b, h, tw, tf, r, d, r1);
				// The name is the profile run name with the separator token replaced by a space.
				parameter.Name = profileName.Replace("#@§@#", " ");
			}
			else if (laws.Equals("O"))
			{
				// kWidth is the tube's outer diameter, halved for the radius: 168.3 mm gives
				// 0.08415 m.
				double r = profileType.GetGeometricalData(ProfileType.eCommonData.kWidth) / 2 * 0.001;
				double t = profileType.GetGeometricalData(ProfileType.eCommonData.kWebThickness) * 0.001;
				IOM.CrossSection.CrossSectionFactory.FillSteelTube(parameter, r, t);
				parameter.Name = profileName.Replace("#@§@#", " ");
			}
			else if (laws.Equals("U"))
			{

				double b = profileType.GetGeometricalData(ProfileType.eCommonData.kWidth) * 0.001;
				double h = profileType.GetGeometricalData(ProfileType.eCommonData.kHeight) * 0.001;
				double tw = profileType.GetGeometricalData(ProfileType.eCommonData.kWebThickness) * 0.001;
				double tf = profileType.GetGeometricalData(ProfileType.eCommonData.kFlangeThickness) * 0.001;
				double r = profileType.GetGeometricalData(ProfileType.eCommonData.kFilletRadius) * 0.001;
				double r1 = profileType.GetGeometricalData(ProfileType.eCommonData.kFlangeSlopeD) * 0.001;
				double r2 = 0;
				IOM.CrossSection.CrossSectionFactory.FillCssSteelChannel(parameter, b, h, tw, tf, r, r2, r1);
				parameter.Name = profileName.Replace("#@§@#", " ");
			}
			else if (laws.Equals("W"))
			{

				double b = profileType.GetGeometricalData(ProfileType.eCommonData.kWidth) * 0.001;
				double h = profileType.GetGeometricalData(ProfileType.eCommonData.kHeight) * 0.001;
				double t = profileType.GetGeometricalData(ProfileType.eCommonData.kFlangeThickness) * 0.001;
				double r2 = profileType.GetGeometricalData(ProfileType.eCommonData.kFlangeSlopeD) * 0.001;

				// The angle gets the same kFlangeSlopeD value for both radii passed as r2.
				IOM.CrossSection.CrossSectionFactory.FillCssSteelAngle(parameter, b, h, t, r2, r2, 0, false);
				parameter.Name = profileName.Replace("#@§@#", " ");
			}
			else if (laws.Equals("H"))
			{

				double b = profileType.GetGeometricalData(ProfileType.eCommonData.kWidth) * 0.001;
				double h = profileType.GetGeometricalData(ProfileType.eCommonData.kHeight) * 0.001;
				double t = profileType.GetGeometricalData(ProfileType.eCommonData.kFlangeThickness) * 0.001;
				double r1 = profileType.GetGeometricalData(ProfileType.eCommonData.kFilletRadius) * 0.001;
				double r2 = profileType.GetGeometricalData(ProfileType.eCommonData.kFlangeSlopeD) * 0.001;
				// The hollow rectangle takes height before width, the reverse of the order they
				// were read in.
				IOM.CrossSection.CrossSectionFactory.FillCssSteelRectangularHollow(parameter, h, b, t, r2, r1, 0);
				parameter.Name = profileName.Replace("#@§@#", " ");
			}
			else if (laws.Equals("D"))
			{
				// kWidth is the round bar's diameter, as a tube's above: halved to give the radius.
				double r = profileType.GetGeometricalData(ProfileType.eCommonData.kWidth) / 2 * 0.001;
				IOM.CrossSection.CrossSectionFactory.FillCircle(parameter, r);
				parameter.Name = profileName.Replace("#@§@#", " ");

			}
			else if (laws.Equals("F"))
			{
				double b = profileType.GetGeometricalData(ProfileType.eCommonData.kWidth) * 0.001;
				double h = profileType.GetGeometricalData(ProfileType.eCommonData.kHeight) * 0.001;

				// The rectangle takes height then width and is rotated a quarter turn.
				IOM.CrossSection.CrossSectionFactory.FillRectangle(parameter, h, b);
				parameter.Name = profileName.Replace("#@§@#", " ");
				parameter.CrossSectionRotation = Math.PI / 2;
			}
			else
			{
				// Outline path: the thickness is the larger of flange and web thickness, and the
				// outer polygon is read twice with different flags; both polygons are scaled to
				// metres.
				string name = profileType.RunName;

				double t = profileType.GetGeometricalData(ProfileType.eCommonData.kFlangeThickness) * 0.001;
				t = Math.Max(t, profileType.GetGeometricalData(ProfileType.eCommonData.kWebThickness) * 0.001);

				profileType.GetOuterAugPolygon(true, 0.0001, false, out Polyline3d p);
				profileType.GetOuterAugPolygon(false, 0.0001, true, out Polyline3d p2);

				bool first = true;
				// These track the three shortest edges of the second polygon, starting above any
				// real length; only the shortest is read later.
				double minDistSquared = 9e99;
				double minDistSquared2 = 9e99;
				double minDistSquared3 = 9e99;
				CI.Geometry2D.PolyLine2D pl1 = new CI.Geometry2D.PolyLine2D(p.Vertices.Length);
				System.Windows.Point prevPoint = new System.Windows.Point(0, 0);
				foreach (Point3d p3d in p.Vertices)
				{
					if (first)
					{
						pl1.StartPoint = new System.Windows.Point(0.001 * p3d.x, 0.001 * p3d.y);
						prevPoint = pl1.StartPoint;
						first = false;
					}
					else
					{
						var p2d = new System.Windows.Point(0.001 * p3d.x, 0.001 * p3d.y);
						pl1.Segments.Add(new CI.Geometry2D.LineSegment2D(p2d));
						prevPoint = p2d;
					}
				}
				pl1.Close();
				first = true;
				CI.Geometry2D.PolyLine2D pl3 = new CI.Geometry2D.PolyLine2D(p2.Vertices.Length);
				prevPoint = new System.Windows.Point(0, 0);
				foreach (Point3d p3d in p2.Vertices)
				{
					if (first)
					{
						pl3.StartPoint = new System.Windows.Point(0.001 * p3d.x, 0.001 * p3d.y);
						prevPoint = pl3.StartPoint;
						first = false;
					}
					else
					{
						var p2d = new System.Windows.Point(0.001 * p3d.x, 0.001 * p3d.y);
						pl3.Segments.Add(new CI.Geometry2D.LineSegment2D(p2d));
						// Each edge length is compared with the three kept so far and pushes the
						// larger ones down, like an insertion into a sorted list of three.
						double dist = GALVENO.Extension.Distance(p2d, prevPoint);
						if (dist < minDistSquared)
						{
							// shift old values
							minDistSquared3 = minDistSquared2;
							minDistSquared2 = minDistSquared;
							minDistSquared = dist;
						}
						else if (dist < minDistSquared2)
						{
							minDistSquared3 = minDistSquared2;
							minDistSquared2 = dist;
						}
						else if (dist < minDistSquared3)
						{
							minDistSquared3 = dist;
						}
						prevPoint = p2d;
					}
				}
				pl3.Close();

				// With no flange or web thickness the shortest edge of the second polygon is
				// taken, e.g. a 3 mm edge gives t = 0.003.
				if (t.IsZero())
				{
					t = minDistSquared;
				}

				IOM.CrossSection.CssComponent cssComponent = new IOM.CrossSection.CssComponent { Material = new ReferenceElement(material), Phase = 0 };

				IOM.Geometry2D.Region2D profileGeometry1 = new IOM.Geometry2D.Region2D();

				IOM.Geometry2D.PolyLine2D polyline = new IOM.Geometry2D.PolyLine2D();
				profileGeometry1.Outline = polyline;

				// The centerline is tried on the first polygon, then on the second, with t as the
				// wall thickness and 0.3 t as the tolerance; the first region found becomes the
				// outline, closed back to its start when needed.
				if (CI.Geometry2D.RegionRecognition.TryGetCenterlineOfOpenCFSection(pl1, t, ref regions, t * 0.3))
				{
					polyline.StartPoint = new IOM.Geometry2D.Point2D { X = regions[0].StartPoint.X, Y = regions[0].StartPoint.Y };

					foreach (var segment in regions[0].Segments)
					{
						polyline.Segments.Add(new IOM.Geometry2D.LineSegment2D() { EndPoint = new IOM.Geometry2D.Point2D { X = segment.EndPoint.X, Y = segment.EndPoint.Y } });
					}
					if (polyline.Segments.Count > 0 && polyline.StartPoint != polyline.Segments[polyline.Segments.Count - 1].EndPoint)
					{
						polyline.Segments.Add(new IOM.Geometry2D.LineSegment2D() { EndPoint = polyline.StartPoint });
					}
					cssComponent.Geometry = profileGeometry1;

					IOM.CrossSection.CrossSectionComponent component = new IOM.CrossSection.CrossSectionComponent();
					component.Components.Add(cssComponent);
					// The component keeps the counter id taken for parameter unless
					// TableCrossSection maps the run name.
					component.Id = parameter.Id;
					component.Name = name;
					if (TableCrossSection != null)
					{
						component.Id = TableCrossSection.MapId(component.Name);
					}
					return component;
				}
				else if (CI.Geometry2D.RegionRecognition.TryGetCenterlineOfOpenCFSection(pl3, t, ref regions, t * 0.3))
				{
					polyline.StartPoint = new IOM.Geometry2D.Point2D { X = regions[0].StartPoint.X, Y = regions[0].StartPoint.Y };

					foreach (var segment in regions[0].Segments)
					{
						polyline.Segments.Add(new IOM.Geometry2D.LineSegment2D() { EndPoint = new IOM.Geometry2D.Point2D { X = segment.EndPoint.X, Y = segment.EndPoint.Y } });
					}
					if (polyline.Segments.Count > 0 && polyline.StartPoint != polyline.Segments[polyline.Segments.Count - 1].EndPoint)
					{
						polyline.Segments.Add(new IOM.Geometry2D.LineSegment2D() { EndPoint = polyline.StartPoint });
					}
					cssComponent.Geometry = profileGeometry1;

					{
						IOM.CrossSection.CrossSectionComponent component = new IOM.CrossSection.CrossSectionComponent();
						component.Components.Add(cssComponent);
						component.Id = parameter.Id;
						component.Name = name;
						if (TableCrossSection != null)
						{
							component.Id = TableCrossSection.MapId(component.Name);
						}
						return component;
					}
				}
				// Neither polygon gives a centerline, so there is no section.
				return null;
			}

			// Parametric sections take the id mapped from their display name when the table is
			// set.
			if (TableCrossSection != null)
			{
				parameter.Id = TableCrossSection.MapId(parameter.Name);
			}
			return parameter;
		}

		/// <summary>
		/// plateId and weldId number plates and welds from 1; tolerance is the threshold AddPlate
		/// uses to read an arc's turn direction.
		/// </summary>
		internal int plateId = 1;
		internal double tolerance = 1e-9;
		internal int weldId = 1;

		/// <summary>
		/// dictMaterial is keyed either on a name missing from the material repository or on the
		/// repository material's RunName, and dictCrossSectionParameter on the profile run name.
		/// All three are cleared when a new model is started.
		/// </summary>
		private IDictionary<string, Material> dictMaterial = new Dictionary<string, Material>();
		private IDictionary<string, CSSRevitParameter> dictCrossSectionParameter = new Dictionary<string, CSSRevitParameter>();
		private IDictionary<long, string> dictNotRecognizedCSS = new Dictionary<long, string>();

		/// <summary>
		/// Revit must be set before AddConnectionToOpenModel, AddLoadCases or AddCombinations,
		/// which read its active document.
		/// </summary>
		public UIApplication Revit { get; set; }

		/// <summary>
		/// loadCaseIds collects the Revit ids of the load cases AddLoadCases exports; result
		/// reading asks for forces in these cases and gives added members one zero entry per case.
		/// </summary>
		private List<Autodesk.Revit.DB.ElementId> loadCaseIds = new List<Autodesk.Revit.DB.ElementId>();
		private List<Autodesk.Revit.DB.ElementId> memberIds = new List<Autodesk.Revit.DB.ElementId>();
		/// <summary>
		/// Set by AddConnectionToOpenModel and read when results are fetched, so results need a
		/// joint exported first.
		/// </summary>
		private Autodesk.Revit.DB.Document document;


		/// <summary>
		/// Optional map from a material name to non-conformity ids; when it is null nothing is
		/// recorded.
		/// </summary>
		public IDictionary<string, IList<Guid>> NonConformity { get; set; }

		#region Convert Revit Material to IOM Material

		/// <summary>
		/// Looks up the repository material whose Key equals the name; null when there is none.
		/// </summary>
		public ASDataObjects.AstorBase.Material GetRevitMaterial2(string matName)
		{
			ASDataObjects.AstorBase.Material material = ASRepository.RepositoryFactory.GetRepository<ASDataObjects.AstorBase.Material>().Select(new ASRepository.Criteria.SelByPropValue<ASDataObjects.AstorBase.Material, string>("Key", matName)).FirstOrDefault();
			return material;
		}

		/// <summary>
		/// Returns the model material for a material name. A name missing from the repository
		/// becomes a default steel cached under that name. A known one is cached under its RunName,
		/// reused from the model's steel or concrete lists by name, or else added from the
		/// repository values with a non-conformity recorded against the name.
		/// </summary>
		protected Material GetMaterial2(OpenModel openStructModel, string beamMaterial)
		{
			ASDataObjects.AstorBase.Material matR = GetRevitMaterial2(beamMaterial);
			if (matR == null)
			{
				Material m;
				if (!dictMaterial.TryGetValue(beamMaterial, out m))
				{
					m = AddSteelMaterialToIOM(openStructModel, beamMaterial);
					dictMaterial.Add(beamMaterial, m);
				}
				return m;
			}
			if (!dictMaterial.TryGetValue(matR.RunName, out Material matOM))
			{
				matOM = (Material)openStructModel.MatSteel.Find(c => c.Name == matR.RunName) ??
						openStructModel.MatConcrete.Find(c => c.Name == matR.RunName);

				if (matOM == null)
				{
					matOM = AddSteelMaterialToIOM(openStructModel, matR);
					AddCssNonconformity(new Guid("3185EE19-CF1B-4A5A-BE63-19F420C18B16"), beamMaterial);
				}

				dictMaterial.Add(matR.RunName, matOM);
			}
			return matOM;

		}
		/// <summary>
		/// Adds the id to the item's list, starting a new entry for an item not yet in the map.
		/// </summary>
		private void AddCssNonconformity(Guid giudNonConf, string item)
		{
			if (NonConformity != null)
			{

				if (NonConformity.TryGetValue(item, out IList<Guid> nc))
				{
					nc = nc ?? new List<Guid>();
					nc.Add(giudNonConf);
				}
				else
				{
					nc = new List<Guid>() { giudNonConf };
					NonConformity.Add(item, nc);
				}
			}
		}
		/// <summary>
		/// Builds a steel material from repository values for the set country code: EC_EN, AISC and
		/// CISC get their own classes, and any other code keeps the Eurocode object made first,
		/// without strengths.
		/// </summary>
		private IOM.Material.MatSteel AddMaterialToIOM2(OpenModel openStructModel, ASDataObjects.AstorBase.Material materialRevit)
		{
			IOM.Material.MatSteel matOM = new IOM.Material.MatSteelEc2();
			double E = 0, fu = 0, fy = 0, unitMass = 0;

			E = (materialRevit.E ?? 210) * 1e6;
			fu = (materialRevit.Fu ?? 430) * 1e6;
			fy = (materialRevit.Fy ?? 275) * 1e6; // MPa to Pa

			unitMass = (materialRevit.weight != null && materialRevit.weight > 0) ? (double)materialRevit.weight * 1e9 : 7850; // kN/m_3 to kg/m_3
			switch (countryCode)
			{
				case CountryCode.EC_EN:
					matOM = new IOM.Material.MatSteelEc2()
					{
						fu = fu,
						fy = fy,
						fu40 = fu,
						fy40 = fy,

					};
					break;
				case CountryCode.AISC:
					matOM = new IOM.Material.MatSteelAISC()
					{
						fu = fu,
						fy = fy
					};
					break;
				case CountryCode.CISC:
					matOM = new IOM.Material.MatSteelCISC()
					{
						fu = fu,
						fy = fy
					};
					break;

				default:
					break;
			}

			if (matOM != null)
			{
				// The counter id gives way to the id mapped from the name when TableMaterials is
				// set; a steel already in the model with that id is returned instead of the new
				// one.
				matOM.Id = MaterialId++;
				matOM.Name = materialRevit.RunName;
				if (TableMaterials != null)
				{
					matOM.Id = TableMaterials.MapId(matOM.Name);
				}
				matOM.Poisson = 0.3;
				matOM.UnitMass = unitMass;
				matOM.E = E;
				if (matOM.E.IsZero())
				{
					matOM.E = 2.1e11;
				}
				// E / 2.6 is E / (2 (1 + 0.3)), the shear modulus for the Poisson ratio set above.
				matOM.G = matOM.E / 2.6;

				var m = openStructModel.MatSteel.Find(c => c.Id == matOM.Id);
				if(m == null)
					openStructModel.MatSteel.Add(matOM);
				else
				{
					matOM = m;
				}
			}
			return matOM;
		}
		/// <summary>
		/// Finds or adds a concrete material by its repository RunName, cached in dictMaterial; the
		/// name must be in the repository, as its RunName is read without a null test.
		/// </summary>
		protected Material GetConceteMaterial(OpenModel openStructModel, string concreteMaterial)
		{
			ASDataObjects.AstorBase.Material matAS = GetRevitMaterial2(concreteMaterial);
			Material matOM;
			if (!dictMaterial.TryGetValue(matAS.RunName, out matOM))
			{
				matOM = openStructModel.MatConcrete.Find(c => c.Name == matAS.RunName) ??
						AddConcreteMaterialToIOM(openStructModel, matAS);
				dictMaterial.Add(matAS.RunName, matOM);
			}
			return matOM;
		}
		/// <summary>
		/// Builds a concrete material of the class matching the country code (Eurocode for any code
		/// not listed) and sets its modulus, density, Poisson ratio and shear modulus; ids are
		/// mapped and deduplicated as for steel.
		/// </summary>
		private IOM.Material.MatConcrete AddConcreteMaterialToIOM(OpenModel openStructModel, ASDataObjects.AstorBase.Material materialAS)
		{
			IOM.Material.MatConcrete matOM = new IOM.Material.MatConcreteEc2();
			double E = 0, unitMass = 0;

			// E falls back to 210000 MPa, written in pascals as 2.1e11.
			E = (materialAS.E ?? 210000) * 1e6;

			unitMass = (materialAS.weight != null && materialAS.weight > 0) ? (double)materialAS.weight * 1e9 : 7850; // kN/m_3 to kg/m_3
			switch (countryCode)
			{
				case CountryCode.ECEN:
				case CountryCode.EC_EN:
					matOM = new IOM.Material.MatConcreteEc2()
					{
					};
					break;
				case CountryCode.American:
				case CountryCode.AISC:
					matOM = new IOM.Material.MatConcreteACI()
					{
					};
					break;
				case CountryCode.Canada:
				case CountryCode.CISC:
					matOM = new IOM.Material.MatConcreteCAN()
					{
					};
					break;
				case CountryCode.Australia:
				case CountryCode.AUS:
					matOM = new IOM.Material.MatConcreteAUS()
					{
					};
					break;
				case CountryCode.RUS:
				case CountryCode.RUSNIP:
					matOM = new IOM.Material.MatConcreteRUS()
					{
					};
					break;
				case CountryCode.HKG:
				case CountryCode.GB50300_13_S:
					matOM = new IOM.Material.MatConcreteHKG()
					{
					};
					break;
				case CountryCode.India:
				case CountryCode.IND:
					matOM = new IOM.Material.MatConcreteIND()
					{
					};
					break;
				default:
					break;
			}

			if (matOM != null)
			{
				matOM.Id = MaterialId++;
				matOM.Name = materialAS.RunName;
				if (TableMaterials != null)
				{
					matOM.Id = TableMaterials.MapId(matOM.Name);
				}
				matOM.Poisson = 0.3;
				matOM.UnitMass = unitMass;
				matOM.E = E;
				if (matOM.E.IsZero())
				{
					matOM.E = 2.1e11;
				}
				matOM.G = matOM.E / 2.6;

				var m = openStructModel.MatConcrete.Find(c => c.Id == matOM.Id);
				if (m == null)
					openStructModel.MatConcrete.Add(matOM);
				else
				{
					matOM = m;
				}
			}
			return matOM;
		}
		#endregion

		/// <summary>
		/// myPoint3D is cleared with each new model. myLoadCases is filled by AddLoadCases keyed on
		/// load case name and is not cleared with a new model; Dictionary.Add throws on a name met
		/// twice.
		/// </summary>
		public Dictionary<string, Point3D> myPoint3D = new Dictionary<string, Point3D>();

		public Dictionary<string, IOM.Loading.LoadCase> myLoadCases = new Dictionary<string, IOM.Loading.LoadCase>();
		/// <summary>
		/// Default steel for a name not in the repository: E 210000 MPa, fu 430 MPa and fy 275 MPa,
		/// all written in pascals, and 7850 kg/m3.
		/// </summary>
		private IOM.Material.MatSteel AddSteelMaterialToIOM(OpenModel openStructModel, string materialName)
		{
			IOM.Material.MatSteel matOM = new IOM.Material.MatSteelEc2();
			double E = 0, fu = 0, fy = 0, unitMass = 0;

			E = 210000 * 1e6;
			fu = 430 * 1e6;
			fy = 275 * 1e6; // MPa to Pa

			unitMass = 7850;
			return FillMatSteel(openStructModel, materialName, matOM, E, fu, fy, unitMass);
		}

		/// <summary>
		/// Uses the same defaults as above for any value the repository material leaves null; the
		/// model material takes the repository RunName.
		/// </summary>
		private IOM.Material.MatSteel AddSteelMaterialToIOM(OpenModel openStructModel, ASDataObjects.AstorBase.Material materialRevit)
		{
			IOM.Material.MatSteel matOM = new IOM.Material.MatSteelEc2();
			double E = 0, fu = 0, fy = 0, unitMass = 0;

			E = (materialRevit.E ?? 210000) * 1e6;
			fu = (materialRevit.Fu ?? 430) * 1e6;
			fy = (materialRevit.Fy ?? 275) * 1e6; // MPa to Pa

			unitMass = (materialRevit.weight != null && materialRevit.weight > 0) ? (double)materialRevit.weight * 1e9 : 7850; // kN/m_3 to kg/m_3
			return FillMatSteel(openStructModel, materialRevit.RunName, matOM, E, fu, fy, unitMass);
		}

		/// <summary>
		/// Replaces the passed object by the steel class of the country code and sets its strengths
		/// (and fu40, fy40 for Eurocode); an unlisted code keeps the passed object. The id is
		/// mapped from the name when TableMaterials is set, and a steel already in the model with
		/// that id is returned in place of the new one.
		/// </summary>
		private IOM.Material.MatSteel FillMatSteel(OpenModel openStructModel, string materialName, IOM.Material.MatSteel matOM,
			double youngsMod, double fu, double fy, double unitMass, double poisson = 0.3)
		{
			switch (countryCode)
			{
				case CountryCode.ECEN:
				case CountryCode.EC_EN:
					matOM = new IOM.Material.MatSteelEc2()
					{
						fu = fu,
						fy = fy,
						fu40 = fu,
						fy40 = fy,

					};
					break;
				case CountryCode.American:
				case CountryCode.AISC:
					matOM = new IOM.Material.MatSteelAISC()
					{
						fu = fu,
						fy = fy
					};
					break;
				case CountryCode.Canada:
				case CountryCode.CISC:
					matOM = new IOM.Material.MatSteelCISC()
					{
						fu = fu,
						fy = fy
					};
					break;
				case CountryCode.Australia:
				case CountryCode.AUS:
					matOM = new IOM.Material.MatSteelAUS()
					{
						fu = fu,
						fy = fy
					};
					break;
				case CountryCode.RUS:
				case CountryCode.RUSNIP:
					matOM = new IOM.Material.MatSteelRUS()
					{
						fu = fu,
						fy = fy,
						GammaM = 1.03
					};
					break;
				case CountryCode.CHN:
				case CountryCode.CN_GB50017_2003:
					matOM = new IOM.Material.MatSteelCHN()
					{
						fu = fu,
						fy = fy
					};
					break;
				case CountryCode.HKG:
				case CountryCode.GB50300_13_S:
					matOM = new IOM.Material.MatSteelHKG()
					{
						fu = fu,
						fy = fy
					};
					break;
				case CountryCode.India:
				case CountryCode.IND:
					matOM = new IOM.Material.MatSteelIND()
					{
						fu = fu,
						fy = fy
					};
					break;
				default:
					break;
			}

			matOM.LoadFromLibrary = true;

			if (matOM != null)
			{
				matOM.Id = MaterialId++;
				matOM.Name = materialName;
				if (TableMaterials != null)
				{
					matOM.Id = TableMaterials.MapId(matOM.Name);
				}
				matOM.Poisson = poisson;
				matOM.UnitMass = unitMass;
				matOM.E = youngsMod;
				if (matOM.E.IsZero())
				{
					matOM.E = 2.1e11;
				}
				// Shear modulus from E and the Poisson ratio: 2.1e11 / (2 × 1.3) ≈ 8.08e10 Pa.
				matOM.G = matOM.E / (2 * (1 + poisson));

				var m = openStructModel.MatSteel.Find(c => c.Id == matOM.Id);
				if (m == null)
					openStructModel.MatSteel.Add(matOM);
				else
				{
					matOM = m;
				}
			}
			return matOM;
		}

		/// <summary>
		/// Both tables map names to repeatable ids; setting one to null leaves the counter ids in
		/// place.
		/// </summary>
		public ConversionDictionaryString TableCrossSection { get; set; } = new ConversionDictionaryString();

		public ConversionDictionaryString TableMaterials { get; set; } = new ConversionDictionaryString();

		/// <summary>
		/// These tables have no initializer here and must be set before beams, nodes or the
		/// connection id are made; each maps a text key to an integer id.
		/// </summary>
		public ConversionIdTable ConversionPointIdTable, ConversionSelectionIdTable, ConversionMemberIdTable;

		CountryCode countryCode;
		ConnectionDescriptor connectionDescriptor;


		/// <summary>
		/// countryCode chooses the material classes; NoCountry falls to the default branches, which
		/// keep Eurocode objects.
		/// </summary>
		public RevitToIOM(CountryCode countryCode = CountryCode.NoCountry)
		{
			this.countryCode = countryCode;
			connectionDescriptor = new ConnectionDescriptor();
		}

		/// <summary>
		/// Starts a new model with the given country code and the Castem section table. The node,
		/// material and section caches are cleared so no material or section cached for an earlier
		/// model is handed out; the id counters, myLoadCases and connectionDescriptor are left as
		/// they are.
		/// </summary>
		public OpenModel CreateIDEAOpenModel(CountryCode countryCode)
		{
			this.countryCode = countryCode;
			// project file
			OpenModel openStructModel = new OpenModel();

			openStructModel.OriginSettings = new OriginSettings()
			{
				CrossSectionConversionTable = CrossSectionConversionTable.Castem,
				CountryCode = countryCode
			};

			myPoint3D.Clear();
			dictMaterial.Clear();
			dictNotRecognizedCSS.Clear();
			dictCrossSectionParameter.Clear();


			return openStructModel;
		}

		public void AddConnectionToOpenModel(OpenModel openStructModel, SelectionDescriptorRevit selection, List<Tuple<Autodesk.Revit.DB.ElementId, long, Element>> selectedBeams)
		{
			// The document stays stored for result reading; the three steps run inside one
			// fabrication transaction.
			document = Revit.ActiveUIDocument.Document;
			using (RvtDwgAddon.FabricationTransaction trans = new RvtDwgAddon.FabricationTransaction(document, false
							, "Serialize objects"))
			{
				// list of beams must be first
				AddBeams2(openStructModel, selection, selectedBeams);
				// Connected items need the last connection and its beams from the step before, and
				// the cut step then needs the plates and welds these items add to
				// connectionDescriptor.
				AddConnedtedItems(openStructModel, selection, selectedBeams);
				AddCutBeamByBeams(openStructModel);
			}
		}

		/// <summary>
		/// Creates the joint: a node at the picked point, a ConnectionPoint with an id keyed on the
		/// selected beams, a new ConnectionData that all later steps append to, and one AddBeam
		/// call per selected beam.
		/// </summary>
		public void AddBeams2(OpenModel openModel, SelectionDescriptorRevit selection, List<Tuple<Autodesk.Revit.DB.ElementId, long, Element>> selectedBeams)
		{
			ConnectionPoint connection = new ConnectionPoint();

			Point3D p = AddNodeToOpenModel2(new Point3d(selection.ConnectionPoint.x, selection.ConnectionPoint.y, selection.ConnectionPoint.z), openModel);
			connection.Node = new ReferenceElement(p);

			List<string> names = new List<string>();
			foreach (Beam beam in selection.SelectedBeams)
			{
				names.Add(beam.Handle);
			}
			// Handles are sorted before joining, so the same beams give the same key in any pick
			// order: handles 2B1 and 1A0 give 1A0-2B1.
			names.Sort();
			connection.Id = ConversionSelectionIdTable.GetPointId(string.Join("-", names));
			connection.Name = string.Format("Conn-{0}", connection.Id);

			openModel.Connections.Add(new ConnectionData() { ConenctionPointId = connection.Id });


			foreach (Beam beam in selection.SelectedBeams)
			{
				AddBeam(openModel, beam, connection, selectedBeams);
			}

			// The connection point goes into the model only after every beam has added its
			// ConnectedMember.
			openModel.AddObject(connection);
		}

		/// <summary>
		/// Exports each object connected to the joint by its Advance Steel type: plates, folded
		/// plates, every bolt pattern kind, anchors and welds, and straight beams not yet in the
		/// joint as added beams. Objects not found by handle and types not listed are skipped.
		/// </summary>
		public void AddConnedtedItems(OpenModel openModel, SelectionDescriptorRevit selection, List<Tuple<Autodesk.Revit.DB.ElementId, long, Element>> selectedBeams)
		{
			foreach (ObjectId objectId in selection.ConectedObjects)
			{
				FilerObject filerObject = FilerObject.GetFilerObjectByHandle(objectId.Handle);

				if (filerObject == null)
					continue;
				filerObject.Type();

				switch (filerObject.Type())
				{
					case FilerObject.eObjectType.kPlate:
						Plate plate = filerObject as Plate;

						AddPlate(openModel, plate);
						break;
					case FilerObject.eObjectType.kFoldedPlate:
						FoldedPlate foldedPlate = filerObject as FoldedPlate;

						AddFoldedPlates(openModel, foldedPlate);
						break;

					case FilerObject.eObjectType.kScrewBoltPattern:
						ScrewBoltPattern bolt = filerObject as ScrewBoltPattern;
						if (bolt == null)
							continue;
						AddBolt(openModel, bolt);
						break;
					case FilerObject.eObjectType.kLinearRectReinforcedScrewBoltPattern:
						FinitRectScrewBoltPattern finiteRBolt = filerObject as FinitRectScrewBoltPattern;
						if (finiteRBolt == null)
							continue;
						AddBolt(openModel, finiteRBolt);
						break;
					case FilerObject.eObjectType.kRectScrewBoltPattern:
						InfinitRectScrewBoltPattern infinReBolt = filerObject as InfinitRectScrewBoltPattern;
						if (infinReBolt == null)
							continue;
						AddBolt(openModel, infinReBolt);
						break;
					case FilerObject.eObjectType.kMidScrewBoltPattern:
						InfinitMidScrewBoltPattern infinMidBolt = filerObject as InfinitMidScrewBoltPattern;
						if (infinMidBolt == null)
							continue;
						AddBolt(openModel, infinMidBolt);
						break;
					case FilerObject.eObjectType.kCircularScrewBoltPattern:
						CircleScrewBoltPattern circularBolt = filerObject as CircleScrewBoltPattern;
						if (circularBolt == null)
							continue;
						AddBolt(openModel, circularBolt);
						break;
					case FilerObject.eObjectType.kSingleScrewBoltPattern:
						ScrewBoltPattern singleBolt = filerObject as ScrewBoltPattern;
						if (singleBolt == null)
							continue;
						AddBolt(openModel, singleBolt);
						break;
					case FilerObject.eObjectType.kAnchorPattern:
						AnchorPattern anchorBolt = filerObject as AnchorPattern;
						if (anchorBolt == null)
							continue;
						AddAnchor(openModel, anchorBolt);
						break;
					case FilerObject.eObjectType.kWeldPoint:
						WeldPoint weld = filerObject as WeldPoint;
						if (weld == null)
							continue;
						AddWeld(openModel, weld);
						break;
					case FilerObject.eObjectType.kStraightBeam:
						// A straight beam is added only when no BeamData of the last connection
						// carries its ASId, so a picked beam is not exported twice; isInModel
						// stays true for a beam not yet there.
						Beam beam = filerObject as Beam;  // for added beams
						if (beam != null)
						{
							bool isInModel = true;
							foreach (var b in openModel.Connections[openModel.Connections.Count - 1].Beams)
							{
								if (b.OriginalModelId == beam.ASId.ToString())
								{
									isInModel = false;
									break;
								}
							}
							if (isInModel)
								AddAddedBeam(openModel, beam, openModel.ConnectionPoint[0]);
						}
						break;
				}
			}
		}

		/// <summary>
		/// Equal within the tolerance; two infinities of the same sign count as equal, and a NaN on
		/// either side gives false.
		/// </summary>
		public static bool IsEqual(double leftValue, double rightValue, double tolerance = 1e-10)
		{
			if (double.IsPositiveInfinity(leftValue) && double.IsPositiveInfinity(rightValue) ||
				double.IsNegativeInfinity(leftValue) && double.IsNegativeInfinity(rightValue))
			{
				return true;
			}

			return Math.Abs(leftValue - rightValue) <= tolerance;
		}

		public Point3D AddNodeToOpenModel2(Point3d point1, OpenModel openStructModel, int pointId = -1)
		{
			// The point id is keyed on the raw millimetre coordinates printed with numberFormat in
			// the invariant culture and joined by ";", so the same position always maps to the same
			// id across runs, whatever the machine's locale is, and another position to another id.
			pointId = ConversionPointIdTable.GetPointId(point1.x.ToString(numberFormat, System.Globalization.CultureInfo.InvariantCulture)
					+ ";" + point1.y.ToString(numberFormat, System.Globalization.CultureInfo.InvariantCulture)
					+ ";" + point1.z.ToString(numberFormat, System.Globalization.CultureInfo.InvariantCulture));
			// Looks for a node within 0.001 m on every axis; the point is in millimetres, so
			// 1000.4 mm matches a node at 1.0 m. A match is returned and the id computed above is
			// not used for it.
			var p3D = openStructModel.Point3D.Find(c => IsEqual(c.X, point1.x * 0.001, 0.001) && IsEqual(c.Y, point1.y * 0.001, 0.001) && IsEqual(c.Z, point1.z * 0.001, 0.001));
			if (p3D != null)
				return p3D;
			// A new node stores metres and is named after its id.
			Point3D an = new Point3D { X = point1.x * 0.001, Y = point1.y * 0.001, Z = point1.z * 0.001, Id = pointId };
			an.Name = an.Id.ToString();
			openStructModel.Point3D.Add(an);
			return an;
		}



		/// <summary>
		/// Both lists are null until AddLoadCases has run.
		/// </summary>
		public IDictionary<int, Category> LoadCaseCategories { get { return m_loadCasesCategory; } }

		public List<LoadNature> LoadNatures { get { return m_loadNatures; } }

		/// <summary>
		/// Reads the active document's load case categories, load natures and load cases, and
		/// exports each load case whose subcategory is a load case category, grouped by that
		/// category's name. Exported cases go into myLoadCases and loadCaseIds.
		/// </summary>
		public void AddLoadCases(OpenModel openStructModel)
		{
			m_loadNatures = new List<LoadNature>();
			m_loadCasesCategory = new Dictionary<int, Category>();
			var iterator = Revit.ActiveUIDocument.Document.Settings.Categories.get_Item(BuiltInCategory.OST_LoadCases).SubCategories.GetEnumerator();
			iterator.Reset();
			while (iterator.MoveNext())
			{
				Category category = iterator.Current as Category;
				if (category != null)
				{
					LoadCaseCategories.Add(category.Id.IntegerValue, category);
				}
			}
			var natures = new FilteredElementCollector(Revit.ActiveUIDocument.Document).OfClass(typeof(LoadNature)).ToElements();
			foreach (var item in natures)
			{
				LoadNature nature = item as LoadNature;
				if (nature != null)
				{
					LoadNatures.Add(nature);
				}
			}
			IList<Element> elements = new FilteredElementCollector(Revit.ActiveUIDocument.Document).OfClass(typeof(LoadCase)).ToElements();
			// Groups are shared only among cases of this call with the same category name.
			Dictionary<string, IOM.Loading.LoadGroupEC> lgCat = new Dictionary<string, IOM.Loading.LoadGroupEC>();
			foreach (var elem in elements)
			{
				LoadCase loadCase = elem as LoadCase;
				if (loadCase != null)
				{
					// Every case is passed as Live, so AddLoadCase gives each a NoDefinedCaseType
					// and its group a Permanent type.
					LoadCaseCategory category = LoadCaseCategory.Live;
					if (LoadCaseCategories.ContainsKey(loadCase.SubcategoryId.IntegerValue))
					{
						var loadCase1 = AddLoadCase(openStructModel, lgCat, loadCase.Id.IntegerValue, loadCase.Name, LoadCaseCategories[loadCase.SubcategoryId.IntegerValue].Name, category);
						myLoadCases.Add(loadCase.Name, loadCase1);
						loadCaseIds.Add(loadCase.Id);
					}
				}
			}
		}
		/// <summary>
		/// Returns the model load case with this id and name, or makes one with a type from the
		/// category and a load group per name with fixed factors, created once per dictionary and
		/// added to the model. The group's type is set anew for each new case, so in a shared group
		/// the last case decides.
		/// </summary>
		private IOM.Loading.LoadCase AddLoadCase(OpenModel openStructModel, IDictionary<string, IOM.Loading.LoadGroupEC> lgDict, int id, string lcname, String lgName, Autodesk.Revit.DB.Structure.LoadCaseCategory natureCategory)
		{
			IOM.Loading.LoadCase loadCase = openStructModel.LoadCase.Find(x => x.Id == id && x.Name == lcname);
			if (loadCase == null)
			{
				loadCase = new IOM.Loading.LoadCase() { Name = lcname, Id = id };
				switch (natureCategory)
				{
					case LoadCaseCategory.DeadLoads:
						loadCase.Type = IOM.Loading.LoadCaseSubType.Live;
						break;
					case LoadCaseCategory.Live:
						loadCase.Type = IOM.Loading.LoadCaseSubType.NoDefinedCaseType;
						break;
					case LoadCaseCategory.LiveRoofGeneral:
						loadCase.Type = IOM.Loading.LoadCaseSubType.Live;
						break;
					case LoadCaseCategory.LiveRoofMaintenance:
						loadCase.Type = IOM.Loading.LoadCaseSubType.Live;
						break;
					case LoadCaseCategory.LiveRoofOccupied:
						loadCase.Type = IOM.Loading.LoadCaseSubType.Live;
						break;
					case LoadCaseCategory.PipingLoad:
						loadCase.Type = IOM.Loading.LoadCaseSubType.Live;
						break;
					case LoadCaseCategory.RailLoad:
						loadCase.Type = IOM.Loading.LoadCaseSubType.Live;
						break;
					case LoadCaseCategory.Seismic:
						loadCase.Type = IOM.Loading.LoadCaseSubType.Live;
						break;

				}

				IOM.Loading.LoadGroupEC lg = null;
				if (!lgDict.ContainsKey(lgName))
				{
					// Group ids count up from the model's current number of groups.
					lg = new IOM.Loading.LoadGroupEC()
					{
						Id = openStructModel.LoadGroup.Count + 1,
						Name = lgName,
						GammaQ = 1.5,
						Psi0 = 0.7,
						Psi1 = 0.5,
						Psi2 = 0.3,
						GammaGInf = 1,
						GammaGSup = 1.35,
						Dzeta = 0.85
					};
					openStructModel.AddObject(lg);
					lgDict.Add(lgName, lg);
				}
				else
					lgDict.TryGetValue(lgName, out lg);
				switch (loadCase.Type)
				{
					case LoadCaseSubType.NoDefinedCaseType:
						lg.GroupType = LoadGroupType.Permanent;
						break;
					case LoadCaseSubType.Dead:
						lg.GroupType = LoadGroupType.Permanent;
						break;
					case LoadCaseSubType.Wind:
						lg.GroupType = LoadGroupType.Permanent;
						break;
					case LoadCaseSubType.Live:
						lg.GroupType = LoadGroupType.SeismicPermanent;
						break;
					case LoadCaseSubType.Seismic:
						lg.GroupType = LoadGroupType.SeismicPermanent;
						break;
					case LoadCaseSubType.Snow:
						lg.GroupType = LoadGroupType.SeismicPermanent;
						break;
					case LoadCaseSubType.OtherPermanent:
						lg.GroupType = LoadGroupType.Permanent;
						break;
					case LoadCaseSubType.OtherTemporary:
						lg.GroupType = LoadGroupType.Permanent;
						break;
					case LoadCaseSubType.Creep:
						lg.GroupType = LoadGroupType.Permanent;
						break;
					case LoadCaseSubType.Pressure:
						lg.GroupType = LoadGroupType.Permanent;
						break;
					case LoadCaseSubType.Temperature:
						lg.GroupType = LoadGroupType.Permanent;
						break;

				}
				// The case refers to its group and is added to the model only when it was made
				// here.
				loadCase.LoadGroup = new ReferenceElement(lg);
				openStructModel.AddObject(loadCase);
			}

			return loadCase;
		}

		/// <summary>
		/// Exports each Revit combination not already in the model by name as a Eurocode
		/// combination input, with one item per component that is an exported load case; components
		/// that are combinations are joined afterwards by name, and components that are neither are
		/// dropped.
		/// </summary>
		public void AddCombinations(OpenModel openStructModel)
		{
			IList<Element> combinations = new FilteredElementCollector(Revit.ActiveUIDocument.Document).OfClass(typeof(LoadCombination)).ToElements();
			// Item ids run on across all combinations of this call, so no two items share one.
			int cntComponents = 1;
			// A component that is itself a combination is joined once all combinations stand,
			// whatever their order in the document.
			var nested = new List<Tuple<IOM.Loading.CombiInputEC, string, double>>();
			foreach (var e in combinations)
			{
				LoadCombination combination = e as LoadCombination;
				if (combination != null)
				{
					bool createNewC = !openStructModel.CombiInput.Exists(x => x.Name == combination.Name);

					if (createNewC)
					{
						IOM.Loading.CombiInputEC openCombination = new IOM.Loading.CombiInputEC()
						{
							Id = openStructModel.GetMaxId(new IOM.Loading.CombiInputEC()) + 1,
							Name = combination.Name,
							TypeCombiEC = IOM.Loading.TypeOfCombiEC.ULS_CLS_12_CA2,
							TypeCalculationCombi = IOM.Loading.TypeCalculationCombiEC.True,
							Items = new List<IOM.Loading.CombiItem>()
						};
						// An envelope takes the extremes of its components (as the results package reads it), not their sum.
						if (combination.Type == LoadCombinationType.Envelope)
							openCombination.TypeCalculationCombi = IOM.Loading.TypeCalculationCombiEC.Envelope;

						var comps = combination.GetComponents();
						foreach (var component in comps)
						{
							// A component is matched to an exported load case by Revit element id;
							// one that is a combination is kept for the pass below.
							var loadCase = openStructModel.LoadCase.Find(c => c.Id == component.LoadCaseOrCombinationId.IntegerValue);
							if (loadCase != null)
							{
								CombiItem combiItem = new CombiItem()
								{
									Id = cntComponents++,
									LoadCase = new ReferenceElement(loadCase),
									Coeff = component.Factor
								};
								openCombination.Items.Add(combiItem);
							}
							else if (Revit.ActiveUIDocument.Document.GetElement(component.LoadCaseOrCombinationId) is LoadCombination inner)
								nested.Add(Tuple.Create(openCombination, inner.Name, component.Factor));
						}
						openStructModel.AddObject(openCombination);
					}
				}
			}
			foreach (var item in nested)
			{
				// A nested combination missing from the model by name is left out.
				var inner = openStructModel.CombiInput.Find(x => x.Name == item.Item2);
				if (inner != null)
					item.Item1.Items.Add(new CombiItem() { Id = cntComponents++, Combination = new ReferenceElement(inner), Coeff = item.Item3 });
			}
		}

		/// <summary>
		/// Adds one result class: every combination for evaluation when there are any, otherwise
		/// every load case for display only.
		/// </summary>
		public void AddResultClasses(OpenModel openStructModel)
		{
			ResultClass rc = new ResultClass()
			{
				Id = openStructModel.ResultClass.Count + 1,
				TypeResultClass = TypeResultsClass.Combination,
				Name = "Revit Result Class"
			};
			if (openStructModel.CombiInput.Count > 0)
			{
				foreach (IOM.Loading.CombiInput combination in openStructModel.CombiInput)
				{
					SelectionItemForResults selectionItemChild = new SelectionItemForResults()
					{
						TypeClassEvaluation = TypeClassEvaluation.OnlyForEvaluation,
						Item = new ReferenceElement(combination)
					};
					rc.ListItem.Add(selectionItemChild);
				}
			}
			else
			{
				foreach (IOM.Loading.LoadCase lc in openStructModel.LoadCase)
				{
					SelectionItemForResults selectionItemChild = new SelectionItemForResults()
					{
						TypeClassEvaluation = TypeClassEvaluation.OnlyForDisplayingOfResults,
						Item = new ReferenceElement(lc)
					};
					rc.ListItem.Add(selectionItemChild);
				}
			}

			openStructModel.AddObject(rc);
		}
		/// <summary>
		/// Fills the result object with member forces from the first finished Revit results
		/// package. A failure to reach results, or no finished package, returns the passed object
		/// unchanged, which may be null. Selected Revit beams get their read forces; added beams in
		/// the last connection get zero forces unless an earlier joint already gave their member
		/// results. This call's forces go into one new ResultOnMembers.
		/// </summary>
		public OpenModelResult CreateIDEAOpenModelResults(OpenModel openStructModel, SelectionDescriptorRevit selection, OpenModelResult openStructModelR)
		{
			ResultsPackage resultsPackage = null;
			try
			{
				resultsPackage = GetResultsPackage(document);
			}
			catch
			{
				return openStructModelR;
			}
			if (resultsPackage != null)
			{
				if (openStructModelR == null)
				{
					openStructModelR = new OpenModelResult();
				}
				ResultOnMembers resIF = new ResultOnMembers();
				foreach (var elementId in selection.SelectedRevitBeams)
				{
					ReadLinearResults(resultsPackage, resIF, elementId, loadCaseIds, selection);
				}
				foreach (var member in openStructModel.Connections[openStructModel.Connections.Count - 1].Beams)
				{
					// A member whose forces an earlier joint of the same pick read keeps them: the
					// results' reader takes a member's last entry, and zeros would stand in their place.
					if (openStructModelR.ResultOnMembers.Any(r => r.Members.Any(m => m.Member.Id == member.Id)))
						continue;
					if (member.IsAdded)
					{
						FormatLinearResultsOutputADDED(resIF, member.Id, loadCaseIds);
					}
				}
				openStructModelR.ResultOnMembers.Add(resIF);
			}

			return openStructModelR;
		}

		private void ReadLinearResults(ResultsPackage resultsPackage, ResultOnMembers resIF, Tuple<Autodesk.Revit.DB.ElementId, long, Element> elementId, IList<Autodesk.Revit.DB.ElementId> loadCaseIds, SelectionDescriptorRevit selection)
		{
			// Define the results types of interest.
			// We are looking at results measured on an x-axis
			// against each slice 
			IList<LinearResultType> linearResultTypes = new List<LinearResultType>
			{
				LinearResultType.Fx,
				LinearResultType.Fy,
				LinearResultType.Fz,
				LinearResultType.Mx,
				LinearResultType.My,
				LinearResultType.Mz
			};

			// Graphs are requested for one element, every exported load case and the six force and
			// moment types, in SI units.
			var elementIds = new List<Autodesk.Revit.DB.ElementId> { elementId.Item1 };
			var graphs = resultsPackage.GetLineGraphs(elementIds, loadCaseIds, linearResultTypes, new LineGraphParameters(UnitsSystem.SI));
			FormatLinearResultsOutput(resIF, elementId, graphs, selection);
		}

		/// <summary>
		/// Gives an added member two relative stations, 0 and 1, each with one zero result per
		/// exported load case; posCnt counts load cases and cntStations stations. Example: three
		/// load cases give two sections of three results, all zero.
		/// </summary>
		private void FormatLinearResultsOutputADDED(ResultOnMembers resIF, int elementId, List<Autodesk.Revit.DB.ElementId> loadCaseIds)
		{
			ResultOnMember memberResult = new ResultOnMember(new IOM.Result.Member { Id = elementId }, IOM.Result.ResultType.Internal);

			List<double> positions = new List<double>();
			positions.Add(0.0);
			positions.Add(1.0);

			for (int i = 0; i < positions.Count; i++)
			{

				ResultOnSection sectionResult = new ResultOnSection
				{
					AbsoluteRelative = AbsoluteRelative.Relative,
					Position = positions[i]
				};
				foreach (var re in loadCaseIds)
				{
					ResultOfInternalForces res = new ResultOfInternalForces
					{
						Loading = new ResultOfLoading { Id = re.IntegerValue, LoadingType = LoadingType.LoadCase }
					};
					sectionResult.Results.Add(res);
				}

				memberResult.Results.Add(sectionResult);
			}

			int posCnt = 0;

			// initialize the values - will be overwrite if contain a value
			foreach (var re in loadCaseIds)
			{
				int cntStations = 0;
				foreach (var pos in positions)
				{
					((memberResult.Results[cntStations] as ResultOnSection).Results[posCnt] as ResultOfInternalForces).N = 0.0;
					((memberResult.Results[cntStations] as ResultOnSection).Results[posCnt] as ResultOfInternalForces).Qy = 0.0;
					((memberResult.Results[cntStations] as ResultOnSection).Results[posCnt] as ResultOfInternalForces).Qz = 0.0;
					((memberResult.Results[cntStations] as ResultOnSection).Results[posCnt] as ResultOfInternalForces).Mx = 0.0;
					((memberResult.Results[cntStations] as ResultOnSection).Results[posCnt] as ResultOfInternalForces).My = 0.0;
					((memberResult.Results[cntStations] as ResultOnSection).Results[posCnt] as ResultOfInternalForces).Mz = 0.0;
					cntStations++;
				}
				posCnt++;
			}

			resIF.Members.Add(memberResult);
		}

		private void FormatLinearResultsOutput(ResultOnMembers resIF, Tuple<Autodesk.Revit.DB.ElementId, long, Element> elementId, IList<LineGraph> graphs, SelectionDescriptorRevit selection)
		{
			// The member id comes from the ASId, as in AddBeam, so these forces land on that
			// member.
			IOM.Result.Member member = new IOM.Result.Member() { Id = ConversionMemberIdTable.GetPointId(elementId.Item2.ToString()) }; // Revit API id => open model

			ResultOnMember memberResult = new ResultOnMember(member, IOM.Result.ResultType.Internal);
			List<double> positions = new List<double>();
			// Stations are the U values of the first graph, sorted; every graph is read against
			// them.
			if (graphs.Count > 0)
			{
				foreach (double d in graphs[0].Points.Select(s => s.U))
					positions.Add(d);
				positions.Sort();
			}

			bool revertOrder = false;
			using (RvtDwgAddon.FabricationTransaction trans = new RvtDwgAddon.FabricationTransaction(document, false, "Read results"))
			{
				Beam beam = selection.SelectedBeams.Find(b => b.ASId == elementId.Item2);
				var beamRevit = elementId.Item3 as Autodesk.Revit.DB.FamilyInstance;
				beam.CS.GetCoordSystem(out Point3d origin_, out Vector3d axis_x_, out Vector3d axis_y_, out Vector3d axis_z_);
				ProfileType profileType = ProfilesManager.GetProfileType(new ProfileName(beam.ProfName));

				// The same direction test as AddBeam: a non-symmetric profile whose Revit line
				// differs from the Advance Steel x axis has its segment drawn the other way, so
				// its stations are reversed.
				if (beamRevit?.Location is Autodesk.Revit.DB.LocationCurve lc)
				{
					if (lc.Curve is Autodesk.Revit.DB.Line line)
					{
						if (!axis_x_.IsEqualTo(new Vector3d() { x = line.Direction.X, y = line.Direction.Y, z = line.Direction.Z })
							&& !profileType.IsSymmetric)
						{
							revertOrder = true;
						}
					}
				}
			}

			// A reversed member measures its stations from the other end: 0.5 of 0..2 stands at 1.5.
			if (revertOrder)
				positions = positions.Select(p => positions[0] + positions[positions.Count - 1] - p).Reverse().ToList();

			// Each section gets one result per load case, in the order of these groups, which
			// posCnt follows below.
			var g1 = graphs.GroupBy(s => s.LoadId);

			for (int i = 0; i < positions.Count; i++)
			{
				ResultOnSection sectionResult = new ResultOnSection
				{
					AbsoluteRelative = AbsoluteRelative.Absolute,
					Position = positions[i]
				};
				foreach (var re in g1)
				{
					ResultOfInternalForces res = new ResultOfInternalForces
					{
						Loading = new ResultOfLoading { Id = re.Key.IntegerValue, LoadingType = LoadingType.LoadCase }
					};
					sectionResult.Results.Add(res);
				}

				memberResult.Results.Add(sectionResult);
			}

			int posCnt = 0;
			foreach (var re in g1)
			{
				// The k-th value of a graph goes to the k-th section, or to the mirrored one for a
				// reversed member: with three sections, value 0 goes to section 2. N, Mx and Mz
				// take the Revit value with its sign changed.
				foreach (var rg in re)
				{
					int cntStations = 0;
					foreach (double d in rg.Points.Select(s => s.V))
					{
						int cntStations2 = cntStations;
						if (revertOrder)
						{
							cntStations2 = memberResult.Results.Count - 1 - cntStations;
						}
						switch (rg.ResultType)
						{
							case LinearResultType.Fx:
								((memberResult.Results[cntStations2] as ResultOnSection).Results[posCnt] as ResultOfInternalForces).N = -d;
								break;
							case LinearResultType.Fy:
								((memberResult.Results[cntStations2] as ResultOnSection).Results[posCnt] as ResultOfInternalForces).Qy = d;
								break;
							case LinearResultType.Fz:
								((memberResult.Results[cntStations2] as ResultOnSection).Results[posCnt] as ResultOfInternalForces).Qz = d;
								break;
							case LinearResultType.Mx:
								((memberResult.Results[cntStations2] as ResultOnSection).Results[posCnt] as ResultOfInternalForces).Mx = -d;
								break;
							case LinearResultType.My:
								((memberResult.Results[cntStations2] as ResultOnSection).Results[posCnt] as ResultOfInternalForces).My = d;
								break;
							case LinearResultType.Mz:
								((memberResult.Results[cntStations2] as ResultOnSection).Results[posCnt] as ResultOfInternalForces).Mz = -d;
								break;
							default:
								break;
						}
						cntStations++;
					}
				}
				posCnt++;
			}

			// A reversed member's axes are the bar's turned half round about z (x and y the other
			// way), as its positive face is: its Qz and Mz change sign, N, Qy, Mx and My do not.
			if (revertOrder)
				foreach (ResultOnSection section in memberResult.Results)
					foreach (ResultOfInternalForces forces in section.Results)
					{
						forces.Qz = -forces.Qz;
						forces.Mz = -forces.Mz;
					}

			resIF.Members.Add(memberResult);
		}

		/// <summary>
		/// Creating results access may throw; the caller catches that.
		/// </summary>
		private ResultsPackage GetResultsPackage(Autodesk.Revit.DB.Document doc)
		{
			var resultsAccess = ResultsAccess.CreateResultsAccess(doc);

			foreach (var resultsPackage in resultsAccess.ResultsPackages)
			{
				if (resultsPackage.GetResultsStatus() == ResultsStatus.Finished)
					return resultsPackage;
			}

			return null;
		}

		/// <summary>
		/// Resets the last connection's cuts, then builds them from each beam's notches stored by
		/// AddBeam.
		/// </summary>
		public void AddCutBeamByBeams(OpenModel openModel)
		{
			openModel.Connections[openModel.Connections.Count - 1].CutBeamByBeams = new List<CutBeamByBeamData>();
			foreach (var keyValuePair in connectionDescriptor.BeamMultiContourNotches)
			{
				AddCutBeamByBeam(keyValuePair.Value, keyValuePair.Key, openModel);
			}
		}

		/// <summary>
		/// Turns each notch of a beam into a cut of its BeamData: by a plate that matches or
		/// contains the notch outline, by a joint beam that drives the notch, or else by a negative
		/// plate made from the notch outline. A beam without BeamData in the last connection is
		/// skipped.
		/// </summary>
		public void AddCutBeamByBeam(List<BeamMultiContourNotch> beamMultiContourNotchs, long beamASId, OpenModel openModel)
		{
			Beam cuttingBeam = null;
			Beam modifedBeam = null;
			foreach (Beam beam in connectionDescriptor.Beams)
			{
				if (beam.ASId == beamASId)
				{
					modifedBeam = beam;
					break;
				}
			}
			BeamData modBeamData = null;
			foreach (var beam in openModel.Connections[openModel.Connections.Count - 1].Beams)
			{
				if (beam.OriginalModelId == beamASId.ToString())
				{
					modBeamData = beam;
					break;
				}
			}
			if (modBeamData == null)
				return;
			foreach (var notch in beamMultiContourNotchs)
			{
				Polyline3d polyline = notch.GetPolygon();

				long platId = 0;
				string platHandle = null;
				// A plate with the same outline ends the search; otherwise the last plate
				// containing the notch outline is kept.
				foreach (Plate plate in connectionDescriptor.Plates)
				{
					Polyline3d plate_geom = new Polyline3d();
					plate.GetBaseContourPolygon(0, ref plate_geom);
					if (polyline.IsEqualTo(plate_geom, new Tol()))
					{
						platId = plate.ASId;
						platHandle = plate.Handle;
						break;
					}
					if (plate_geom.IsInside(polyline))
					{
						platId = plate.ASId;
						platHandle = plate.Handle;
					}
				}
				bool cutBeamByBeamCreated = false;
				if (platId != 0)
				{
					// Only plates exported into the connection's Plates can cut; a matching plate
					// cut is welded.
					foreach (var plate in openModel.Connections[openModel.Connections.Count - 1].Plates)
					{
						// Plates are known by ASId followed by Handle, as AddPlate writes them.
						if (plate.OriginalModelId == platId + platHandle)
						{
							openModel.Connections[openModel.Connections.Count - 1].CutBeamByBeams.Add(new CutBeamByBeamData()
							{
								CuttingObject = new ReferenceElement(plate),
								ModifiedObject = new ReferenceElement(modBeamData),
								IsWeld = true,
								Method = CutMethod.ModifyObject,
								Orientation = CutOrientation.OtherToAxis,
								PlaneOnCuttingObject = DistanceComparison.LowerThanDist,
								WeldThickness = 0,
								WeldType = WeldType.Fillet
							});
							cutBeamByBeamCreated = true;
						}
					}
				}
				else
				{

					if (notch.HasDrivingPassiveConstructionObject)
					{
						// A driving object that is not a user construction object skips only this
						// notch.
						if (!(notch.DrivingPassiveConstructionObject is UserAutoConstructionObject obj))
							continue;
						// Each driver handle is matched to a joint beam other than the notched
						// one, and the cut is made against that beam's BeamData.
						foreach (var objId in obj.Drivers)
						{
							foreach (Beam beam in connectionDescriptor.Beams)
							{
								cuttingBeam = beam;
								if (string.Compare(cuttingBeam.Handle, objId.Handle) == 0)
								{
									if (cuttingBeam.ASId != modifedBeam.ASId)
									{
										bool isWelded = IsWelded(cuttingBeam, modifedBeam);
										foreach (var beam2 in openModel.Connections[openModel.Connections.Count - 1].Beams)
										{
											if (beam2.OriginalModelId == cuttingBeam.ASId.ToString())
											{
												// A cut is made with the flag turned (a weld of its own leaves it unwelded), so one already
												// made is looked for with that flag; a further notch of the same beam is served by it.
												if (!ExistCutBeamByBeam(beam2, modBeamData, !isWelded, openModel))
												{
													openModel.Connections[openModel.Connections.Count - 1].CutBeamByBeams.Add(new CutBeamByBeamData()
													{
														CuttingObject = new ReferenceElement(beam2),
														ModifiedObject = new ReferenceElement(modBeamData),
														IsWeld = !isWelded,
														Method = CutMethod.ModifyObject,
														Orientation = CutOrientation.OtherToAxis,
														PlaneOnCuttingObject = DistanceComparison.LowerThanDist,
														WeldThickness = 0,
														WeldType = WeldType.Fillet
													});
												}
												// cutBeamByBeamCreated is set for a matching beam
												// even when its cut already existed, so no negative
												// plate is made.
												cutBeamByBeamCreated = true;
											}
										}
									}
								}
							}
						}
					}
				}
				// added PLATE
				if (!cutBeamByBeamCreated)
				{
					// Fallback: the notch outline becomes a negative plate, kept out of the
					// connection's Plates, that cuts the beam without a weld when AddPlate returns
					// it; a notch with no driving object gets the notch width in metres as
					// thickness.
					Plate plate = Plate.Create(notch.GetPolygon());
					PlateData plateData = AddPlate(openModel, plate, false);
					if(plateData != null)
					{
						plateData.IsNegativeObject = true;
						if (!notch.HasDrivingPassiveConstructionObject)
						{
							plateData.Thickness = notch.Width * 0.001; // it is hole
						}



						openModel.Connections[openModel.Connections.Count - 1].CutBeamByBeams.Add(new CutBeamByBeamData()
						{
							CuttingObject = new ReferenceElement(plateData),
							ModifiedObject = new ReferenceElement(modBeamData),
							IsWeld = false,
							Method = CutMethod.ModifyObject,
							Orientation = CutOrientation.OtherToAxis,
							PlaneOnCuttingObject = DistanceComparison.LowerThanDist
						});
					}
				}
			}
		}

		/// <summary>
		/// True when the last connection already has a cut between beams with these original ids
		/// and the same weld flag.
		/// </summary>
		private bool ExistCutBeamByBeam(BeamData cutBeam, BeamData modBeam, bool IsWelded, OpenModel openModel)
		{
			foreach (var cutBeamByBeam in openModel.Connections[openModel.Connections.Count - 1].CutBeamByBeams)
			{
				BeamData cObj = openModel.Connections[openModel.Connections.Count - 1].Beams.Find(beam => beam.Id == cutBeamByBeam.CuttingObject.Id);
				BeamData mObj = openModel.Connections[openModel.Connections.Count - 1].Beams.Find(beam => beam.Id == cutBeamByBeam.ModifiedObject.Id);
				if (cObj != null && cObj.OriginalModelId == cutBeam.OriginalModelId && mObj != null && mObj.OriginalModelId == modBeam.OriginalModelId && cutBeamByBeam.IsWeld == IsWelded)
					return true;
			}
			return false;
		}

		/// <summary>
		/// True when one weld point in connectionDescriptor is driven by a user construction object
		/// whose drivers include both beams' handles. Welds are gathered by AddWeld, so this reads
		/// them only after the connected items are exported.
		/// </summary>
		private bool IsWelded(Beam cutBeam, Beam modBeam)
		{
			foreach (WeldPoint weldPoint in connectionDescriptor.Welds)
			{
				if (weldPoint.HasDrivingPassiveConstructionObject)
				{
					if (weldPoint.DrivingPassiveConstructionObject is UserAutoConstructionObject obj)
					{
						var drivers = obj.Drivers;
						bool cuttingBeamWelded = false;
						bool modifierBeamWelded = false;
						foreach (var objId in drivers)
						{
							if (string.Compare(objId.Handle, cutBeam.Handle) == 0)
							{
								cuttingBeamWelded = true;
							}
							if (modBeam != null && string.Compare(objId.Handle, modBeam.Handle) == 0)
							{
								modifierBeamWelded = true;
							}
						}
						if (cuttingBeamWelded && modifierBeamWelded)
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Exports a folded plate: each fold becomes a PlateData kept only inside the
		/// FoldedPlateData, and each fold relation one BendData. For every fold touching a bend,
		/// the fold's region is cut by a strip along the bend and the ends of the cut edge become
		/// the bend's side boundary on that fold.
		/// </summary>
		public void AddFoldedPlates(OpenModel openModel, FoldedPlate foldedPlate)
		{
			FoldedPlateData foldedPlateData = new FoldedPlateData() { Bends = new List<BendData>(), Plates = new List<PlateData>() };
			PlateFold[] folds = foldedPlate.GetAllFolds();
			PlateFoldRelation[] relations = foldedPlate.GetAllFoldRelations();
			Dictionary<String, int> pIdDict = new Dictionary<string, int>();
			Dictionary<string, BendData> bendsDict = new Dictionary<string, BendData>();
			foreach (var p in folds)
			{
				var plateData = AddPlate(openModel, p, false);
				foldedPlateData.Plates.Add(plateData);
				// Folds are keyed as AddPlate keys plates, ASId followed by Handle, to give the
				// bends their plate ids.
				pIdDict.Add((p.ASId.ToString() + p.Handle), plateData.Id);
			}


			foreach (PlateFold plateF in folds)
			{
				var revitPlate = foldedPlateData.Plates.Find(x => x.OriginalModelId == plateF.ASId.ToString() + plateF.Handle);
				plateF.CS.GetCoordSystem(out Point3d origin, out Vector3d axisX, out Vector3d axisY, out Vector3d axisZ);


				var plateOrigin = new System.Windows.Media.Media3D.Point3D(origin.x, origin.y, origin.z);
				var plateVectorX = new System.Windows.Media.Media3D.Vector3D(axisX.x, axisX.y, axisX.z);
				var plateVectorY = new System.Windows.Media.Media3D.Vector3D(axisY.x, axisY.y, axisY.z);
				var plateVectorZ = new System.Windows.Media.Media3D.Vector3D(axisZ.x, axisZ.y, axisZ.z);
				double plateBPortioning = plateF.Portioning;
				// The fold's origin moves to its mid-thickness, as AddPlate does. Example:
				// Portioning 0 with the top on +z and 10 mm thickness moves it 5 mm along -z.
				plateOrigin += (plateF.TopIsZPositive ? 1 : -1) * (plateBPortioning - 0.5) * plateF.Thickness * plateVectorZ;

				// The fold frame is built in metres so the bend extents below, scaled to metres,
				// can be put in its local system.
				var foldedPlateTm = new CI.Geometry3D.Matrix44(new CI.Geometry3D.Point3D(plateOrigin.X * 0.001, plateOrigin.Y * 0.001, plateOrigin.Z * 0.001),
					CI.Geometry3D.GeomOperation.ToIndoVector3D(plateVectorX),
					CI.Geometry3D.GeomOperation.ToIndoVector3D(plateVectorY),
					CI.Geometry3D.GeomOperation.ToIndoVector3D(plateVectorZ));

				var foldedPlateVtx = plateF.GetOuterContour(plateF.CS, true, true).Vertices;

				foreach (Autodesk.AdvanceSteel.Modelling.PlateFoldRelation bend in relations)
				{

					BendData bendData = null;
					// A relation gets one BendData, made by the first fold that reaches it: the
					// driven plate is Plate1, the driver Plate2, the radius in metres.
					if (bendsDict.ContainsKey(bend.ASId.ToString()))
					{
						bendData = bendsDict[bend.ASId.ToString()];
					}
					else
					{
						bendData = new BendData()
						{
							Plate1Id = pIdDict[bend.DrivenPlate.ASId.ToString() + bend.DrivenPlate.Handle],
							Plate2Id = pIdDict[bend.DriverPlate.ASId.ToString() + bend.DriverPlate.Handle],
							Radius = bend.Radius * 0.001
						};
						foldedPlateData.Bends.Add(bendData);
						bendsDict.Add(bend.ASId.ToString(), bendData);
					}
					if (bend.DrivenPlate.Handle == plateF.Handle || bend.DriverPlate.Handle == plateF.Handle)
					{

						// bendlen = R / tan((π - |angle|) / 2) - t / tan((π - |angle|) / 2), in
						// millimetres. Example: a right-angle bend with R = 10 and t = 8 gives
						// tan(π/4) = 1, so 10 - 8 = 2 mm.
						double bendlen = 0;
						double extointr = 0;
						if (bend.Angle >= 0)
						{
							bendlen = bend.Radius / Math.Tan((Math.PI - bend.Angle) / 2);
							extointr = (plateF.Thickness) / Math.Tan((Math.PI - bend.Angle) / 2);
						}
						else
						{
							bendlen = bend.Radius / Math.Tan((Math.PI + bend.Angle) / 2);
							extointr = (plateF.Thickness) / Math.Tan((Math.PI + bend.Angle) / 2);
						}
						bendlen = bendlen - extointr;


						// The bend extents' centre, max and min points, in metres, in the fold's
						// local system.
						var centerPointFPLCS = foldedPlateTm.TransformToLCS(new System.Windows.Media.Media3D.Point3D(bend.GeomExtents.Center.x * 0.001, bend.GeomExtents.Center.y * 0.001, bend.GeomExtents.Center.z * 0.001));
						var maxPointFPLCS = foldedPlateTm.TransformToLCS(new System.Windows.Media.Media3D.Point3D(bend.GeomExtents.MaxPoint.x * 0.001, bend.GeomExtents.MaxPoint.y * 0.001, bend.GeomExtents.MaxPoint.z * 0.001));
						var minPointFPLCS = foldedPlateTm.TransformToLCS(new System.Windows.Media.Media3D.Point3D(bend.GeomExtents.MinPoint.x * 0.001, bend.GeomExtents.MinPoint.y * 0.001, bend.GeomExtents.MinPoint.z * 0.001));

						int edgeIndx = 0;
						System.Windows.Point p1 = default(System.Windows.Point), p2 = default(System.Windows.Point);
						var foldedPlateCenter = new System.Windows.Point(minPointFPLCS.X, minPointFPLCS.Y);
						var f2 = SyneLin.GeometricItems.PolylineHelper.RegionFromString(revitPlate.Region);
						// The fold's stored region is cut along the bend and written back; p1 and
						// p2 are the ends of the region edge nearest the bend centre.
						f2 = CutFoldedPlatebyArc(f2, foldedPlateVtx, bendlen, centerPointFPLCS, maxPointFPLCS, minPointFPLCS, ref edgeIndx, ref p1, ref p2);
						revitPlate.Region = SyneLin.GeometricItems.PolylineHelper.RegionToString(f2);

						// distance from closedState
						double dist1 = (p1 - foldedPlateCenter).LengthSquared;
						double dist2 = (p2 - foldedPlateCenter).LengthSquared;
						System.Windows.Media.Media3D.Point3D p_1, p_2;
						//project to GCS
						if (dist1 < dist2)
						{
							p_1 = foldedPlateTm.TransformToGCS(CI.Geometry3D.GeomOperation.To3D_XY(p1));
							p_2 = foldedPlateTm.TransformToGCS(CI.Geometry3D.GeomOperation.To3D_XY(p2));
						}
						else
						{
							p_1 = foldedPlateTm.TransformToGCS(CI.Geometry3D.GeomOperation.To3D_XY(p2));
							p_2 = foldedPlateTm.TransformToGCS(CI.Geometry3D.GeomOperation.To3D_XY(p1));
						}

						// The driven fold gives the end face normal and side boundary 1, the
						// driver fold side boundary 2.
						if (bend.DrivenPlate.Handle == plateF.Handle)
						{
							bendData.EndFaceNormal1 = new Vector3D { X = plateF.Normal.x, Y = plateF.Normal.y, Z = plateF.Normal.z };
							bendData.Point1OfSideBoundary1 = new Point3D { X = p_1.X, Y = p_1.Y, Z = p_1.Z };
							bendData.Point2OfSideBoundary1 = new Point3D { X = p_2.X, Y = p_2.Y, Z = p_2.Z };
						}
						else
						{
							bendData.Point1OfSideBoundary2 = new Point3D { X = p_1.X, Y = p_1.Y, Z = p_1.Z };
							bendData.Point2OfSideBoundary2 = new Point3D { X = p_2.X, Y = p_2.Y, Z = p_2.Z };
						}
					}
				}
			}
			// The folded plate goes to the last connection, made if there is none.
			if (openModel.Connections.Count == 0)
			{
				openModel.Connections.Add(new ConnectionData());
			}
			if (openModel.Connections[openModel.Connections.Count - 1].FoldedPlates == null)
				openModel.Connections[openModel.Connections.Count - 1].FoldedPlates = new List<FoldedPlateData>();
			openModel.Connections[openModel.Connections.Count - 1].FoldedPlates.Add(foldedPlateData);
		}
		/// <summary>
		/// Finds the contour vertices of the plate that are closest to the given points of a bend
		/// </summary>
		/// <param name="Max">Max point of bend</param>
		/// <param name="Min">Min point of bend</param>
		/// <param name="plate"></param>
		/// <returns> first - vertex closest to Max, second - vertex closest to Min</returns>
		private Tuple<Point3d, Point3d> GetClosestPoints(Point3d Max, Point3d Min, PlateFold plate)
		{
			// The plate frame is used in millimetres here; each contour vertex is carried to world
			// coordinates, and the nearest to Max and the nearest to Min are found independently,
			// the first of equal distances kept.
			plate.CS.GetCoordSystem(out Point3d origin, out Vector3d axisX, out Vector3d axisY, out Vector3d axisZ);

			CI.Geometry3D.Matrix44 foldedPlateTm = new CI.Geometry3D.Matrix44(
				new CI.Geometry3D.Point3D(origin.x, origin.y, origin.z),
				new CI.Geometry3D.Vector3D(axisX.x, axisX.y, axisX.z),
				new CI.Geometry3D.Vector3D(axisY.x, axisY.y, axisY.z),
				new CI.Geometry3D.Vector3D(axisZ.x, axisZ.y, axisZ.z));
			var foldedPlateVtx = plate.GetOuterContour(plate.CS, true, true).Vertices;

			double distance = double.MaxValue;
			Point3d closePoint = new Point3d();

			double distMax = double.MaxValue;
			Point3d maxPoint = new Point3d();

			foreach (var point in foldedPlateVtx)
			{
				var proj = foldedPlateTm.TransformToGCS(new CI.Geometry3D.Point3D(point.x, point.y, point.z));
				Point3d p = new Point3d(proj.X, proj.Y, proj.Z);
				var v = p - Max;
				double d = v.GetLength();
				if (distMax > d)
				{
					distMax = d;
					maxPoint = p;
				}
				v = p - Min;
				d = v.GetLength();
				if (distance > d)
				{
					distance = d;
					closePoint = p;
				}
			}

			return new Tuple<Point3d, Point3d>(maxPoint, closePoint);
		}

		/// <summary>
		/// Cuts a strip along the bend out of a fold's region and finds the edge left nearest the
		/// bend centre. len arrives in millimetres and the points in metres.
		/// </summary>
		private SyneLin.GeometricItems.Region CutFoldedPlatebyArc(SyneLin.GeometricItems.Region subject, Point3d[] pltContour, double len, System.Windows.Media.Media3D.Point3D centerPointFP, System.Windows.Media.Media3D.Point3D maxPointFP, System.Windows.Media.Media3D.Point3D minPointFP, ref int EdgeInx, ref System.Windows.Point PrevPoint, ref System.Windows.Point NextPoint)
		{
			len *= 0.001;

			System.Windows.Point rPoint, rPoint1, rPoint2, rPoint3;
			System.Windows.Media.Media3D.Vector3D vector = maxPointFP - minPointFP;

			vector.Normalize();
			// The bend line runs from the min to the max point and is lengthened by 2 len at each
			// end, so the strip reaches past the fold's edges.
			maxPointFP = maxPointFP + vector * 2 * len;
			minPointFP = minPointFP - vector * 2 * len;
			// Rotating the bend direction by 90 degrees in plane gives the offset direction for
			// the strip's width. Only the in-plane components are used.
			var vx = vector.X;
			vector.X = -vector.Y;
			vector.Y = vx;

			// The strip is 2 len wide: with len = 0.002 m its corners lie 0.002 m either side of
			// the lengthened line.
			var a = maxPointFP + vector * len;
			var b = maxPointFP - vector * len;
			var c = minPointFP - vector * len;
			var d = minPointFP + vector * len;

			rPoint = new System.Windows.Point(a.X, a.Y);
			rPoint1 = new System.Windows.Point(b.X, b.Y);
			rPoint2 = new System.Windows.Point(c.X, c.Y);
			rPoint3 = new System.Windows.Point(d.X, d.Y);

			var rPlg = new CI.Geometry2D.PolyLine2D(4) { StartX = rPoint.X, StartY = rPoint.Y };
			rPlg.Segments.Add(new CI.Geometry2D.LineSegment2D() { EndX = rPoint1.X, EndY = rPoint1.Y });
			rPlg.Segments.Add(new CI.Geometry2D.LineSegment2D() { EndX = rPoint2.X, EndY = rPoint2.Y });
			rPlg.Segments.Add(new CI.Geometry2D.LineSegment2D() { EndX = rPoint3.X, EndY = rPoint3.Y });
			rPlg.Segments.Add(new CI.Geometry2D.LineSegment2D() { EndX = rPoint.X, EndY = rPoint.Y });

			CI.Geometry2D.ClipperController cc = new CI.Geometry2D.ClipperController(5);
			var subjClip = SyneLin.GeometricItems.Geometry2DConvertor.Convert(subject);
			cc.Add(subjClip, ClipperLib.PolyType.ptSubject);
			cc.Add(rPlg, ClipperLib.PolyType.ptClip);

			// The strip is subtracted from the region; of the pieces left, the one with the most
			// outline segments is kept.
			var closedRes = cc.Difference();


			CI.Geometry2D.IRegion2D rReg = closedRes.First();
			foreach (var reg in closedRes)
			{
				if (reg.Outline.Segments.Count > rReg.Outline.Segments.Count)
				{
					rReg = reg;
				}
			}
			System.Windows.Point center = new System.Windows.Point(centerPointFP.X, centerPointFP.Y);

			// After the segments are put in the subject's order, the edge whose two ends have the
			// least summed distance to the bend centre is chosen; EdgeInx is its one-based index.
			SyneLin.Connections.Commands.GeometryTools.SortSegments(rReg.Outline, subjClip.Outline);

			PrevPoint = rReg.Outline.StartPoint;
			NextPoint = rReg.Outline.Segments[0].EndPoint;
			EdgeInx = 1;
			var lenInter = (center - rReg.Outline.StartPoint);
			var lenIntra = (center - rReg.Outline.Segments[0].EndPoint);
			var wLenMin = lenInter.Length + lenIntra.Length;
			for (int i = 1; i < rReg.Outline.Segments.Count; i++)
			{
				lenInter = (center - rReg.Outline.Segments[i - 1].EndPoint);
				lenIntra = (center - rReg.Outline.Segments[i].EndPoint);
				var wLen = lenInter.Length + lenIntra.Length;
				if (wLenMin > wLen)
				{
					PrevPoint = rReg.Outline.Segments[i - 1].EndPoint;
					NextPoint = rReg.Outline.Segments[i].EndPoint;
					EdgeInx = i + 1;
					wLenMin = wLen;
				}
			}
			return SyneLin.GeometricItems.Geometry2DConvertor.Convert(rReg);
		}
		#region addPlatePortedMethods

		/// <summary>
		/// Converts a plate into a PlateData: material, thickness and frame in metres, and its
		/// outline as a path string. The plate is added to the last connection's Plates only when
		/// addPlateToOpenModel is true, but always to connectionDescriptor.Plates. A plate with
		/// fewer than three contour points gives null, after its id is taken.
		/// </summary>
		public PlateData AddPlate(OpenModel openModel, Plate plate, bool addPlateToOpenModel = true)
		{

			Material materialOM = GetMaterial2(openModel, plate.Material);
			// OriginalModelId, ASId followed by Handle, is the name bolts, anchors, welds and cuts
			// use for this plate.
			PlateData plateData = new PlateData
			{
				Id = plateId++,
				Material = materialOM.Name,
				Thickness = plate.Thickness * 0.001,
				OriginalModelId = plate.ASId.ToString() + plate.Handle
			};

			Point3d origin; Vector3d axisX, axisY, axisZ;
			Matrix3d tm = plate.CS;

			Polyline3d edgeOfBox = plate.GetOuterContour(tm, true, true);
			Point3d[] contour = null;
			// A circular outline becomes a regular 24-gon of its radius in the plate's own plane.
			if (edgeOfBox.IsCircle)
			{
				var info = edgeOfBox.VertexInformation[0];
				Point3d center = info.Center;
				double rad = info.Radius;
				contour = new Point3d[24];
				for (int i = 0; i < 24; i++)
				{
					double angle = 2 * Math.PI / 24 * i;
					double xx = rad * Math.Cos(angle);
					double yy = rad * Math.Sin(angle);
					Point3d whead = new Point3d(xx + center.x, yy + center.y, 0);
					contour[i] = whead;
				}
			}
			else
			{
				contour = edgeOfBox.Vertices;
			}
			if (contour.Length < 3)
				return null;
			tm.GetCoordSystem(out origin, out axisX, out axisY, out axisZ);
			Point3d[] plate_vrtx = contour;

			System.Windows.Media.Media3D.Point3D startPointLCS = new System.Windows.Media.Media3D.Point3D(origin.x, origin.y, origin.z);
			System.Windows.Media.Media3D.Vector3D vecX = new System.Windows.Media.Media3D.Vector3D(axisX.x, axisX.y, axisX.z);
			System.Windows.Media.Media3D.Vector3D vecY = new System.Windows.Media.Media3D.Vector3D(axisY.x, axisY.y, axisY.z);
			System.Windows.Media.Media3D.Vector3D vecZ = new System.Windows.Media.Media3D.Vector3D(axisZ.x, axisZ.y, axisZ.z);

			double portioning = plate.Portioning; // the way of centering
			// The origin moves to mid-thickness. Example: Portioning 1 with the top on +z and 20
			// mm thickness gives (1 - 0.5) × 20 = 10 mm along +z.
			startPointLCS += (plate.TopIsZPositive ? 1 : -1) * (portioning - 0.5) * plate.Thickness * vecZ;

			System.Windows.Media.Media3D.Vector3D pOrigin = new System.Windows.Media.Media3D.Vector3D(startPointLCS.X, startPointLCS.Y, startPointLCS.Z);

			pOrigin *= CssUnitScale;

			plateData.Origin = new Point3D() { X = pOrigin.X, Y = pOrigin.Y, Z = pOrigin.Z };
			plateData.AxisX = new Vector3D() { X = vecX.X, Y = vecX.Y, Z = vecX.Z };
			plateData.AxisY = new Vector3D() { X = vecY.X, Y = vecY.Y, Z = vecY.Z };
			plateData.AxisZ = new Vector3D() { X = vecZ.X, Y = vecZ.Y, Z = vecZ.Z };

			// The region is path text in the M, L, A and Z form that
			// PolylineHelper.RegionFromString reads back in AddFoldedPlates, in metres with
			// invariant-culture numbers.
			StringBuilder sb = new StringBuilder();
			var firstV = plate_vrtx[0];
			var first = new System.Windows.Point(firstV.x * CssUnitScale, firstV.y * CssUnitScale);
			sb.AppendFormat("M {0} {1}", first.X.ToString(CultureInfo.InvariantCulture),
						 first.Y.ToString(CultureInfo.InvariantCulture));
			for (int v = 1; v <= plate_vrtx.Length; v++) 
			{
				if (v == plate_vrtx.Length)
				{
					sb.Append(" Z");
				}
				else
				{
					var vertice = plate_vrtx[v];
					var vertice_p = new System.Windows.Point(vertice.x * CssUnitScale, vertice.y * CssUnitScale);
					var len = first - vertice_p;
					// A vertex within 2 mm of the last written point is dropped: the squared limit
					// 0.001 × 0.001 × 4 equals (0.002 m) squared.
					if (len.LengthSquared < 0.001 * 0.001 * 4)
					{
						continue; //! do not add vertice with the same point 
					}
					// Vertex information at index v - 1 describes the edge from the previous
					// vertex to this one.
					int vId = v - 1;
					// bulge
					if (edgeOfBox.VertexInformation.ElementAtOrDefault(vId) != null && edgeOfBox.VertexInformation[vId].Type == Autodesk.AdvanceSteel.Geometry.VertexInfo.VertexInfoType.kBulge)
					{
						Point3d pA = plate_vrtx[v - 1];
						var k = edgeOfBox.VertexInformation[vId].GetBulgeVector(pA, vertice);
						System.Windows.Point c = new System.Windows.Point(edgeOfBox.VertexInformation[vId].Center.x * 0.001, edgeOfBox.VertexInformation[vId].Center.y * 0.001);
						double r = edgeOfBox.VertexInformation[vId].Radius * 0.001;
						// det is the cross product of the vectors from the arc centre to the last
						// written point and to this point; its sign gives the arc's turn.
						var det = (first.X - c.X) * (vertice_p.Y - c.Y) - (first.Y - c.Y) * (vertice_p.X - c.X);

						var dir = vertice_p - first;
						var ll = dir.Length/2;
						dir.Normalize();

						var ll3 = System.Windows.Vector.Multiply(ll, dir);
						var llP = System.Windows.Point.Add(first, ll3);

						var len3 = c - llP;

						double type = 0; double clockWise = 0;
						// The bulge vector's side of the chord midpoint sets clockWise and, with
						// det, the type flag: on the same side a det of at least tolerance gives
						// 1, on the other side only a det below tolerance gives 1.
						if ((new System.Windows.Vector(k.x, k.y) * len3) > 0)
						{
							clockWise = 1;
							if (det < tolerance)
								type = 0;
							else
								type = 1;
						}
						else
						{
							clockWise = 0;
							if (det < tolerance)
								type = 1;
							else
								type = 0;
						}
						// The arc is written as the radius twice, 0, the clockWise flag, the type
						// flag and the end point.
						sb.AppendFormat(" A {0} {0} 0 {4} {1} {2} {3}",
						r.ToString(CultureInfo.InvariantCulture),
							type.ToString(CultureInfo.InvariantCulture),
							vertice_p.X.ToString(CultureInfo.InvariantCulture),
							vertice_p.Y.ToString(CultureInfo.InvariantCulture), clockWise);
					}
					else
					{
						sb.AppendFormat(" L {0} {1}",
							vertice_p.X.ToString(CultureInfo.InvariantCulture),
							vertice_p.Y.ToString(CultureInfo.InvariantCulture));
					}
					first = vertice_p;
				}
			}

			plateData.Region = sb.ToString();
			// A connection is made if none exists, even when the plate is not added to it.
			if (openModel.Connections.Count == 0)
			{
				openModel.Connections.Add(new ConnectionData());
			}
			if (addPlateToOpenModel)
			{
				if (openModel.Connections[openModel.Connections.Count - 1].Plates == null)
					openModel.Connections[openModel.Connections.Count - 1].Plates = new List<PlateData>();
				openModel.Connections[openModel.Connections.Count - 1].Plates.Add(plateData);

			}

			// connectionDescriptor.Plates feeds the plate search in AddCutBeamByBeam.
			connectionDescriptor.Plates.Add(plate);

			return plateData;
		}
		#endregion
		/// <summary>
		/// Exports a weld point as a zero-length weld at its origin, with its thickness in metres,
		/// the plates and beams it joins, and a weld type from its all-around seam. It goes to the
		/// last connection, which must exist, and to connectionDescriptor.Welds for IsWelded.
		/// </summary>
		public void AddWeld(OpenModel openModel, WeldPoint weld)
		{
			WeldData weldData = new WeldData()
			{
				Id = weldId++,
				ConnectedPartIds = new List<string>(),
			};

			weld.CS.GetCoordSystem(out Point3d origin, out Vector3d axisX, out Vector3d axisY, out Vector3d axisZ);
			weldData.Start = new Point3D() { X = origin.x * 0.001, Y = origin.y * 0.001, Z = origin.z * 0.001 };
			weldData.End = new Point3D() { X = origin.x * 0.001, Y = origin.y * 0.001, Z = origin.z * 0.001 };

			weldData.Thickness = 0.001 * weld.Thickness;
			IEnumerable<ObjectId> conObjects;
			// Only plates and beams among the main connected objects count, plates named ASId
			// followed by Handle.
			weld.GetConnectedObjects(out conObjects, AtomicElement.eAssemblyLocation.kMainConnectedObject);
			foreach (ObjectId objectId in conObjects)
			{
				FilerObject filerObject = DatabaseManager.Open(objectId);
				if (filerObject.IsKindOf(FilerObject.eObjectType.kPlate)
						|| filerObject.IsKindOf(FilerObject.eObjectType.kBeam))
				{
					string partId = filerObject.ASId.ToString();
					if (filerObject is Plate plate1)
					{
						partId = plate1.ASId + plate1.Handle;
					}
					weldData.ConnectedPartIds.Add(partId);
				}
			}

			Autodesk.AdvanceSteel.Modelling.WeldPattern.eWeldType asType = weld.GetWeldType(WeldPattern.eSeamPosition.kAllAround);

			// Seam types not listed below become fillet welds.
			switch (asType)
			{
				case WeldPattern.eWeldType.kPointIn:
					weldData.WeldType = WeldType.PlugWeld;
					break;
				case WeldPattern.eWeldType.kPlateEdge:
				case WeldPattern.eWeldType.kBevel:
				case WeldPattern.eWeldType.kV:
				case WeldPattern.eWeldType.kMidddleCandU:
				case WeldPattern.eWeldType.kFlare_V_Bevel:
				case WeldPattern.eWeldType.kFlangeWelding:
					weldData.WeldType = WeldType.PartialJointPenetrationWeld;
					break;
				case WeldPattern.eWeldType.kSquare:
				case WeldPattern.eWeldType.kFillet:
				case WeldPattern.eWeldType.kSketchedDemo1:
				case WeldPattern.eWeldType.kSketchedDemo2:
				case WeldPattern.eWeldType.kSketchedDemo3:
				case WeldPattern.eWeldType.kSketchedDemo4:
				case WeldPattern.eWeldType.kSketchedDemo5:
				case WeldPattern.eWeldType.kSketchedDemo6:
				case WeldPattern.eWeldType.kSketchedDemo7:
					weldData.WeldType = WeldType.PlugWeld;
					break;
				default:
					weldData.WeldType = WeldType.Fillet;
					break;
			}

			if (openModel.Connections[openModel.Connections.Count - 1].Welds == null)
				openModel.Connections[openModel.Connections.Count - 1].Welds = new List<WeldData>();
			openModel.Connections[openModel.Connections.Count - 1].Welds.Add(weldData);

			connectionDescriptor.Welds.Add(weld);

		}
		#region DictionaryMethods
		/// <summary>
		/// Splits a direction into an azimuth alpha in the XY plane and an elevation beta, both in
		/// radians. The vector is normalized as a local copy, since Vector3D is a value type. Axis
		/// directions are caught first by testing X, Y and Z against 1e-6, in that order. Example:
		/// (1, 1, √2) gives alpha = π/4 and beta = atan2(0.707, 0.707) = π/4.
		/// </summary>
		public static void GetAngles(System.Windows.Media.Media3D.Vector3D dirVect, out double alpha, out double beta)
		{
			dirVect.Normalize();
			bool normJAnd0 = (dirVect.X).IsZero(1e-6);
			bool normKAnd0 = (dirVect.Y).IsZero(1e-6);
			bool jAnd0 = (dirVect.Z).IsZero(1e-6);
			// Along z: alpha 0 and beta ±π/2 by the sign of Z.
			if (normKAnd0 && normJAnd0)
			{
				alpha = 0.0;
				if (dirVect.Z > 0)
				{
					beta = Math.PI / 2.0;
				}
				else
				{
					beta = -Math.PI / 2.0;
				}
			}
			else if (normKAnd0 && jAnd0)
			{
				// Along x: beta 0, alpha 0 for +X and π for -X.
				alpha = 0.0;
				if (dirVect.X > 0)
				{
					beta = 0.0;
				}
				else
				{
					alpha = Math.PI;
					beta = 0.0;
				}
			}
			else if (normJAnd0 && jAnd0)
			{
				// Along y: beta 0, alpha ±π/2 by the sign of Y.
				beta = 0.0;
				if (dirVect.Y > 0)
				{
					alpha = Math.PI / 2.0;
				}
				else
				{
					alpha = -Math.PI / 2.0;
				}
			}
			else
			{
				alpha = Math.Atan2(dirVect.Y, dirVect.X);
				// In the XZ plane alpha is 0 or π and beta is measured against |X|.
				if (dirVect.Y.IsZero())
				{
					alpha = (dirVect.X.IsGreater(0)) ? 0 : Math.PI;
					beta = Math.Atan2(dirVect.Z, Math.Abs(dirVect.X));
					return;
				}

				// with Atan2
				double lenghtXY = Math.Sqrt(dirVect.X * dirVect.X + dirVect.Y * dirVect.Y);
				beta = Math.Atan2(dirVect.Z, lenghtXY);
				// Atan2 may give -π; it is folded onto π so both give one value.
				if ((alpha.IsEqual(Math.PI, 1e-6)) || ((-alpha).IsEqual(Math.PI, 1e-6)))
				{
					alpha = Math.PI;
				}
			}
		}

		#endregion

		internal const Autodesk.AdvanceSteel.Profiles.ProfileType.eCommonData kHeight = Autodesk.AdvanceSteel.Profiles.ProfileType.eCommonData.kHeight;

		/// <summary>
		/// Backing collections for LoadCaseCategories and LoadNatures, made anew by each
		/// AddLoadCases call.
		/// </summary>
		IDictionary<int, Category> m_loadCasesCategory;
		List<LoadNature> m_loadNatures;


		// feet to m
		private const double unIn = 3.28083989501312;
		private const double limits = 1.0E-3;


		/// <summary>
		/// Millimetres to metres; dividing by it goes back, as AddBeam does for node coordinates.
		/// </summary>
		internal const double CssUnitScale = 0.001;  // mm -> m
		/// <summary>
		/// Up to ten decimals without trailing zeros: 1000.50 prints as 1000.5 and 1000 as 1000, so
		/// equal coordinates give equal node keys.
		/// </summary>
		internal const string numberFormat = "0.##########";


	}
}

/*
 * Collects Advance Steel model objects that the user picks and turns them into connection
 * selections, each holding a connection point, beam ids and ids of connected parts. GetSelection
 * asks for a point, then beams, then connected objects. GetBulkSelection takes one pick and
 * converts plates, folds, bolt and anchor patterns, welds and beams into sorter items. Each item
 * carries a local matrix built by CreateMatrix and, for plates, a contour in global coordinates.
 * ItemsSorter groups the items into joints, and each joint is mapped back to object ids.
 * RefreshSelection adds objects tied to user auto construction objects to an id list in place, and
 * both entry points switch to WCS first.
 */
namespace PrideZa.AdvanceSteelPlugin
{
	using Autodesk.AdvanceSteel.CADAccess;
	using Autodesk.AdvanceSteel.CADLink.Database;
	using Autodesk.AdvanceSteel.ConstructionTypes;
	using Autodesk.AdvanceSteel.Modelling;
	using CI.Geometry3D;
	using PrideZa.BIM.Common;
	using PrideZa.CADCommon;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;
	using Plate = global::Autodesk.AdvanceSteel.Modelling.Plate;

	public class AdvanceSteelToIdeaTool
	{
		/// <summary>
		/// Profile name given to the placeholder StraightBeam built for anchor patterns; the joint
		/// conversion checks ProfName against it to keep that placeholder out of Beams and
		/// SelectedBeams.
		/// </summary>
		private const string FakeAnchorItem = "Anchor";

		public string ExportedConDir { get; set; }

		/// <summary>
		/// Returns null if the point prompt throws or no beams are picked. With skipConPointAndBeam
		/// set, Beams and SelectedBeams stay empty and ConnectionPoint is never assigned. With
		/// skipConnectedParts set, ConectedObjects stays an empty list.
		/// </summary>
		internal SelectionDescriptor GetSelection(bool skipConnectedParts = false, bool skipConPointAndBeam = false)
		{
			SelectionDescriptor selection;
			selection = new SelectionDescriptor
			{
				Beams = new List<ObjectId>(),
				SelectedBeams = new List<Beam>(),
				ConectedObjects = new List<ObjectId>()
			};
			// set WCS coordination system
			AcadCoordSysToolbox.SetWcsCoordSys();

			if (!skipConPointAndBeam)
			{
				// get connectionPoint
				try
				{
					// Any exception from the point prompt ends the whole selection with null,
					// before beams are asked for.
					selection.ConnectionPoint = UserInteraction.GetPoint("Get connection point");
				}
				catch (Exception)
				{
					return null;
				}

				// get beam
				UserInteraction.PrintMess("Get beams");
				selection.Beams = UserInteraction.SelectObjects();
				if (selection.Beams == null || selection.Beams.Count == 0)
				{
					return null;
				}

				// Converts the picked ids into Beam objects in SelectedBeams; ids of other object
				// types stay in Beams but get no entry there.
				GetSelectedBeams(selection);
			}

			if (!skipConnectedParts)
			{
				// Get connection objects
				UserInteraction.PrintMess("Get connection objects");
				selection.ConectedObjects = UserInteraction.SelectObjects();
				// Grows the picked list in place with objects linked through user auto
				// construction objects.
				RefreshSelection(selection.ConectedObjects);
			}

			return selection;
		}

		/// <summary>
		/// Works in two passes over the list as passed in, then appends what they gathered. The
		/// first pass finds MainAlias objects driven by a UserAutoConstructionObject and gathers
		/// that construction object. The second pass gathers the CreatedObjects of any construction
		/// object already in the list. Construction objects gathered in the first pass are only
		/// appended, so their created objects are not expanded here. Ids whose handle resolves to
		/// null are skipped but stay in the list.
		/// </summary>
		public static void RefreshSelection(List<ObjectId> selection)
		{
			var autoConstructionBlocks = new List<ObjectId>();
			foreach (ObjectId selectedObject in selection)
			{
				var objectFiler = FilerObject.GetFilerObjectByHandle(selectedObject.Handle);
				if (objectFiler == null)
				{
					continue;
				}

				if (objectFiler is MainAlias alias && alias.HasDrivingPassiveConstructionObject)
				{
					if (alias.DrivingPassiveConstructionObject is UserAutoConstructionObject userAuto &&
						!selection.Contains(userAuto.GetObjectId()))
					{
						autoConstructionBlocks.Add(userAuto.GetObjectId());
					}
				}
			}
			foreach (ObjectId selectedObject in selection)
			{
				var objectFiler = FilerObject.GetFilerObjectByHandle(selectedObject.Handle);
				if (objectFiler == null)
				{
					continue;
				}


				if (objectFiler.Type() == FilerObject.eObjectType.kUserAutoConstructionObject)
				{
					foreach (var item in (objectFiler as UserAutoConstructionObject).CreatedObjects)
					{
						if (!selection.Contains(item.GetObjectId()))
						{
							autoConstructionBlocks.Add(item.GetObjectId());
						}
					}
				}
				else if (!selection.Contains(objectFiler.GetObjectId()))
				{
					autoConstructionBlocks.Add(objectFiler.GetObjectId());
				}
			}

			// The same id can be gathered more than once, for example when two aliases share one
			// construction object, so each id is checked against the list again before it is
			// appended.
			autoConstructionBlocks.ForEach(x =>
			{
				if (!selection.Contains(x))
				{
					selection.Add(x);
				}
			});
		}

		/// <summary>
		/// Appends to SelectedBeams without clearing it, so a second call adds every beam again.
		/// Only straight, compound and poly beams are added; null results and other types are
		/// ignored.
		/// </summary>
		public static void GetSelectedBeams(SelectionDescriptor selection)
		{
			if (selection.SelectedBeams == null)
			{
				selection.SelectedBeams = new List<Beam>();
			}

			foreach (ObjectId beam in selection.Beams)
			{
				FilerObject obj = DatabaseManager.Open(beam);
				if (obj == null)
				{
					continue;
				}

				switch (obj.Type())
				{
					case FilerObject.eObjectType.kStraightBeam:
						var objBeam = obj as Beam;
						selection.SelectedBeams.Add(objBeam);
						break;

					case FilerObject.eObjectType.kCompound:
						var objComBeam = obj as CompoundStraightBeam;
						selection.SelectedBeams.Add(objComBeam);
						break;

					case FilerObject.eObjectType.kPolyBeam:
						var objPolyBeam = obj as PolyBeam;
						selection.SelectedBeams.Add(objPolyBeam);
						break;
				}
			}
		}

		/// <summary>
		/// Reads the outer contour in the plate's own coordinate system, then maps each vertex to
		/// global coordinates with the matrix from CreateMatrix(Plate).
		/// </summary>
		private List<IPoint3D> GetContourPlatePoints(Plate contourPlate)
		{
			var onPlane = contourPlate.CS;
			var outerContour = contourPlate.GetOuterContour(onPlane, true, true);
			Autodesk.AdvanceSteel.Geometry.Point3d[] vertices;
			if (outerContour.IsCircle)
			{
				var vertexInfo = outerContour.VertexInformation[0];
				var circleCenter = vertexInfo.Center;
				var radius = vertexInfo.Radius;
				// A circular contour has no vertex list, so it is replaced by 24 points at 15
				// degree steps with z set to 0. For radius 100 at centre (0,0), i = 6 gives angle
				// pi/2 and the point (0,100,0).
				vertices = new Autodesk.AdvanceSteel.Geometry.Point3d[24];
				for (int i = 0; i < 24; i++)
				{
					var angle = Math.PI * 2 / 24 * i;
					var x = radius * Math.Cos(angle);
					var y = radius * Math.Sin(angle);
					var vertex = new Autodesk.AdvanceSteel.Geometry.Point3d(x + circleCenter.x, y + circleCenter.y, 0);
					vertices[i] = vertex;
				}
			}
			else
			{
				vertices = outerContour.Vertices;
			}

			var returnPoly = new List<IPoint3D>();
			var mat = CreateMatrix(contourPlate);
			foreach (Autodesk.AdvanceSteel.Geometry.Point3d point in vertices)
			{
				returnPoly.Add(mat.TransformToGCS(new Point3D(point.x, point.y, point.z)));
			}

			return returnPoly;
		}

		private List<Point3D> GetBoltPositions(ScrewBoltPattern boltGroup)
		{
			Autodesk.AdvanceSteel.Geometry.Point3d[] points;
			// Midpoints are copied as GetMidpoints returns them, with no matrix applied, unlike
			// plate contours.
			boltGroup.GetMidpoints(out points);
			var result = new List<Point3D>();
			foreach (Autodesk.AdvanceSteel.Geometry.Point3d point3D in points)
			{
				result.Add(new Point3D()
				{
					X = point3D.x,
					Y = point3D.y,
					Z = point3D.z,
				});
			}

			return result;
		}

		internal static double tolerance = 1E-09;

		/// <summary>
		/// Returns an empty list when nothing comes back from the pick, because an
		/// ApplicationException leaves selection null. Other exceptions are not caught here.
		/// </summary>
		internal List<SelectionDescriptor> GetBulkSelection(bool skipConnectedParts = false, bool skipConPointAndBeam = false)
		{
			// set WCS coordination system
			AcadCoordSysToolbox.SetWcsCoordSys();
			List<ObjectId> selection = null;

			try
			{
				UserInteraction.PrintMess("Create bulk selection");
				selection = UserInteraction.SelectObjects();
				RefreshSelection(selection);
			}
			catch (ApplicationException)
			{
				// Something was not selected
			}

			if (selection == null)
			{
				return new List<SelectionDescriptor>();
			}

			// Divide selection into arrays for belongs to plates
			var beams = new List<Member>();
			var plates = new List<PrideZa.BIM.Common.Plate>();
			var welds = new List<Weld>();
			var fasteners = new List<FastenerGrid>();

			// From here on, Items are compared by the ASId of their parent object. The setter is
			// static, so the comparer stays in place after this method returns, and every Item
			// compared must have a FilerObject parent.
			Item.CustomComparer = new ItemEqualityComparer();
			foreach (ObjectId item in selection)
			{
				// Despite its name, this holds whatever model object the id refers to.
				var plane = FilerObject.GetFilerObjectByHandle(item.Handle);
				if (plane == null)
				{
					continue;
				}

				switch (plane.Type())
				{
					case FilerObject.eObjectType.kPlate:
						{
							var plate = GetPlateItem(plane);

							plates.Add(plate);
						}

						break;
					case FilerObject.eObjectType.kFoldedPlate:
						// Each fold of a folded plate becomes its own plate item, with its own
						// matrix, contour and thickness.
						foreach (var fold in (plane as FoldedPlate).GetAllFolds())
						{
							var mat = CreateMatrix(fold);
							List<IPoint3D> vertex = GetContourPlatePoints(fold);
							plates.Add(new PrideZa.BIM.Common.Plate(fold, mat, vertex, fold.Thickness));
						}

						break;
					// Each bolt pattern case works the same way. A type check guards the cast, the
					// matrix comes from the ActiveConstructionElement overload, and the bolt
					// midpoints become the grid positions. Using continue instead of break has the
					// same effect here, moving on to the next picked id.
					case FilerObject.eObjectType.kBoltPattern:
						{
							if (!(plane is ScrewBoltPattern bolts))
							{
								continue;
							}

							var mat = CreateMatrix(bolts);
							var vertex = GetBoltPositions(bolts);

							fasteners.Add(new FastenerGrid(bolts, mat, vertex));
							continue;
						}

					case FilerObject.eObjectType.kFinitRectScrewBoltPattern:
						{
							if (!(plane is FinitRectScrewBoltPattern rectFinitBolts))
							{
								continue;
							}

							var mat = CreateMatrix(rectFinitBolts);
							var vertex = GetBoltPositions(rectFinitBolts);

							fasteners.Add(new FastenerGrid(rectFinitBolts, mat, vertex));
							continue;
						}

					case FilerObject.eObjectType.kInfinitRectScrewBoltPattern:
						{
							if (!(plane is InfinitRectScrewBoltPattern rectInfBolts))
							{
								continue;
							}

							var mat = CreateMatrix(rectInfBolts);
							var vertex = GetBoltPositions(rectInfBolts);

							fasteners.Add(new FastenerGrid(rectInfBolts, mat, vertex));
							continue;
						}

					case FilerObject.eObjectType.kInfinitMidScrewBoltPattern:
						{
							if (!(plane is InfinitMidScrewBoltPattern midBolts))
							{
								continue;
							}

							var mat = CreateMatrix(midBolts);
							var vertex = GetBoltPositions(midBolts);

							fasteners.Add(new FastenerGrid(midBolts, mat, vertex));
							continue;
						}

					case FilerObject.eObjectType.kCircleScrewBoltPattern:
						{
							if (!(plane is CircleScrewBoltPattern circleBolts))
							{
								continue;
							}

							var mat = CreateMatrix(circleBolts);
							var vertex = GetBoltPositions(circleBolts);

							fasteners.Add(new FastenerGrid(circleBolts, mat, vertex));
							continue;
						}

					case FilerObject.eObjectType.kWasherScrewBoltPattern:
						{
							if (!(plane is ScrewBoltPattern washerBolts))
							{
								continue;
							}

							var mat = CreateMatrix(washerBolts);
							var vertex = GetBoltPositions(washerBolts);

							fasteners.Add(new FastenerGrid(washerBolts, mat, vertex));
							continue;
						}

					// An anchor is added as a fastener grid. If its construction object has
					// drivers, and the first driver is a Beam, a placeholder member is also built
					// between the anchor centre and that beam's CenterPoint, using the beam's LCS
					// and cross-section bounds.
					case FilerObject.eObjectType.kAnchorPattern:
						{
							if (!(plane is AnchorPattern anchorBolts))
							{
								continue;
							}

							var mat = CreateMatrix(anchorBolts);
							var vertex = GetBoltPositions(anchorBolts);

							fasteners.Add(new FastenerGrid(anchorBolts, mat, vertex));

							// Find a beam to which is the anchor connected
							var drivers = anchorBolts.DrivingPassiveConstructionObject?.Drivers;
							if (drivers == null || !drivers.Any())
							{
								continue;
							}

							Beam beam = FilerObject.GetFilerObjectByHandle(drivers.First().Handle) as Beam;
							if (beam == null)
							{
								continue;
							}

							var memb = GetMemberItem(beam);

							// Create a fake member to beam
							var beamBasePoint = beam.GetPointAtStart();
							var beamEndPoint = beam.GetPointAtEnd();
							Autodesk.AdvanceSteel.Geometry.Point3d start;
							Autodesk.AdvanceSteel.Geometry.Point3d end;

							// The placeholder runs from the anchor when the beam start is nearer
							// the anchor than the beam end. Example: beam from (0,0,0) to
							// (0,0,3000), anchor at (0,0,-10): distances are 10 and 3010, so it
							// runs from the anchor to the beam's CenterPoint.
							if (beamBasePoint.DistanceTo(anchorBolts.CenterPoint) < beamEndPoint.DistanceTo(anchorBolts.CenterPoint))
							{
								start = new Autodesk.AdvanceSteel.Geometry.Point3d(anchorBolts.CenterPoint.x, anchorBolts.CenterPoint.y, anchorBolts.CenterPoint.z);
								end = beam.CenterPoint;
							}
							else
							{
								start = beam.CenterPoint;
								end = new Autodesk.AdvanceSteel.Geometry.Point3d(anchorBolts.CenterPoint.x, anchorBolts.CenterPoint.y, anchorBolts.CenterPoint.z);
							}

							var fakeBeam = new Member(
								new StraightBeam(FakeAnchorItem, new Autodesk.AdvanceSteel.Geometry.Point3d(), new Autodesk.AdvanceSteel.Geometry.Point3d(), new Autodesk.AdvanceSteel.Geometry.Vector3d()),
								memb.LCS,
								new Point3D(start.x, start.y, start.z),
								new Point3D(end.x, end.y, end.z),
								memb.CrossSectionBounds);

							beams.Add(fakeBeam);
							continue;
						}

					case FilerObject.eObjectType.kWeldPoint:
						{
							if (!(plane is WeldPoint weldPoint))
							{
								continue;
							}

							// Only connected objects that are beams or plates are kept, with the
							// plate test made first. A weld needs at least two such parts, and
							// only the first two are passed to Weld.
							weldPoint.GetConnectedObjects(out var connectedObjs);
							var eitherPart = new List<Item>();

							// Get one of connected plates or member index
							foreach (var connectedObj in connectedObjs)
							{
								var eitherPart3 = DatabaseManager.Open(connectedObj);
								if (eitherPart3.IsKindOf(FilerObject.eObjectType.kBeam) || eitherPart3.IsKindOf(FilerObject.eObjectType.kPlate))
								{
									// Got plate?
									if (eitherPart3 is Plate plate)
									{
										eitherPart.Add(GetPlateItem(plate));
									}
									else if (eitherPart3 is Beam beamConnected)
									{
										eitherPart.Add(GetMemberItem(beamConnected));
									}
								}
							}

							if (eitherPart.Count <= 1)
							{
								continue;
							}

							welds.Add(new Weld(weldPoint, eitherPart[0], eitherPart[1]));
							continue;
						}

					case FilerObject.eObjectType.kStraightBeam:
					case FilerObject.eObjectType.kPolyBeam:
						// Only straight and poly beams become members here.
						if (plane is Beam memberBeam)
						{
							var member = GetMemberItem(memberBeam);

							beams.Add(member);
						}

						break;
				}
			}

			var items = new SorterData
			{
				Members = beams,
				Plates = plates,
				Welds = welds,
				Fasteners = fasteners,
			};

			// Groups all items into joints using default sorter settings.
			var sorter = new ItemsSorter();
			var sorterSettings = new SorterSettings();
			var result = sorter.Sort(items, sorterSettings);

			// convert result
			var selections = new List<SelectionDescriptor>();
			// Each joint becomes one descriptor at the joint's location. Its members fill Beams
			// and SelectedBeams. Plates, stiffening members, fasteners and welds fill
			// ConectedObjects. Items whose parent is not a FilerObject are skipped.
			foreach (var connection in result.Joints)
			{
				var entry = new SelectionDescriptor
				{
					Beams = new List<ObjectId>(),
					ConnectionPoint = new Autodesk.AdvanceSteel.Geometry.Point3d(connection.Location.X, connection.Location.Y, connection.Location.Z),
					SelectedBeams = new List<Beam>(),
				};

				foreach (var member in connection.Members)
				{
					if (!(member.Parent is FilerObject))
					{
						continue;
					}

					if (member.Parent is StraightBeam && (member.Parent as StraightBeam).ProfName == FakeAnchorItem)
					{
						// Dont put fake anchor beam inot selection
						continue;
					}

					entry.Beams.Add(((FilerObject)member.Parent).GetObjectId());
					// Every member left at this point was built by GetMemberItem from a Beam, so
					// the cast holds.
					entry.SelectedBeams.Add((Beam)member.Parent);
				}

				entry.ConectedObjects = new List<ObjectId>();
				foreach (var plate in connection.Plates)
				{
					if (!(plate.Parent is FilerObject))
					{
						continue;
					}

					entry.ConectedObjects.Add(((FilerObject)plate.Parent).GetObjectId());
				}

				foreach (var member in connection.StiffeningMembers)
				{
					if (!(member.Parent is FilerObject))
					{
						continue;
					}

					entry.ConectedObjects.Add(((FilerObject)member.Parent).GetObjectId());
				}

				foreach (var fasterners in connection.Fasteners)
				{
					if (!(fasterners.Parent is FilerObject))
					{
						continue;
					}

					entry.ConectedObjects.Add(((FilerObject)fasterners.Parent).GetObjectId());
				}

				foreach (var weld in connection.Welds)
				{
					if (!(weld.Parent is FilerObject))
					{
						continue;
					}

					entry.ConectedObjects.Add(((FilerObject)weld.Parent).GetObjectId());
				}

				selections.Add(entry);
			}

			// check duplicate listings
			for (var i = 0; selections.Count > i + 1; i++)
			{
				for (var j = i + 1; selections.Count > j; j++)
				{
					var count = selections[i].Beams.Intersect(selections[j].Beams).Count();
					if (count == selections[i].Beams.Count)
					{
						// its dup
						if (selections[i].ConectedObjects.Count >= selections[j].ConectedObjects.Count)
						{
							selections.Remove(selections[j]);
							// After a removal the next descriptor has shifted into index j, so j
							// is stepped back to test that index again.
							j--;
						}
						else
						{
							selections.Remove(selections[i]);
							// Stepping i back and breaking makes the outer loop test the
							// descriptor that shifted into index i.
							i--;
							break;
						}
					}
				}
			}

			// Joints built by the sorter may lack the objects that auto constructions create, so
			// each connected list is expanded again.
			foreach (var item in selections)
			{
				// refresh selection because custom joint does not fing its own connetedObjcts
				RefreshSelection(item.ConectedObjects);
			}

			return selections;
		}

		/// <summary>
		/// Used both for picked plates and for plates found on weld points; the object must be a
		/// Plate for the matrix and contour calls.
		/// </summary>
		private PrideZa.BIM.Common.Plate GetPlateItem(FilerObject obj)
		{
			var plate = obj as Plate;
			var mat = CreateMatrix(plate);
			var vertex = GetContourPlatePoints(plate);

			return new PrideZa.BIM.Common.Plate(plate, mat, vertex, plate.Thickness);
		}

		/// <summary>
		/// Builds a member from the beam's coordinate system and its start and end points. The
		/// cross-section bounds come from the extents of the profile looked up by the beam's
		/// profile name, and the min and max x and y of those extents become a 2D Rect.
		/// </summary>
		private static Member GetMemberItem(Beam beam)
		{
			var mat = CreateMatrix(beam);
			var start = beam.GetPointAtStart();
			var end = beam.GetPointAtEnd();

			var p1 = new Point3D(start.x, start.y, start.z);
			var p2 = new Point3D(end.x, end.y, end.z);

			var profType = Autodesk.AdvanceSteel.Profiles.ProfilesManager.GetProfileType(new Autodesk.AdvanceSteel.Profiles.ProfileName(beam.ProfName));

			var type = profType.RunName;

			profType.GetGeometricalData(Autodesk.AdvanceSteel.Profiles.ProfileType.eCommonData.kCrossSectionGeometry);
			profType.GetGeometricalData(Autodesk.AdvanceSteel.Profiles.ProfileType.eCommonData.kCrossSectionDim);

			profType.GetGeomExtents(out var minPoint, out var maxPoint);

			var rect = new Rect(new Point(minPoint.x, minPoint.y), new Point(maxPoint.x, maxPoint.y));

			return new Member(beam, mat, p1, p2, rect);
		}

		/// <summary>
		/// Moves the origin along the plate's z axis by (Portioning - 0.5) * Thickness, with the
		/// sign flipped when TopIsZPositive is false. Example: thickness 20, portioning 0, top
		/// positive gives -10 along z. Portioning 0.5 gives no shift. Only the normalized x and y
		/// axes are passed to the matrix.
		/// </summary>
		private static Matrix44 CreateMatrix(Plate part)
		{
			part.CS.GetCoordSystem(out var origin, out var xAXis, out var yAXis, out var zAXis);
			var point1 = new System.Windows.Media.Media3D.Point3D(origin.x, origin.y, origin.z);

			System.Windows.Media.Media3D.Vector3D xVec1 = new System.Windows.Media.Media3D.Vector3D(xAXis.x, xAXis.y, xAXis.z);
			System.Windows.Media.Media3D.Vector3D yVec1 = new System.Windows.Media.Media3D.Vector3D(yAXis.x, yAXis.y, yAXis.z);
			System.Windows.Media.Media3D.Vector3D zVec1 = new System.Windows.Media.Media3D.Vector3D(zAXis.x, zAXis.y, zAXis.z);

			var protion = part.Portioning;

			point1 += (part.TopIsZPositive ? 1 : -1) * (protion - 0.5) * part.Thickness * zVec1;
			var translate = new System.Windows.Media.Media3D.Vector3D(point1.X, point1.Y, point1.Z);

			var origin1 = new Point3D(translate.X, translate.Y, translate.Z);
			var xVec = new CI.Geometry3D.Vector3D(xVec1.X, xVec1.Y, xVec1.Z);
			xVec = xVec.Normalize;
			var yVec = new CI.Geometry3D.Vector3D(yVec1.X, yVec1.Y, yVec1.Z);
			yVec = yVec.Normalize;

			return new CI.Geometry3D.Matrix44(origin1, xVec, yVec);
		}

		/// <summary>
		/// Uses the element's coordinate system origin and normalized x and y axes with no offset.
		/// </summary>
		private static Matrix44 CreateMatrix(ActiveConstructionElement part)
		{
			part.CS.GetCoordSystem(out var origin, out var xAXis, out var yAXis, out var zAXis);
			var origin1 = new Point3D(origin.x, origin.y, origin.z);

			var xVec = new CI.Geometry3D.Vector3D(xAXis.x, xAXis.y, xAXis.z);
			xVec = xVec.Normalize;
			var yVec = new CI.Geometry3D.Vector3D(yAXis.x, yAXis.y, yAXis.z);
			yVec = yVec.Normalize;

			return new CI.Geometry3D.Matrix44(origin1, xVec, yVec);
		}

		/// <summary>
		/// The y axis is computed as xVec * zVec from the normalized axes instead of being read
		/// from the coordinate system, and all three axes are passed to the matrix.
		/// </summary>
		private static Matrix44 CreateMatrix(Beam part)
		{
			part.CS.GetCoordSystem(out var origin, out var xAXis, out var yAXis, out var zAXis);
			var origin1 = new Point3D(origin.x, origin.y, origin.z);

			var xVec = new CI.Geometry3D.Vector3D(xAXis.x, xAXis.y, xAXis.z).Normalize;
			var zVec = new CI.Geometry3D.Vector3D(zAXis.x, zAXis.y, zAXis.z).Normalize;
			var yVec = (xVec * zVec).Normalize;

			return new CI.Geometry3D.Matrix44(origin1, xVec, yVec, zVec);
		}

		/// <summary>
		/// Midpoint of two corners. For min (0,0,0) and max (10,20,30) it returns (5,10,15).
		/// </summary>
		private Autodesk.AdvanceSteel.Geometry.Point3d CalculateCenterPoint(Autodesk.AdvanceSteel.Geometry.Point3d min, Autodesk.AdvanceSteel.Geometry.Point3d max)
		{
			var x = min.x + ((max.x - min.x) / 2);
			var y = min.y + ((max.y - min.y) / 2);
			var z = min.z + ((max.z - min.z) / 2);
			return new Autodesk.AdvanceSteel.Geometry.Point3d(x, y, z);
		}

		/// <summary>
		/// Equality and hash both use the ASId of the item's parent, so two items built from the
		/// same model object count as equal. An item whose parent is not a FilerObject would fail
		/// here.
		/// </summary>
		private class ItemEqualityComparer : IEqualityComparer<Item>
		{
			public bool Equals(Item x, Item y)
			{
				return (x.Parent as FilerObject).ASId.Equals((y.Parent as FilerObject).ASId);
			}

			public int GetHashCode(Item obj)
			{
				return (obj.Parent as FilerObject).ASId.GetHashCode();
			}
		}
	}
}

/*
 * Gathers steel connection data from a Revit model by mapping Revit elements to Advance Steel
 * filer objects, using the unique-id dictionary of the current Advance Steel document.
 * GetSelection and GetBulkSelection drive interactive picking, and both use ParseConnection to
 * fill a SelectionDescriptorRevit with beam object ids, beam objects, Revit element tuples and the
 * objects owned by the connection. GetBulkSelection also turns picked connections and weld points
 * into members, fastener grids and welds, lets ItemsSorter group them into joints, and builds one
 * descriptor per joint. FullyFillSelection rebuilds the beam lists of an existing descriptor from
 * its object ids. The remaining helpers convert Advance Steel coordinate systems, contours and
 * bolt midpoints into CI.Geometry3D types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.CADLink.Database;
using PrideZa.Revit;
using Math = System.Math;
using System.Windows;
using Autodesk.AdvanceSteel.ConstructionTypes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Steel;
using Autodesk.Revit.UI;
using Autodesk.AdvanceSteel.DocumentManagement;
using Autodesk.AdvanceSteel.Modelling;
using ASGeometry = Autodesk.AdvanceSteel.Geometry;
using Autodesk.Revit.UI.Selection;
using RvtDwgAddon;
using Autodesk.Revit.DB.Structure;
using FilerObject = Autodesk.AdvanceSteel.CADAccess.FilerObject;
using Autodesk.AdvanceSteel.Profiles;
using PrideZa.BIM.Common;
using CI.Geometry3D;
using Document = Autodesk.Revit.DB.Document;
using Plate = Autodesk.AdvanceSteel.Modelling.Plate;

namespace PrideZa.RevitPlugin
{
	/// <summary>
	///     Translator from Revit to Idea - used to traverse Revit model and find connections in the model.
	/// </summary>
	public class RevitToIdeaTool
	{
		/// <summary>
		/// Profile name that marks placeholder anchor members built in GetBulkSelection; joint
		/// building compares ProfName against it to leave those members out of the descriptors.
		/// </summary>
		private const string FakeAnchorItem = "Anchor";
		internal static double tolerance = 0.000000001;

		/// <summary>
		/// Revit units conversion
		/// </summary>
		private const double FEETTOMM = 304.8;

		public string ExportedConDir { get; set; }



		/// <summary>
		/// Resolves a Revit element to its Advance Steel object through its steel properties'
		/// UniqueID and the database's uid dictionary. It returns null when there is no current
		/// Advance Steel document, no current database, or the element carries no steel element
		/// properties.
		/// </summary>
		public static FilerObject GetFilerObject(Element element)
		{
			FilerObject result = null;
			var doc = DocumentManager.GetCurrentDocument();
			if (doc != null)
			{
				var cdb = doc.CurrentDatabase;
				if (cdb != null)
				{
					var steelElement =
						SteelElementProperties.GetSteelElementProperties(element);
					if (steelElement != null)
					{
						result =
							FilerObject.GetFilerObjectByHandle(
								cdb.getUidDictionary().GetHandle(steelElement.UniqueID));
					}
				}
			}
			return result;
		}


		/// <summary>
		/// Create list of IPoint3D for ContourPlate
		/// </summary>
		/// <param name="contourPlate"></param>
		/// <returns></returns>
		private List<IPoint3D> GetContourPlatePoints(Plate contourPlate)
		{
			// Filled by one of the two branches below: either 24 generated points for a circular
			// contour or the contour's own vertices.
			ASGeometry.Point3d[] points = null;

			ASGeometry.Matrix3d coordinateSystem = contourPlate.CS;
			// Because vertices are in WorldCS, we need to use OutputCoordSysSet(true)
			ASGeometry.Polyline3d outerContour = contourPlate.GetOuterContour(
                coordinateSystem, true, true);

			// A circular outer contour has no usable vertex list, so the first vertex's centre and
			// radius are used to approximate it with a polygon.
			if (outerContour.IsCircle)
			{
				var vertex = outerContour.VertexInformation[0];
				var center = vertex.Center;
				var radius = vertex.Radius;

				// make circle - 24 points
				points = new ASGeometry.Point3d[24];
				coordinateSystem.GetCoordSystem(out ASGeometry.Point3d csOrigin,
					out ASGeometry.Vector3d csX,
					out ASGeometry.Vector3d csY,
					out ASGeometry.Vector3d csZ);
				for (int i = 0; i < 24; i++)
				{
					// Each step is PI/12, which is 15 degrees, so the 24 points close the full
					// circle. For example, i = 6 gives PI/2, so x = 0 and y = radius, and the
					// point is the centre moved by one radius along the plate's Y axis.
					double angle = Math.PI / 12 * i;
					double x = radius * Math.Cos(angle);
					double y = radius * Math.Sin(angle);

					// The points lie in the plate's plane through the centre, using the X and Y
					// axes of the plate coordinate system.
					var p = new ASGeometry.Point3d(
						center.x + x * csX.x + y * csY.x,
						center.y + x * csX.y + y * csY.y,
						center.z + x * csX.z + y * csY.z);
					points[i] = p;
				}
			}
			else
			{
				points = outerContour.Vertices;
			}

			//transformation of ASTK points to Point3d
			List<IPoint3D> listOfIPoint3D = new List<IPoint3D>();
			foreach (var point in points)
			{
				listOfIPoint3D.Add(new Point3D(point.x,point.y,point.z));
			}			
			return listOfIPoint3D;
		}


		/// <summary>
		/// Get bolt position of particular bolt group
		/// </summary>
		/// <param name="boltGroup"></param>
		/// <returns></returns>
		private List<Point3D> GetBoltPositions(ScrewBoltPattern boltGroup)
		{			
			// GetMidpoints returns one midpoint per bolt of the pattern; each is copied into a
			// CI.Geometry3D Point3D with the same coordinates.
			boltGroup.GetMidpoints(out ASGeometry.Point3d[] returnList);
			List<Point3D> points = new List<Point3D>();
			foreach(var item in returnList)
			{
				points.Add(new Point3D() { X = item.x, Y = item.y, Z = item.z});
			}

			return points;
		}
		/// <summary>
		/// Main CAD function to get nodes and members in actual selection.
		/// </summary>
		/// <param name="uiApp"></param>
		/// <returns>SelectorDiscriptorRevit</returns>
		public SelectionDescriptorRevit GetSelection(UIApplication uiApp, ref List<Tuple<ElementId, long, Element>> selBeams, ref List<Element> connections)
		{
			// The three lists start empty so that ParseConnection and the loops below can add to
			// them with Contains checks that prevent duplicates.
			var selection = new SelectionDescriptorRevit()
			{
				Beams = new List<ObjectId>(),
				SelectedBeams = new List<Beam>(),
				ConectedObjects = new List<ObjectId>(),
			};
			var doc = uiApp.ActiveUIDocument.Document;
			// All picking and Advance Steel lookups happen inside this FabricationTransaction
			// scope, which ends before the descriptor is returned.
			using (var ts = new FabricationTransaction(doc, false, "Get beams"))
			{
				Reference sr = null;
				Selection sel = uiApp.ActiveUIDocument.Selection;
				sr = sel.PickObject(ObjectType.Element, "Select Connection");

				Element element = uiApp.ActiveUIDocument.Document.GetElement(sr.ElementId);

				// The user is prompted again until the picked element is a
				// StructuralConnectionHandler; any other pick is discarded.
				while (!(element is StructuralConnectionHandler))
				{
					sr = sel.PickObject(ObjectType.Element, "Select Connection");
					element = uiApp.ActiveUIDocument.Document.GetElement(sr.ElementId);
				}

				//Connection is gievn by StructuralConnectionHandler class
				if (element is StructuralConnectionHandler structuralConection)
				{
					connections.Add(element);

					ParseConnection(uiApp, ref selBeams, selection, structuralConection);

					// After the first connection, further elements can be picked. Extra
					// connections are parsed like the first one, while plain elements are added
					// only to ConectedObjects.
					var others = sel.PickObjects(ObjectType.Element, "Select connection objects");
					foreach (var obj in others)
					{
						var el = doc.GetElement(obj.ElementId);
						if (el is StructuralConnectionHandler structuralConectionh)
						{
							connections.Add(el);
							ParseConnection(uiApp, ref selBeams, selection, structuralConectionh);
						}
						else
						{
							// Non-connection elements are resolved through the Reference overload,
							// which reads the fabrication unique id from the document and
							// reference.
							var owner = GetFilerObject(doc, obj);
							if (owner != null)
							{
								// An auto-construction object contributes the objects it created
								// instead of itself; any other owner type is added directly. Both
								// paths skip ids already in the list.
								if (owner.Type() == FilerObject.eObjectType.kUserAutoConstructionObjectType)
								{
									//if it is complex object (plate) add all membwers to member list
									var autoConstruction = owner as UserAutoConstructionObject;
									foreach (var item in autoConstruction.CreatedObjects)
									{
										if (!selection.ConectedObjects.Contains(item.GetObjectId()))
										{
											selection.ConectedObjects.Add(item.GetObjectId());											
										}
									}
								}
								else
								{
									if (!selection.ConectedObjects.Contains(owner.GetObjectId()))
									{
										selection.ConectedObjects.Add(owner.GetObjectId());
									}
								}
							}
						}
					}

					// Revit reports the connection origin in feet, and each coordinate is
					// multiplied by 304.8 to get millimetres. For example, an origin X of 2 ft
					// becomes 609.6 mm.
					var point = structuralConection.GetOrigin();
					selection.ConnectionPoint = new ASGeometry.Point3d(point.X * FEETTOMM, point.Y * FEETTOMM, point.Z * FEETTOMM);
				}
			}
			return selection;
		}

		/// <summary>
		/// Rebuilds SelectedBeams and SelectedRevitBeams from selection.Beams. Each ObjectId goes
		/// to a filer handle, then a Guid, then a Revit Reference and element, and back to a filer
		/// object. Only elements that resolve to a Beam are added to SelectedBeams.
		/// </summary>
		public SelectionDescriptorRevit FullyFillSelection(UIApplication uiApp, SelectionDescriptorRevit selection)
		{
			List<Tuple<ElementId, long, Element>> selBeams = new List<Tuple<ElementId, long, Element>> { };
			selection.SelectedBeams = new List<Beam>{ };
			using (FabricationTransaction transaction = new FabricationTransaction(uiApp.ActiveUIDocument.Document, false, "Serialize objects"))
			{
				foreach (ObjectId objectId in selection.Beams)
				{
					Reference eRef = GetReferenceObject(uiApp.ActiveUIDocument.Document, objectId);
					Element el = uiApp.ActiveUIDocument.Document.GetElement(eRef);
					FilerObject elem = GetFilerObject(el);
					if(elem is Beam beam)
						selection.SelectedBeams.Add(beam);
					// Tuples pair the Revit element id with the Advance Steel ASId and are
					// recorded for every element except connection handlers.
					if (!(el is StructuralConnectionHandler))
						selBeams.Add(new Tuple<ElementId, long, Element>(eRef.ElementId, elem.ASId, el));
				}
			}

			selection.SelectedRevitBeams = selBeams;

			return selection;
		}

		/// <summary>
		/// Adds to the descriptor every straight or compound straight beam connected to the
		/// handler, deduplicated by object id; other filer object types are ignored. A Revit tuple
		/// is added only when the element is a FamilyInstance. The handler's own Advance Steel
		/// owner then adds its objects to ConectedObjects.
		/// </summary>
		private static void ParseConnection(UIApplication uiApp,
			ref List<Tuple<ElementId, long, Element>> selBeams, SelectionDescriptorRevit selection,
			StructuralConnectionHandler userConnectionHandler)
		{
			var connectionOwner = GetFilerObject(userConnectionHandler);
			var ids = userConnectionHandler.GetConnectedElementIds();
			foreach (var id in ids)
			{
				var el = uiApp.ActiveUIDocument.Document.GetElement(id);
				var owner = GetFilerObject(el);
				if (owner != null)
				{
					switch (owner.Type())
					{
						case FilerObject.eObjectType.kStraightBeamType:
							{
								// Because the Contains check on Beams guards both the tuple and
								// the beam additions, a beam already listed in the descriptor adds
								// nothing to selBeams on a later call.
								if (!selection.Beams.Contains(owner.GetObjectId()))
								{
									selection.Beams.Add(owner.GetObjectId());
									var beam = owner as Beam;
									if (el is FamilyInstance)
										selBeams.Add(new Tuple<ElementId, long, Element>(id, beam.ASId, el));
                                    if (!selection.SelectedBeams.Contains(beam))
                                        selection.SelectedBeams.Add(beam);
                                }

								break;
							}
						case FilerObject.eObjectType.kCompoundStraightBeamType:
							{
								if (!selection.Beams.Contains(owner.GetObjectId()))
								{
									selection.Beams.Add(owner.GetObjectId());
									var beam = owner as CompoundStraightBeam;
									if (el is FamilyInstance)
										selBeams.Add(new Tuple<ElementId, long, Element>(id, beam.ASId, el));
                                    if (!selection.SelectedBeams.Contains(beam))
                                        selection.SelectedBeams.Add(beam);
                                }
                                break;
							}
					}
				}
			}

			// Same expansion rule as in GetSelection: an auto-construction owner adds each created
			// object, and any other owner adds itself.
			if (connectionOwner != null)
			{
				if (connectionOwner.Type() == FilerObject.eObjectType.kUserAutoConstructionObjectType)
				{
					//if it is complex object (plate) add all membwers to member list
					var ownerUAC = connectionOwner as UserAutoConstructionObject;
					foreach (var o in ownerUAC.CreatedObjects)
					{
						if (!selection.ConectedObjects.Contains(o.GetObjectId()))
						{
							selection.ConectedObjects.Add(o.GetObjectId());
						}
					}
				}
				else
				{
					if (!selection.ConectedObjects.Contains(connectionOwner.GetObjectId()))
					{
						selection.ConectedObjects.Add(connectionOwner.GetObjectId());
					}
				}
			}
		}

		/// <summary>
		/// Looks up the Advance Steel object from the fabrication unique id behind a Revit
		/// reference. It returns null when no current Advance Steel document or database is
		/// available.
		/// </summary>
		public static FilerObject GetFilerObject(Document doc, Reference eRef)
		{
			FilerObject result = null;
			var doc2 = DocumentManager.GetCurrentDocument();
			if (doc2 != null)
			{
				var cdb = doc2.CurrentDatabase;
				if (cdb != null)
				{
					var gui = SteelElementProperties.GetFabricationUniqueID(doc, eRef);
					result = FilerObject.GetFilerObjectByHandle(cdb.getUidDictionary().GetHandle(gui));
				}
			}

			return result;
		}

		/// <summary>
		/// Reverse of GetFilerObject: an Advance Steel object handle gives a Guid, and the Guid
		/// gives a Revit Reference. The result is null when no Advance Steel document with a
		/// database is current.
		/// </summary>
		public Reference GetReferenceObject(Document doc, ObjectId objectId)
		{
			Reference r = null;

			var doc2 = DocumentManager.GetCurrentDocument();
			if (doc2 != null && doc2.CurrentDatabase != null)
			{
				Guid guid = FilerObject.GetFilerObjectByHandle(objectId.Handle).GetUniqueId();
				r = SteelElementProperties.GetReference(doc, guid);
			}

			return r;
		}

		/// <summary>
		/// Lets the user pick many elements. Each connection handler adds its beams as members and
		/// may add an anchor member and an anchor fastener grid; each weld point adds a weld.
		/// ItemsSorter then groups these items into joints, and each joint becomes one
		/// SelectionDescriptorRevit.
		/// </summary>
		internal List<SelectionDescriptorRevit> GetBulkSelection(UIApplication uiApp)
		{
			Document doc = uiApp.ActiveUIDocument.Document;

			List<Member> listMembers = new List<Member>();
			List<Member> listAnchors = new List<Member>();
			List<PrideZa.BIM.Common.Plate> listPlates = new List<PrideZa.BIM.Common.Plate>();
			List<Weld> listWelds = new List<Weld>();
			List<FastenerGrid> listFastenersGrids = new List<FastenerGrid>();
			// The comparer is assigned to a static property, so it stays in effect for every Item
			// comparison after this call, including those made by the sorter below.
			Item.CustomComparer = new ItemEqualityComparer();
			// Keyed by the connection element's integer id, this keeps the Revit beam tuples of
			// each connection so that they can be added back to the joint that contains that
			// connection's fastener grid.
			Dictionary<int, List<Tuple<ElementId, long, Element>>> selBeamsDict = new Dictionary<int, List<Tuple<ElementId, long, Element>>>();
			List<SelectionDescriptorRevit> selections = new List<SelectionDescriptorRevit>();
			using (FabricationTransaction transaction = new FabricationTransaction(doc, false, "Create bulk selection"))
			{
				List<Reference> references = null;
				references = uiApp.ActiveUIDocument.Selection.PickObjects(ObjectType.Element, "Create bulk selection").ToList();
				{
					try
					{
						foreach (var item in references)
						{
							List<Tuple<ElementId, long, Element>> selBeams = new List<Tuple<ElementId, long, Element>>();
							SelectionDescriptorRevit selection = new SelectionDescriptorRevit()
							{
								Beams = new List<ObjectId>(),
								SelectedBeams = new List<Beam>(),
								ConectedObjects = new List<ObjectId>(),
							};
							Element e = uiApp.ActiveUIDocument.Document.GetElement(item.ElementId);
							if (e is StructuralConnectionHandler structuralConection)
							{
								ParseConnection(uiApp, ref selBeams, selection, structuralConection);

								// A member is added once per beam ASId, even when several picked
								// connections share the same beam.
								foreach (Beam beam in selection.SelectedBeams)
								{
									if (beam != null)
									{
										var areadyIn = false;
										Beam member = beam;
										Member m = GetMemberItem(member);
										foreach (var item2 in listMembers)
										{
											if ((item2.Parent as Beam)?.ASId == member.ASId)
											{
												areadyIn = true;
												break;
											}
										}
										if (!areadyIn)
											listMembers.Add(m);
									}
								}

								Member anchor = null;
								if (selection.SelectedBeams.Count > 0)
								{
									// The first beam of the connection supplies the local
									// coordinate system and cross-section bounds that the anchor
									// member and the anchor grid borrow.
									anchor = GetMemberItem(selection.SelectedBeams[0]);

                                    var filer = GetFilerObject(structuralConection);
                                    var uac = filer as UserAutoConstructionObject;
									if (uac != null)
									{
                                        //anchor
                                        if (selection.SelectedBeams.Count == 1)
                                        {
                                            var beamStart = selection.SelectedBeams[0].GetPointAtStart();
                                            var beamEnd = selection.SelectedBeams[0].GetPointAtEnd();

											//determine which is first and second point of line
											ASGeometry.Point3d start; 
											ASGeometry.Point3d end;

											// The beam end nearer the construction object's centre
											// point is replaced by that centre. For example, if
											// the start lies 10 mm from the centre and the end
											// 2000 mm away, the anchor line runs from the centre
											// to the beam end.
											if (beamStart.DistanceTo(uac.CenterPoint) < beamEnd.DistanceTo(uac.CenterPoint))
											{
												start = new ASGeometry.Point3d(uac.CenterPoint.x, uac.CenterPoint.y, uac.CenterPoint.z);
												end = beamEnd;
											}
											else
											{
												start = beamStart;
												end = new ASGeometry.Point3d(uac.CenterPoint.x, uac.CenterPoint.y, uac.CenterPoint.z);
											}

                                            //create anchor line
                                            Member memberAnchor= new Member(
                                                new StraightBeam(FakeAnchorItem, new ASGeometry.Point3d(), new ASGeometry.Point3d(), new ASGeometry.Vector3d()),
                                                anchor.LCS,
                                                new Point3D(start.x, start.y, start.z),
                                                new Point3D(end.x, end.y, end.z),
                                                anchor.CrossSectionBounds);

											// The placeholder StraightBeam has zero points and
											// vector and exists only to carry the FakeAnchorItem
											// profile name, so joint building can recognise and
											// skip the anchor.
											listAnchors.Add(memberAnchor);                                            
                                        }

                                        // The grid's coordinate system has its origin at the
                                        // construction object's centre and copies the three axes
                                        // of the first beam's local system.
                                        CI.Geometry3D.Matrix44 mat = new Matrix44() { Origin = new Point3D(uac.CenterPoint.x, uac.CenterPoint.y, uac.CenterPoint.z) };


                                        mat.AxisX = new CI.Geometry3D.Vector3D()
                                        {
                                            DirectionX = anchor.LCS.AxisX.DirectionX,
                                            DirectionY = anchor.LCS.AxisX.DirectionY,
                                            DirectionZ = anchor.LCS.AxisX.DirectionZ
                                        };

                                        mat.AxisY = new CI.Geometry3D.Vector3D()
                                        {
                                            DirectionX = anchor.LCS.AxisY.DirectionX,
                                            DirectionY = anchor.LCS.AxisY.DirectionY,
                                            DirectionZ = anchor.LCS.AxisY.DirectionZ
                                        };

                                        mat.AxisZ = new CI.Geometry3D.Vector3D()
                                        {
                                            DirectionX = anchor.LCS.AxisZ.DirectionX,
                                            DirectionY = anchor.LCS.AxisZ.DirectionY,
                                            DirectionZ = anchor.LCS.AxisZ.DirectionZ
                                        };

                                        Matrix44 lcs = mat;

										// A single fastener point at the centre point, with the
										// connection handler as parent. The parent is what later
										// lets the joint be traced back to this connection.
										FastenerGrid anchorGrid = new FastenerGrid(structuralConection, lcs, new List<Point3D>() { new Point3D(uac.CenterPoint.x, uac.CenterPoint.y, uac.CenterPoint.z) });

										listFastenersGrids.Add(anchorGrid);
									}
								}

								// Written for every picked connection, including those without
								// beams. Every fastener grid created above comes from a connection
								// stored here, so the later lookup by grid parent finds an entry.
								selBeamsDict[e.Id.IntegerValue] = selBeams;
							}
							else
							{
								//WeldPoint
								var weld = GetFilerObject(uiApp.ActiveUIDocument.Document.GetElement(e.Id)) as WeldPoint;
								if (weld != null)
								{
									// Connected objects are listed including assembly members.
									// Only plates and beams become weld items; any other object
									// type is skipped.
									weld.GetConnectedObjects(out IEnumerable<ObjectId> idList, AtomicElement.eAssemblyLocation.kIncludingAssembly);
									List<Item> welditems = new List<Item>();
									foreach (var oid in idList)
									{
										var obj = DatabaseManager.Open(oid);
										if (obj.IsKindOf(FilerObject.eObjectType.kPlateType) ||
										    obj.IsKindOf(FilerObject.eObjectType.kBeamType))
										{
											if (obj is Plate plate)
												welditems.Add(GetPlateItem(plate));
											else if (obj is Beam beam)
												welditems.Add(GetMemberItem(beam));
										}
									}

									// A weld is recorded only when at least two items were found,
									// and only the first two are linked by it.
									if (welditems.Count > 1)
										listWelds.Add(new Weld(weld, welditems[0], welditems[1]));
								}
							}
						}						
						
						// Anchors are added after all picked elements are processed, so they take
						// part in sorting like ordinary members.
						listMembers.AddRange(listAnchors);

						SorterData sd = new SorterData()
						{
							Members = listMembers,
							Plates = listPlates,
							Welds = listWelds,
							Fasteners = listFastenersGrids
						};
                        ItemsSorter isorter = new ItemsSorter();
                        SorterSettings settings = new SorterSettings();

						// The sorter groups members, plates, welds and fasteners into joints. Each
						// joint supplies a location and the items assigned to it.
						IEnumerable<Joint> joints = isorter.Sort(sd, settings).Joints;

						foreach (var scaJoint in joints)
						{
							SelectionDescriptorRevit jointSelcetion = new SelectionDescriptorRevit()
							{
								Beams = new List<ObjectId>(),
								ConnectionPoint = new ASGeometry.Point3d(scaJoint.Location.X, scaJoint.Location.Y, scaJoint.Location.Z),
								SelectedBeams = new List<Beam>(),
								ConectedObjects = scaJoint.Plates.Select(p => (ObjectId)p.Parent).ToList(),
							};

							// Beam object ids come from the joint's members, with anchor
							// placeholders excluded by their profile name.
							foreach (Member m in scaJoint.Members)
							{
								var item = m.Parent as FilerObject;

								if (item != null)
								{
									if ((item is StraightBeam beam) && (beam.ProfName == FakeAnchorItem))
									{
										//anchor we don't need to add to list
									}
									else
                                    {
                                        jointSelcetion.Beams.Add(item.GetObjectId());
                                    }
                                }
                                
							}

							// Same filter as the loop above, so Beams and SelectedBeams list the
							// joint's real members in the same order.
							foreach (Member m in scaJoint.Members)
							{
                                var item = m.Parent as FilerObject;
								if (item != null)
								{
									if ((item is StraightBeam beam) && (beam.ProfName == FakeAnchorItem))
									{
										//anchor we don't need to add to list
									}
									else
										jointSelcetion.SelectedBeams.Add(m.Parent as Beam);
								}
							}

							// Stiffening members are not treated as beams of the joint; their
							// object ids go into ConectedObjects.
							foreach (Member m in scaJoint.StiffeningMembers)
							{
                                var item = m.Parent as FilerObject;
								if (item != null)
								{
									if ((item is StraightBeam beam) && (beam.ProfName == FakeAnchorItem))
									{
										//anchor we don't need to add to list
									}
									else
                                        jointSelcetion.ConectedObjects.Add(item.GetObjectId());
								}
							}

							//add to implicit selection from fasteners
							List<Tuple<ElementId, long, Element>> selBeams2 = new List<Tuple<ElementId, long, Element>>();
							// Only grids whose parent is a connection handler are traced back.
							// ParseConnection adds that connection's owned objects, and because
							// the joint's beams are already in Beams, the stored tuple list from
							// the dictionary supplies the Revit beam tuples.
							foreach (var fastenerGrid in scaJoint.Fasteners)
							{
								if (fastenerGrid.Parent is StructuralConnectionHandler structuralConection)
								{
									ParseConnection(uiApp, ref selBeams2, jointSelcetion, structuralConection);
									selBeams2.AddRange(selBeamsDict[structuralConection.Id.IntegerValue]);
								}
							}

							jointSelcetion.SelectedRevitBeams = selBeams2;

							selections.Add(jointSelcetion);
						}
					}
					catch (ApplicationException ex)
					{
						PrideZa.Diagnostics.IdeaDiagnostics.GetLogger("revit.revittoprideza").LogError("Revit bulk selection failed with error ", ex);
					}
				}
			}
			return selections;
		}

		/// <summary>
		/// Wraps an Advance Steel plate with its mid-plane coordinate system, its outer contour
		/// points and its thickness.
		/// </summary>
		private PrideZa.BIM.Common.Plate GetPlateItem(FilerObject obj)
		{
			Plate part = obj as Plate;
			Matrix44 lcs = CreateMatrix(part);
			var listOfVertices = GetContourPlatePoints(part);
			return new PrideZa.BIM.Common.Plate(part, lcs, listOfVertices, part.Thickness);
		}

		/// <summary>
		/// Builds a member from the beam's coordinate system, its start and end points, and a
		/// rectangle bounding the profile that is enlarged to cover the beam's offsets.
		/// </summary>
		private static Member GetMemberItem(Beam beam)
		{			
			Matrix44 lcs = CreateMatrix(beam);

			Autodesk.AdvanceSteel.Geometry.Point3d start = beam.GetPointAtStart();
			Autodesk.AdvanceSteel.Geometry.Point3d end = beam.GetPointAtEnd();

			Point3D startPoint = new Point3D(start.x, start.y, start.z);
			Point3D endPoint = new Point3D(end.x, end.y, end.z);

            //Work with particular profile type (get reference points of profile)
            ProfileType profileType = ProfilesManager.GetProfileType(new ProfileName(beam.ProfName));
            profileType.GetGeometricalData(ProfileType.eCommonData.kDefineInSectionAxis);
            profileType.GetGeometricalData(ProfileType.eCommonData.kDefineInMemberAxis);

            //find AABB bounding box brute force
            ASGeometry.Point3d min, max;
            // The extents give the profile's axis-aligned bounding box in section coordinates,
            // with min and max as opposite corners.
            profileType.GetGeomExtents(out min, out max);

			Rect bounds = new Rect(new System.Windows.Point(min.x, min.y), new System.Windows.Point(max.x, max.y));

            //add top(bottom) and left(right) part of the Beam to vidualization
			bounds.Inflate(bounds.Width, bounds.Height);
			// The absolute offsets are added on top: offset y widens the rectangle horizontally
			// and offset x heightens it vertically, so an eccentric beam still falls inside the
			// bounds.
			bounds.Inflate(Math.Abs(beam.Offsets.y), Math.Abs(beam.Offsets.x));

            return new Member(
				beam,
				lcs,
				startPoint,
				endPoint,
                bounds);
		}

		/// <summary>
		/// Get matrix of C.S of Revit plate
		/// </summary>
		/// <param name="part">Revit plate</param>
		/// <returns>Matrix44</returns>
		private static Matrix44 CreateMatrix(Plate part)
		{
			// prepare coodr sys of profile plane
			part.CS.GetCoordSystem(out ASGeometry.Point3d origo,
				out ASGeometry.Vector3d xAxis,
				out ASGeometry.Vector3d yAxis,
				out ASGeometry.Vector3d zAxis);


			System.Windows.Media.Media3D.Point3D cp = new System.Windows.Media.Media3D.Point3D(origo.x, origo.y, origo.z);
			System.Windows.Media.Media3D.Vector3D v1 = new System.Windows.Media.Media3D.Vector3D(xAxis.x, xAxis.y, xAxis.z);
			System.Windows.Media.Media3D.Vector3D v2 = new System.Windows.Media.Media3D.Vector3D(yAxis.x, yAxis.y, yAxis.z);
			System.Windows.Media.Media3D.Vector3D v3 = new System.Windows.Media.Media3D.Vector3D(zAxis.x, zAxis.y, zAxis.z);

			// The plate's origin is shifted along its Z axis by (Portioning - 0.5) times the
			// thickness, signed by TopIsZPositive. For example, with thickness 10, Portioning 0
			// and top on +Z, the origin moves 5 along -Z; with Portioning 0.5 it does not move.
			double offset = part.Portioning;
			cp += (part.TopIsZPositive ? 1 : -1) * (offset - 0.5) * (part.Thickness) * v3;
			System.Windows.Media.Media3D.Vector3D planeOrigin = new System.Windows.Media.Media3D.Vector3D(cp.X, cp.Y, cp.Z);

			Point3D pEccentricity = new Point3D(planeOrigin.X, planeOrigin.Y, planeOrigin.Z);
			Vector3D v1_Prideza = new Vector3D(v1.X, v1.Y, v1.Z);
			// The X and Y axes are normalised before building the matrix; the Z axis is used only
			// for the shift above.
			v1_Prideza = v1_Prideza.Normalize;
			Vector3D v2_Prideza = new Vector3D(v2.X, v2.Y, v2.Z);
			v2_Prideza = v2_Prideza.Normalize;

			return new Matrix44(pEccentricity, v1_Prideza, v2_Prideza);

		}

		/// <summary>
		/// Get matrix of C.S - Revit part
		/// </summary>
		/// <param name="part">Revit part</param>
		/// <returns>Matrix44</returns>
		private static Matrix44 CreateMatrix(ActiveConstructionElement part)
		{
			//get CS
			part.CS.GetCoordSystem(out ASGeometry.Point3d origo,
				out ASGeometry.Vector3d xAxis,
				out ASGeometry.Vector3d yAxis,
				out ASGeometry.Vector3d zAxis);

			//origo
			Point3D cp = new Point3D(origo.x, origo.y, origo.z);


			//vectors
			Vector3D v1 = new Vector3D(xAxis.x, xAxis.y, xAxis.z);
			// The axes from the Advance Steel coordinate system are normalised, and the matrix is
			// built from the origin and the X and Y axes only.
			v1 = v1.Normalize;
			Vector3D v2 = new Vector3D(yAxis.x, yAxis.y, yAxis.z);
			v2 = v2.Normalize;

			//return matrix
			return new Matrix44(cp, v1, v2);
		}

		/// <summary>
		/// Get matrix of C.S - Revit part
		/// </summary>
		/// <param name="part">Revit beam</param>
		/// <returns>Matrix44</returns>
		private static Matrix44 CreateMatrix(Beam part)
		{
			//get CS
			part.CS.GetCoordSystem(out ASGeometry.Point3d origo,
				out ASGeometry.Vector3d xAxis,
				out ASGeometry.Vector3d yAxis,
				out ASGeometry.Vector3d zAxis);

			//origo
			Point3D cp = new Point3D(origo.x, origo.y, origo.z);


			//vectors
			Vector3D v1 = new Vector3D(xAxis.x, xAxis.y, xAxis.z).Normalize;
			Vector3D v2 = new Vector3D(yAxis.x, yAxis.y, yAxis.z).Normalize;
			// The normalised v1 * v2 product is passed as the second axis and v2 as the third.
			// This ordering differs from the other two overloads, so beam members get a different
			// axis layout than plates.
			Vector3D v3 = (v1 * v2);
			v3 = v3.Normalize;

			//return matrix
			return new Matrix44(cp, v1, v3, v2);
		}
	}
}

/*
 * Fills newly created DRDesign data objects with starting values taken from the workspace data in
 * myWsData. Each method looks for a master item by comparing each GeomData.CommandId with a
 * command guid and takes the first match. It turns that item's stored data into typed data through
 * myOwner.LibDataFactory.CreateType(...).ToDRD(...) and copies sizes or thickness from it.
 * Materials and cross-sections are referenced by "#" plus their Id. Every method does nothing when
 * its data object or myWsData is null. Group bars reuse the single-bar defaults, and point
 * supports reuse the bearing plate defaults.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using CI.WebServices;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using SyneLin.DRDesign.Data;
using SyneLin.GeometricItems;
using SyneLin.PartsSupplierData;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>Represent DRDesign model and provides the interface for its modification</summary>
	public partial class DRDEditorItem : SyneLin.DRDesignDRModel2DClearSript.IScriptExecutionContext, IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository
	{
		/// <summary>
		/// Tries walls first, then diaphragms, then 1D members, and uses only the first kind
		/// present. Each branch points the opening at that item, zeroes its point and offset
		/// values, and sizes it from the item's data.
		/// </summary>
		private void SetDefaultOpeningData(OpeningData drdData)
		{
			if (drdData != null && myWsData != null)
			{
				// Takes the first wall in the order Geometry.Values enumerates, so with several
				// walls the enumeration order decides which one becomes the master.
				GeomData wallMember = myWsData.Geometry.Values.FirstOrDefault(g => g.CommandId.CompareTo(DRDesignCmdTypes.CreateWallCommandGuid) == 0);
				if (wallMember != null)
				{
					drdData.MasterComponentPath = LibCmdTools.GetGeomObjectPath(this, wallMember.Id);
					drdData.MasterPoint = 0;
					drdData.InsertPoint = 0;
					drdData.OffsetX = 0;
					drdData.OffsetY = 0;
					WallData drdWallData = myOwner.LibDataFactory.CreateType(DRDesignCmdTypes.CreateWallCommandGuid).ToDRD(wallMember.Data, null) as WallData;
					// Only walls with ShapeCode 2 size the opening; for any other shape code,
					// Width and Height keep their previous values.
					if (drdWallData != null && drdWallData.ShapeCode == 2)
					{
						// Takes a fifth of the wall width, rounded to one decimal with
						// Math.Round's default midpoint rule; a wall width of 4.37 gives 0.874,
						// then 8.74, then 9, then 0.9.
						drdData.Width = Math.Round(drdWallData.Width / 5.0 * 10.0, 0) / 10.0;
						// Takes a fifth of the wall height, capped at half the new width; a wall
						// height of 3.0 gives 0.6, but a width of 0.8 caps it at 0.4.
						drdData.Height = Math.Min(Math.Round(drdWallData.Height / 5.0 * 10.0, 0) / 10.0, drdData.Width / 2.0);
					}
				}
				else
				{
					GeomData diaphragmMember = myWsData.Geometry.Values.FirstOrDefault(g => g.CommandId.CompareTo(DRDesignCmdTypes.CreateDiaphragmCommandGuid) == 0);
					if (diaphragmMember != null)
					{
						drdData.MasterComponentPath = LibCmdTools.GetGeomObjectPath(this, diaphragmMember.Id);
						drdData.MasterPoint = 0;
						drdData.InsertPoint = 0;
						drdData.OffsetX = 0;
						drdData.OffsetY = 0;
						DiaphragmData drdDiaphragmData = myOwner.LibDataFactory.CreateType(DRDesignCmdTypes.CreateDiaphragmCommandGuid).ToDRD(diaphragmMember.Data, null) as DiaphragmData;
						// Diaphragms with ShapeCode 2 or 4 size the opening at an eighth of the
						// width and a third of the height, still capped at half the width. A width
						// of 8.0 gives 1.0, and a height of 2.4 gives 0.8, which is capped to 0.5.
						if (drdDiaphragmData != null && (drdDiaphragmData.ShapeCode == 2 || drdDiaphragmData.ShapeCode == 4))
						{
							drdData.Width = Math.Round(drdDiaphragmData.Width / 8.0 * 10.0, 0) / 10.0;
							drdData.Height = Math.Min(Math.Round(drdDiaphragmData.Height / 3.0 * 10.0, 0) / 10.0, drdData.Width / 2.0);
						}
					}
					else
					{
						GeomData member1DMember = myWsData.Geometry.Values.FirstOrDefault(g => g.CommandId.CompareTo(DRDesignCmdTypes.CreateMember1DCommandGuid) == 0);
						if (member1DMember != null)
						{
							drdData.MasterComponentPath = LibCmdTools.GetGeomObjectPath(this, member1DMember.Id);
							drdData.MasterPoint = 0;
							drdData.InsertPoint = 0;
							drdData.OffsetX = 0;
							drdData.OffsetY = 0;
							Member1DData drdMember1DData = myOwner.LibDataFactory.CreateType(DRDesignCmdTypes.CreateMember1DCommandGuid).ToDRD(member1DMember.Data, null) as Member1DData;
							if (drdMember1DData != null)
							{
								// Width is a fifth of the member length rounded to 0.1, so a
								// length of 6.0 gives 1.2. Height starts equal to the width and is
								// reduced only through the 2D model shape below. There is no
								// half-width cap here.
								drdData.Width = Math.Round(drdMember1DData.Length / 5.0 * 10.0, 0) / 10.0;
								double height = drdData.Width;
								if (DRDesignModel2D != null)
								{
									// The attribute lookup uses the geometry item's Id as the
									// operation id. A non-empty outline of height 0.6 gives 0.2,
									// so the height becomes min(1.2, 0.2) = 0.2.
									Member1DAttribute drdMember1DAttribute = DRDesignModel2D.Member.GetMember1DAttributeByOperationId(member1DMember.Id);
									if (drdMember1DAttribute != null && drdMember1DAttribute.UnionShape != null)
									{
										if (!drdMember1DAttribute.UnionShape.Outline.Bounds.IsEmpty)
										{
											height = Math.Min(height, Math.Round(drdMember1DAttribute.UnionShape.Outline.Bounds.Height / 3.0 * 10.0, 0) / 10.0);
										}
									}
								}
								drdData.Height = height;
							}
						}
					}
				}
				// Replaces the outline when it is missing or has two or fewer segments. This step
				// runs even when no master item was found. The default adds three line segments
				// ending at (1,0), (1,0.5) and (0,0.5).
				if (drdData.GeneralShape == null || 2 >= drdData.GeneralShape.Segments.Count)
				{
					drdData.GeneralShape = Polyline.StartPolyline(4);
					drdData.GeneralShape.Segments.Add(Segment.LineSegment(1.0, 0.0));
					drdData.GeneralShape.Segments.Add(Segment.LineSegment(1.0, 0.5));
					drdData.GeneralShape.Segments.Add(Segment.LineSegment(0.0, 0.5));
				}
			}
		}

		/// <summary>
		/// Applies the first structural 1D cross-section, then lets commandName select one of four
		/// frame presets.
		/// </summary>
		private void SetDefaultMember1DData(Member1DData drdData, SyneLin.WsLib.StringParam commandName)
		{
			if (drdData != null && myWsData != null)
			{
				// Both the main cross-section name and the haunch name refer to this same first
				// mtcStructural1D section.
				SyneLin.WsLibCssService.CrossSectionData csData = myWsData.CrossSections.Values.FirstOrDefault(m => m.CssType == MaterialType.mtcStructural1D);
				if (csData != null)
				{
					drdData.CrossSectionName = "#" + csData.Id;
					drdData.HaunchCrossSectionName = "#" + csData.Id;
                    GALVENO.StructModel.Libraries.CrossSection.ICrossSection cs = CreateCrossSection(csData);
					if (cs != null)
					{
						// Sets the length to 1.5 times the section height, so a height of 0.4
						// gives 0.6. Empty bounds, or a height of 0.001 or less, leave Length
						// unchanged.
						if (!cs.Bounds.IsEmpty && cs.Bounds.Height > 0.001)
						{
							drdData.Length = 1.5 * cs.Bounds.Height;
						}
					}
				}
				// The four named presets overwrite the length computed above with 2.0.
				// "*NewMember1D" and any unlisted name keep it. Beams get inclination 0 and
				// columns get π/2 radians. Left and lower presets also set otJointNegative
				// orientation and tmtLowerRight trimming. Right and upper presets set only
				// tmtUpperLeft trimming and leave Orientation as it was.
				switch (commandName.Value)
				{
					case "*NewMember1D":
						break;

					case "leftBeam":
						{
							drdData.Length = 2.0;
							drdData.InclinationXZ = 0.0;
							drdData.Orientation = OrientationType.otJointNegative;
							drdData.TrimMember = TrimMemberType.tmtLowerRight;
						}
						break;

					case "rightBeam":
						{
							drdData.Length = 2.0;
							drdData.InclinationXZ = 0.0;
							drdData.TrimMember = TrimMemberType.tmtUpperLeft;
						}
						break;

					case "lowerColumn":
						{
							drdData.Length = 2.0;
							drdData.InclinationXZ = Math.PI / 2.0;
							drdData.Orientation = OrientationType.otJointNegative;
							drdData.TrimMember = TrimMemberType.tmtLowerRight;
						}
						break;

					case "upperColumn":
						{
							drdData.Length = 2.0;
							drdData.InclinationXZ = Math.PI / 2.0;
							drdData.TrimMember = TrimMemberType.tmtUpperLeft;
						}
						break;
				}
			}
		}

		/// <summary>
		/// Uses masterComponentId when Geometry has that key. Otherwise it falls back to the first
		/// wall, diaphragm or 1D member. It then sets the master edge, depth and AAC material.
		/// </summary>
		private void SetDefaultRectBearingPlateData(SyneLin.DRDesign.Data.RectBearingPlateData drdData, bool singleBearingPlate, int masterComponentId)
		{
			if (drdData != null && myWsData != null)
			{
				GeomData masterMember = null;
				// The key test chooses the branch, but the item is then fetched by its Id, so the
				// key and the Id are expected to match. If no item has that Id, masterMember stays
				// null and only the material is set.
				if (myWsData.Geometry.Any(gitem => gitem.Key == masterComponentId))
				{
					masterMember = myWsData.Geometry.Values.FirstOrDefault(g => g.Id == masterComponentId);
				}
				else
				{
					masterMember = myWsData.Geometry.Values.FirstOrDefault(g =>
						g.CommandId.CompareTo(DRDesignCmdTypes.CreateWallCommandGuid) == 0 ||
						g.CommandId.CompareTo(DRDesignCmdTypes.CreateDiaphragmCommandGuid) == 0 ||
						g.CommandId.CompareTo(DRDesignCmdTypes.CreateMember1DCommandGuid) == 0);
				}
				if (masterMember != null)
				{
					drdData.MasterComponentPath = LibCmdTools.GetGeomObjectPath(this, masterMember.Id);
					Double eccOnBearPlate;
					// The eccentricity output is not used here. A negative edge index leaves
					// MasterEdge and EdgePositionType at their previous values.
					Int32 upperMasterEdgeIndex = GetMasterComponentUpperEdgeIndex(masterMember, singleBearingPlate, out eccOnBearPlate, out SyneLin.DRDesign.EdgeOrientationType edgePositionType);
					if (upperMasterEdgeIndex >= 0)
					{
						drdData.MasterEdge = upperMasterEdgeIndex;
						drdData.EdgePositionType = edgePositionType;
					}
					// Depth comes from a wall or diaphragm thickness. A 1D member master leaves
					// Depth unchanged.
					if (masterMember.CommandId.CompareTo(DRDesignCmdTypes.CreateWallCommandGuid) == 0)
					{
						WallData wallDrdData = myOwner.LibDataFactory.CreateType(masterMember.CommandId).ToDRD(masterMember.Data, null) as WallData;
						if (wallDrdData != null)
						{
							drdData.Depth = wallDrdData.Thickness;
						}
					}
					if (masterMember.CommandId.CompareTo(DRDesignCmdTypes.CreateDiaphragmCommandGuid) == 0)
					{
						DiaphragmData diaphragmDrdData = myOwner.LibDataFactory.CreateType(masterMember.CommandId).ToDRD(masterMember.Data, null) as DiaphragmData;
						if (diaphragmDrdData != null)
						{
							drdData.Depth = diaphragmDrdData.Thickness;
						}
					}
				}
				// The material is chosen on its own, whether or not a master was found. It is the
				// first material of type mtcAAC.
				MaterialData materialData = myWsData.Materials.Values.FirstOrDefault(m => m.IdMprl.Type == MaterialType.mtcAAC);
				if (materialData != null)
				{
					drdData.MaterialName = "#" + materialData.Id;
				}
			}
		}

		/// <summary>
		/// Masters the support on the first rectangular bearing plate, if any, and resets the
		/// eccentricity. It then always replaces BearingPlateData with a new object filled by
		/// SetDefaultRectBearingPlateData. Passing -1 makes that plate take the first wall,
		/// diaphragm or 1D member, unless Geometry actually has key -1.
		/// </summary>
		private void SetDefaultPointSupportData(PointSupportData drdData)
		{
			if (drdData != null && myWsData != null)
			{
				GeomData bearPlateMember = myWsData.Geometry.Values.FirstOrDefault(g => g.CommandId.CompareTo(DRDesignCmdTypes.CreateRectBearingPlateCommandGuid) == 0);
				if (bearPlateMember != null)
				{
					drdData.MasterComponentPath = LibCmdTools.GetGeomObjectPath(this, bearPlateMember.Id);
				}
				drdData.EccOnBearingPlate = 0.0;
				drdData.BearingPlateData = new SyneLin.DRDesign.Data.RectBearingPlateData();
				SetDefaultRectBearingPlateData(drdData.BearingPlateData, false, -1);
			}
		}

		/// <summary>
		/// Masters the support on the first wall, diaphragm or 1D member. It copies the thickness
		/// only from a wall or diaphragm and names the first reinforcing material as the bar
		/// material.
		/// </summary>
		private void SetDefaultDistributedPointSupportData(PointSupportDistributedData drdData)
		{
			if (drdData != null && myWsData != null)
			{
				GeomData masterMember = myWsData.Geometry.Values.FirstOrDefault(g =>
					g.CommandId.CompareTo(DRDesignCmdTypes.CreateWallCommandGuid) == 0 ||
					g.CommandId.CompareTo(DRDesignCmdTypes.CreateDiaphragmCommandGuid) == 0 ||
					g.CommandId.CompareTo(DRDesignCmdTypes.CreateMember1DCommandGuid) == 0);
				if (masterMember != null)
				{
					drdData.MasterComponentPath = LibCmdTools.GetGeomObjectPath(this, masterMember.Id);
					if (masterMember.CommandId.CompareTo(DRDesignCmdTypes.CreateWallCommandGuid) == 0)
					{
						WallData wallDrdData = myOwner.LibDataFactory.CreateType(masterMember.CommandId).ToDRD(masterMember.Data, null) as WallData;
						if (wallDrdData != null)
						{
							drdData.Thickness = wallDrdData.Thickness;
						}
					}
					if (masterMember.CommandId.CompareTo(DRDesignCmdTypes.CreateDiaphragmCommandGuid) == 0)
					{
						DiaphragmData diaphragmDrdData = myOwner.LibDataFactory.CreateType(masterMember.CommandId).ToDRD(masterMember.Data, null) as DiaphragmData;
						if (diaphragmDrdData != null)
						{
							drdData.Thickness = diaphragmDrdData.Thickness;
						}
					}
				}
				MaterialData materialData = myWsData.Materials.Values.FirstOrDefault(m => m.IdMprl.Type == MaterialType.mtcReinforcing);
				if (materialData != null)
				{
					drdData.BarMaterialName = "#" + materialData.Id;
				}
			}
		}

		/// <summary>
		/// Follows the bearing plate logic, with these differences: it passes true for the
		/// single-plate flag, fills Thickness instead of Depth, and uses the first reinforcing
		/// material for BarMaterialName.
		/// </summary>
		private void SetDefaultPartiallyLoadedAreaData(PartiallyLoadedAreaData drdData, int masterComponentId)
		{
			if (drdData != null && myWsData != null)
			{
				GeomData masterMember = null;
				if (myWsData.Geometry.Any(gitem => gitem.Key == masterComponentId))
				{
					masterMember = myWsData.Geometry.Values.FirstOrDefault(g => g.Id == masterComponentId);
				}
				else
				{
					masterMember = myWsData.Geometry.Values.FirstOrDefault(g =>
						g.CommandId.CompareTo(DRDesignCmdTypes.CreateWallCommandGuid) == 0 ||
						g.CommandId.CompareTo(DRDesignCmdTypes.CreateDiaphragmCommandGuid) == 0 ||
						g.CommandId.CompareTo(DRDesignCmdTypes.CreateMember1DCommandGuid) == 0);
				}
				if (masterMember != null)
				{
					drdData.MasterComponentPath = LibCmdTools.GetGeomObjectPath(this, masterMember.Id);
					Double eccOnBearPlate;
					Int32 upperMasterEdgeIndex = GetMasterComponentUpperEdgeIndex(masterMember, true, out eccOnBearPlate, out SyneLin.DRDesign.EdgeOrientationType edgePositionType);
					if (upperMasterEdgeIndex >= 0)
					{
						drdData.MasterEdge = upperMasterEdgeIndex;
						drdData.EdgePositionType = edgePositionType;
					}
					if (masterMember.CommandId.CompareTo(DRDesignCmdTypes.CreateWallCommandGuid) == 0)
					{
						WallData wallDrdData = myOwner.LibDataFactory.CreateType(masterMember.CommandId).ToDRD(masterMember.Data, null) as WallData;
						if (wallDrdData != null)
						{
							drdData.Thickness = wallDrdData.Thickness;
						}
					}
					if (masterMember.CommandId.CompareTo(DRDesignCmdTypes.CreateDiaphragmCommandGuid) == 0)
					{
						DiaphragmData diaphragmDrdData = myOwner.LibDataFactory.CreateType(masterMember.CommandId).ToDRD(masterMember.Data, null) as DiaphragmData;
						if (diaphragmDrdData != null)
						{
							drdData.Thickness = diaphragmDrdData.Thickness;
						}
					}
				}
				MaterialData materialData = myWsData.Materials.Values.FirstOrDefault(m => m.IdMprl.Type == MaterialType.mtcReinforcing);
				if (materialData != null)
				{
					drdData.BarMaterialName = "#" + materialData.Id;
				}
			}
		}

		/// <summary>
		/// Sets the master path, then hands stiffness defaults to UpdateDefaultLineSupportStiffness
		/// before the line geometry is checked.
		/// </summary>
		private void SetDefaultLineSupportData(LineSupportData drdData)
		{
			if (drdData != null && myWsData != null)
			{
				GeomData masterMember = myWsData.Geometry.Values.FirstOrDefault(g =>
					g.CommandId.CompareTo(DRDesignCmdTypes.CreateWallCommandGuid) == 0 ||
					g.CommandId.CompareTo(DRDesignCmdTypes.CreateDiaphragmCommandGuid) == 0 ||
					g.CommandId.CompareTo(DRDesignCmdTypes.CreateMember1DCommandGuid) == 0);
				if (masterMember != null)
				{
					drdData.MasterComponentPath = LibCmdTools.GetGeomObjectPath(this, masterMember.Id);
				}
				UpdateDefaultLineSupportStiffness(drdData);
				// A missing line, or one with no segments, becomes a default line with a single
				// segment to (1,0). An existing line with segments is kept.
				if (drdData.GeneralLine == null || 1 > drdData.GeneralLine.Segments.Count)
				{
					drdData.GeneralLine = Polyline.StartPolyline(2);
					drdData.GeneralLine.Segments.Add(Segment.LineSegment(1.0, 0.0));
				}
			}
		}

		/// <summary>
		/// Sets the material, a simple shape, an edge attachment, size and count, cover, end types,
		/// a two-point shape and the mandrel diameter.
		/// </summary>
		private void SetDefaultSingleReinfBarData(SingleReinfBarData drdData)
		{
			if (drdData != null && myWsData != null)
			{
				MaterialData materialData = myWsData.Materials.Values.FirstOrDefault(m => m.IdMprl.Type == MaterialType.mtcReinforcing);
				if (materialData != null)
				{
					drdData.MaterialName = "#" + materialData.Id;
				}
				// default the bar shape simple typ
				drdData.TypeShapeInput = SyneLin.DRDesign.Data.TypeShapeInput.ShapeSimple;
				// auto attach line reinf type to Wall or Member1D or Diaphragm
				GeomData masterMember = myWsData.Geometry.Values.FirstOrDefault(g => g.CommandId.CompareTo(DRDesignCmdTypes.CreateMember1DCommandGuid) == 0);
				// A 1D member is preferred as master. Walls and diaphragms are used only when no
				// 1D member exists.
				if (masterMember == null)
				{
					masterMember = myWsData.Geometry.Values.FirstOrDefault(g =>
						g.CommandId.CompareTo(DRDesignCmdTypes.CreateWallCommandGuid) == 0 ||
						g.CommandId.CompareTo(DRDesignCmdTypes.CreateDiaphragmCommandGuid) == 0);
				}
				if (masterMember != null)
				{
					drdData.LineReinfTypeInput = SyneLin.DRDesign.Data.LineReinfTypeInput.OnEdge;
					drdData.LineOnEdgeInputData.MasterComponentPath = LibCmdTools.GetGeomObjectPath(this, masterMember.Id);
					drdData.LineOnEdgeInputData.MasterEdge = 0;
					drdData.LineOnEdgeInputData.TypeEdgePosition = SyneLin.DRDesign.TypeEdgePosition.TypeExternallyEdge;
					// The polyline-on-edges master path is set only when there is no frame joint
					// and at most one wall, diaphragm or 1D member. A single wall gives a path,
					// while a wall plus a 1D member gives a count of 2 and an empty path.
					bool hasFrameJoint = myWsData.Geometry.Values.Any(c => c.CommandId.CompareTo(DRDesignCmdTypes.CreateFrameJointCommandGuid) == 0);
					int membersCount = myWsData.Geometry.Values.Count(c => c.CommandId.CompareTo(DRDesignCmdTypes.CreateWallCommandGuid) == 0 || c.CommandId.CompareTo(DRDesignCmdTypes.CreateDiaphragmCommandGuid) == 0 || c.CommandId.CompareTo(DRDesignCmdTypes.CreateMember1DCommandGuid) == 0);
					bool useAsPath = (hasFrameJoint || membersCount > 1);
					drdData.PolyLineOnEdgesInputData.MasterComponentPath = useAsPath ?
						string.Empty : LibCmdTools.GetGeomObjectPath(this, masterMember.Id);
				}
				// setup the default diamater
				drdData.Diameter = 0.020;
				// and default number of Bars
				drdData.Number = 3.0;
				// general line
				drdData.GeneralLine = Polyline.StartPolyline(2);
				// Unlike the line support default, GeneralLine is always replaced here, even if it
				// already had segments.
				drdData.GeneralLine.Segments.Add(Segment.LineSegment(1.0, 0.0));

				// Only the first MemberData entry is read. A cover of 0.001 or less keeps the
				// bar's current cover, while the end types are copied unconditionally.
				MemberDataData memberData = null;
				if (myWsData.MemberData != null)
				{
					memberData = myWsData.MemberData.Values.FirstOrDefault();
				}
				if (memberData != null)
				{
					drdData.Cover = (memberData.ConcreteCover > 0.001) ? memberData.ConcreteCover : drdData.Cover;
					drdData.EndsTypeBeg = memberData.DefaultLongReinfEnd;
					drdData.EndsTypeEnd = memberData.DefaultLongReinfEnd;
				}
				// general shape
				drdData.BarShape = new ReinfBarShapeData
				{
					Points = new List<BarPoint3D>()
				};
				// The default bar shape runs from (0,0,0) to (1,0,1).
				drdData.BarShape.Points.Add(new BarPoint3D(0, 0, 0));
				drdData.BarShape.Points.Add(new BarPoint3D(1, 0, 1));

				drdData.UserDiameterOfMandrel = false;
				// The mandrel diameter is computed last from the fully populated drdData, after
				// the diameter, material and end types have been set.
				drdData.DiameterOfMandrel = this.GetMinDiametermandrelBySetup(drdData);
			}
		}

		/// <summary>
		/// Uses two bars 0.05 apart when any 1D member exists, otherwise 0.20. An existing
		/// ReinforcementBar is kept but still has the single-bar defaults written over it.
		/// </summary>
		private void SetDefaultGroupReinfBarsData(GroupReinfBarsData drdData)
		{
			if (drdData != null && myWsData != null)
			{
				bool hasMember1d = myWsData.Geometry.Values.Any(c => c.CommandId.CompareTo(DRDesignCmdTypes.CreateMember1DCommandGuid) == 0);
				drdData.NumberOfBars = 2;
				drdData.DistanceBetweenBars = (hasMember1d) ? 0.05 : 0.20;
				drdData.TypeBarDistance = TypeBarDistanceVector.First;
				if (drdData.ReinforcementBar == null)
				{
					drdData.ReinforcementBar = new SingleReinfBarData();
				}
				SetDefaultSingleReinfBarData(drdData.ReinforcementBar);
			}
		}

		/// <summary>
		/// Sets only the first reinforcing material and the cover from the first MemberData entry.
		/// The cover is taken only when it is above 0.001.
		/// </summary>
		private void SetDefaultReinforcementNetData(ReinforcementNetData drdData)
		{
			if (drdData != null && myWsData != null)
			{
				MaterialData materialData = myWsData.Materials.Values.FirstOrDefault(m => m.IdMprl.Type == MaterialType.mtcReinforcing);
				if (materialData != null)
				{
					drdData.MaterialName = "#" + materialData.Id;
				}
				MemberDataData memberData = null;
				if (myWsData.MemberData != null)
				{
					memberData = myWsData.MemberData.Values.FirstOrDefault();
				}
				if (memberData != null)
				{
					drdData.Cover = (memberData.ConcreteCover > 0.001) ? memberData.ConcreteCover : drdData.Cover;
				}
			}
		}

		/// <summary>
		/// An opening master takes priority. A fixing device is used only when no opening exists,
		/// and it fills MasterDevicePath instead of MasterComponentPath.
		/// </summary>
		private void SetDefaultReinfAroundOpeningData(ReinfAroundOpeningData drdData)
		{
			if (drdData != null && myWsData != null)
			{
				MaterialData materialData = myWsData.Materials.Values.FirstOrDefault(m => m.IdMprl.Type == MaterialType.mtcReinforcing);
				if (materialData != null)
				{
					drdData.MaterialName = "#" + materialData.Id;
				}
				GeomData openingMember = myWsData.Geometry.Values.FirstOrDefault(g => g.CommandId.CompareTo(DRDesignCmdTypes.CreateOpeningCommandGuid) == 0);
				GeomData fixingDeviceMember = myWsData.Geometry.Values.FirstOrDefault(g => g.CommandId.CompareTo(DRDesignCmdTypes.CreateFixingDeviceCommandGuid) == 0);
				if (openingMember != null)
				{
					drdData.MasterComponentPath = LibCmdTools.GetGeomObjectPath(this, openingMember.Id);
				}
				else if (fixingDeviceMember != null)
				{
					drdData.MasterDevicePath = LibCmdTools.GetGeomObjectPath(this, fixingDeviceMember.Id);
				}
				drdData.DistanceFromDevice = 0.050;
				MemberDataData memberData = null;
				if (myWsData.MemberData != null)
				{
					memberData = myWsData.MemberData.Values.FirstOrDefault();
				}
				if (memberData != null)
				{
					drdData.Cover = (memberData.ConcreteCover > 0.001) ? memberData.ConcreteCover : drdData.Cover;
					// Anchorage is the larger of the current Diameter times the length factor and
					// the fixed default length. With diameter 0.012, factor 40 and default 0.5,
					// this gives max(0.48, 0.5) = 0.5, and the diagonal length is then
					// max(MinBarLength, 1.0). A result of 0.001 or less leaves both lengths
					// unchanged.
					double anchorLength = Math.Max(drdData.Diameter * memberData.DefaultAnchorageLengthFromDiam, memberData.DefaultAnchorageLength);
					if (anchorLength > 0.001)
					{
						drdData.BarAnchorLength = anchorLength;
						drdData.DiagonalBarLength = Math.Max(memberData.MinBarLength, 2 * anchorLength);
					}
					// Both end types are copied from MemberData whether or not the anchorage
					// length was applied.
					drdData.EndType = memberData.DefaultLongReinfEnd;
					drdData.DiagonalEndType = memberData.DefaultLongReinfEnd;
				}
			}
		}
	}
}

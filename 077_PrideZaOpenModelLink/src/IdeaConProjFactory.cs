/*
 * Converts the anchor grids and the beam-by-beam cuts of a ConnectionDescriptor into operation
 * commands, adding each one to connectionData.OpCommands under the shared OperationId counter,
 * which goes up by one per added command. AddAnchor reuses or creates bolt assemblies in the
 * project and builds a local coordinate system for each anchor grid. It then resolves the plates
 * the grid attaches to as comma-joined path strings, moves the bolt positions into that system,
 * and either creates a concrete block or attaches to one made earlier at the same location.
 * AddCutBeamByBeam resolves the cutting and modified objects to path strings, maps the cut and
 * weld settings by enum name, and adds a command only when both paths resolve.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.Connections.Executions;
using SyneLin.Connections.Model;
using SyneLin.OpenModel.Connection;
using ConModeler.ConnectionPlugIn;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Media.Media3D;
using ConModeler.Data;
using ConModeler;
using CI.Material;
using CI.CrossSection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel;
using ConModeler.DataProviderService;
using SyneLin.BimToConnections.Model;
using SyneLin.MprlManager.Data;
using SyneLin.MprlService;
using SyneLin.OpenModel.Collections;
using SyneLin.OpenModel.Parameters;
using SyneLin.OpenModel.Result;
using SyneLin.OpenModel.Serialization;
using SyneLin.OpenModel.Validation;
using SyneLin.WsBasicTypes;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using MprlModelPerst;
using Point = System.Windows.Point;
using Matrix44 = CI.Geometry3D.Matrix44;
using Point2D = CI.Geometry2D.Point2D;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;
using PrideZa.Diagnostics;

namespace PrideZa.OpenModelLink
{
	internal partial class IdeaConProjFactory : IDisposable
	{
		private bool disposed;

		internal const double CssUnitScale = 0.001;

		/// <summary>
		/// Receives a debug entry naming each operation added by the methods below.
		/// </summary>
		private IIdeaLogger ideaLogger;

		private const double OnLineTolerance = 0.003;
		private const double RelativePosTolerance = 0.001;
		private const double DotProdPrecision = 0.0003;
		private const double OnSurfacePrecision = 0.0005;

		/// <summary>
		/// Adds one connector-grid operation per anchor descriptor, numbering the names "Anchors
		/// 1", "Anchors 2" and so on. Bolt assembly names already in the project must be distinct,
		/// since adding a repeated name to the dictionary throws.
		/// </summary>
		private void AddAnchor(ConnectionDescriptor conDescriptor, ConDataContract project,
			MaterialProvider materialProvider, ConnData connectionData, IConnectionModel connectionModel,
			IConnectionEditorContextProvider contextProvider)
		{
			IConnectionEditorContext activeContext = contextProvider.ActualContext;
			Point3D mpConnPoint = conDescriptor.GetConnectionPoint();

			// create dictionary of existing bolt assemblies
			int sId = 0; // id of bolt so that bolt and code are unique
			Dictionary<string, int> boltAssemblyDoctionary = new Dictionary<string, int>();
			foreach (BoltAssemblyData assembly in project.BoltAssembly.Values)
			{
				boltAssemblyDoctionary.Add(assembly.MprlId.Name, assembly.Id);
				sId = Math.Max(sId, assembly.Id);
			}

			// New assemblies start one above the largest existing id. For example, existing ids 3
			// and 7 give new ids 8, 9 and so on, and an empty project starts at 1.
			sId++;

			// Maps a connected plate's origin, as text, to the operation id of the anchor that
			// created a concrete block there, so later anchors on the same plate attach to that
			// block instead of creating another.
			Dictionary<string, int> anchorUniquePosition = new Dictionary<string, int>();

			int i = 1;
			foreach (AnchorDescriptor anchorDesc in conDescriptor.Anchors)
			{
				AnchorGrid anchor = anchorDesc.Anchor;

				ConnectorGridCmd addCmd = new ConnectorGridCmd(contextProvider);
				ConnectorGridData anchorsData = new ConnectorGridData()
				{
					Anchoring = null
				};
				Point3D location = new Point3D(anchor.Origin.X, anchor.Origin.Y, anchor.Origin.Z);

				// Left unnormalized because it is only used as a direction, for the
				// perpendicular-plate search and the sign of the plate-side dot product.
				Vector3D vZ = new Vector3D(anchor.AxisZ.X, anchor.AxisZ.Y, anchor.AxisZ.Z);
				// Both stay at the zero vector and origin when no plate-type part is connected;
				// the plate side then falls to Z, and all such anchors share one block key.
				Vector3D orientationCorrection = new Vector3D();
				Point3D fixedLocation = new Point3D();
				// The anchor origin relative to the connection point; distances to plate center
				// planes are measured from it.
				Point3D connectionPoint = (Point3D)(location - mpConnPoint);

				string boltAssemblyName = GetBoltAssemblyName(anchor);
				// Assemblies are matched by name, so anchors with the same bolt assembly share one
				// entry, and FastenerName refers to it as "#id".
				if (!boltAssemblyDoctionary.TryGetValue(boltAssemblyName, out var sid))
				{
					BoltAssemblyData baData = CreateBoltAssemblyData(anchor, DesignCode, materialProvider);
					baData.Id = sId;
					project.BoltAssembly.Add(sId, baData);
					sid = sId;
					boltAssemblyDoctionary.Add(boltAssemblyName, sid);
					sId++;
				}

				anchorsData.FastenerType = Fastener.ConcBlock;
				anchorsData.Fastening.BoltInteraction = BoltShearType.FrictionSlipResistant;
				anchorsData.Fastening.CustomLcsAngle = 0;
				BoltGridEditorData data = BoltGridEditorData.Default;
				data.MyFlags = BoltGridEditorData.Flags.ReadOnlyOrientation;
				anchorsData.Fastening.EditorData = AnchoringEditorData2.Default;
				anchorsData.Fastening.AnchorLength = anchor.AnchorLen;
				anchorsData.Fastening.EditorData.BoltGrids.Add(data);
				anchorsData.Fastening.FastenerName = $"#{sid}";
				anchorsData.Fastening.IsCustomLcs = true;
				anchorsData.Fastening.Rows = NumberGroups.Create(0);
				anchorsData.Fastening.Cols = NumberGroups.Create(0);
				// Filled by the bolt loop further down, after being assigned to UserBolts.
				List<BoltData> boltsInGrid = new List<BoltData>(anchor.ConnectedPartIds.Count);

				data.UserBolts = boltsInGrid;


				// set cutting plate to anchor
				StringBuilder connectedParts = new StringBuilder();
				// Holds the UniqueId of each part already in the path, so a part reached through
				// two connected ids is listed once; platesConnected decides when a comma separator
				// is needed.
				HashSet<int> pltDoctionary = new HashSet<int>();
				int platesConnected = 0;

				Vector3D axis = new Vector3D(anchor.AxisX.X, anchor.AxisX.Y, anchor.AxisX.Z);
				axis.Normalize();
				Vector3D ayis = new Vector3D(anchor.AxisY.X, anchor.AxisY.Y, anchor.AxisY.Z);
				ayis.Normalize();
				Vector3D azis = new Vector3D(anchor.AxisZ.X, anchor.AxisZ.Y, anchor.AxisZ.Z);
				azis.Normalize();
				// The anchor system's origin is relative to the connection point, matching the
				// shift applied to the bolt positions below, and its three axes are normalized.
				Matrix44 matAnchor = new Matrix44(new CI.Geometry3D.Point3D(anchor.Origin.X - mpConnPoint.X, anchor.Origin.Y - mpConnPoint.Y, anchor.Origin.Z - mpConnPoint.Z), axis.ToIndoVector3D(), ayis.ToIndoVector3D(), azis.ToIndoVector3D());

				anchorsData.DefinedBy = DefinedBy.LCS;

				// o_x, o_y, o_z, x_x, x_y, x_z, y_x, y_y, y_z, z_x, z_y, z_z
				anchorsData.CoordSystem = new List<double> { matAnchor.Origin.X, matAnchor.Origin.Y, matAnchor.Origin.Z, matAnchor.AxisX.DirectionX, matAnchor.AxisX.DirectionY, matAnchor.AxisX.DirectionZ, matAnchor.AxisY.DirectionX, matAnchor.AxisY.DirectionY, matAnchor.AxisY.DirectionZ, matAnchor.AxisZ.DirectionX, matAnchor.AxisZ.DirectionY, matAnchor.AxisZ.DirectionZ };
				// Taken from the bounding box of the last plate-type part found; they stay 0 when
				// only beams are connected, and they size the concrete block.
				double length = 0;
				double width = 0;
				// find cutting part

				for (int j = 0; j < anchor.ConnectedPartIds.Count; j++)
				{
					string srcPartId = anchor.ConnectedPartIds[j];
					var beamOM = ConnectionDescriptorFactory.FindBeamById(conDescriptor.OpenModel, srcPartId, conDescriptor.OpenModelIndex);
					// Each connected id is looked up both ways; when both lookups succeed the
					// plate branch is taken.
					var plateOM = ConnectionDescriptorFactory.FindPlateById(conDescriptor.OpenModel, srcPartId, conDescriptor.OpenModelIndex);

					if (plateOM != null)
					{
						// it's a plate
						int plateOperationId;
						// Plates are found through PltIdMap by the connected id itself; a plate
						// with no mapped operation adds nothing.
						if (conDescriptor.PltIdMap.TryGetValue(srcPartId, out plateOperationId))
						{
							IConnectionPart cp = connectionModel.PartByOperationId(plateOperationId);
							int hash = cp.UniqueId;
							if (!pltDoctionary.Contains(cp.UniqueId))
							{
								if (platesConnected > 0)
									connectedParts.Append(",");

								// Each newly listed plate overwrites these, so the last plate
								// decides the plate side and the block location key.
								orientationCorrection = new Vector3D(plateOM.AxisZ.X, plateOM.AxisZ.Y, plateOM.AxisZ.Z);
								fixedLocation = new Point3D(plateOM.Origin.X, plateOM.Origin.Y, plateOM.Origin.Z);

								// The path string refers to the part through the identifier built
								// from the operation id, for example "PartByOperationId(n)",
								// joined to others as
								// "PartByOperationId(n),BeamByOperationId(2).GetPlate(3)".
								connectedParts.AppendFormat("PartByOperationId({0})", (int)ConnectionModelTools.GetIdentifier((uint)plateOperationId, 1u));
								pltDoctionary.Add(hash);
								Plate pltResult = cp as Plate;
								if(pltResult != null)
								{
									var boundingBox = pltResult.GetBoundingBox();
									width = boundingBox.Width;
									length = boundingBox.Length;

								}
								platesConnected++;
							}
						}
					}
					else if (beamOM != null)
					{
						int beamOperationId;
						// Beams are resolved through BeamIdMap by OriginalModelId, not by the
						// connected id.
						if (conDescriptor.BeamIdMap.TryGetValue(beamOM.OriginalModelId, out beamOperationId))
						{
							List<IPlate> foundPlates = null;
							// Only the beam's plates perpendicular to the anchor Z axis count; a
							// false result or an empty list skips this beam.
							if (ConnectionModelTools.GetPerpendicularPlatesToVector(connectionModel.BeamByOperationId(beamOperationId).Plates.Values,
								    vZ, ref foundPlates) == false)
							{
								continue;
							}
							if (foundPlates.Count == 0)
								continue;

							// sort plate by the node center distance
							List<Tuple<double, IPlate>> plateWithDist = new List<Tuple<double, IPlate>>();
							foreach (IPlate p in foundPlates)
							{
								double distance = Math.Abs(p.CenterPlane.GetPointDistance(ref connectionPoint));
								plateWithDist.Add(new Tuple<double, IPlate>(distance, p));
							}
							plateWithDist.Sort(PlateExtensions.TupleDoublePltComparer);
							// Chooses the plate whose center-plane distance is closest to the
							// anchor length. For example, distances 0.01, 0.2 and 0.5 with
							// AnchorLen 0.3 give differences 0.29, 0.1 and 0.2, so the plate at
							// 0.2 wins. Because of the strict comparison over the sorted list, a
							// tie goes to the plate nearer the connection point.
							double minDiff = double.MaxValue;
							IPlate foundPlate = plateWithDist[0].Item2;
							double concreteMeasure = anchor.AnchorLen;
							foreach (var p in plateWithDist)
							{
								double diff = Math.Abs(p.Item1 - concreteMeasure);
								if (minDiff > diff)
								{
									minDiff = diff;
									foundPlate = p.Item2;
								}
							}

							// A plate reached through a beam adds to the path but leaves
							// orientation, location and the block size unchanged.
							if (!pltDoctionary.Contains(foundPlate.UniqueId))
							{
								// add to list
								// delimiter
								if (platesConnected > 0)
									connectedParts.Append(",");
								connectedParts.AppendFormat("BeamByOperationId({0}).GetPlate({1})", beamOperationId, foundPlate.Id);
								pltDoctionary.Add(foundPlate.UniqueId);
								platesConnected++;
							}
						}
					}
				}


				// add bolts
				for (int j = 0; j < anchor.Positions.Count; j++)
				{
					SyneLin.OpenModel.Geometry3D.Point3D pos = anchor.Positions[j];

					// set bolt coordinates relative to the connection point and transform them to anchor lcs
					pos.X -= mpConnPoint.X;
					pos.Y -= mpConnPoint.Y;
					pos.Z -= mpConnPoint.Z;

					CI.Geometry3D.IPoint3D tp = matAnchor.TransformToLCS(new CI.Geometry3D.Point3D(pos.X, pos.Y, pos.Z));

					boltsInGrid.Add(new BoltData() { Node = new Point(tp.X, tp.Y) });
				}

				anchorsData.ConnectedPlatesPath = connectedParts.ToString();
				// The same path string serves as both the connected plates and the anchor plate.
				anchorsData.AnchorPlatePath = connectedParts.ToString();

				anchorsData.NewConcreteBlock.ShearForceTransfer = ShearForceTransferMethods.CalculateInCheck;

				// For example, AnchorLen 0.25 gives a minimum height of 0.5; a zero length is
				// replaced below so the block never gets zero height.
				double foundationBlockMinHeight = anchor.AnchorLen * 2;

				//if the thickness of foundation block is zero or smaller than the actual pocket height, then, it is automatically updated
				if (GALVENO.Extension.IsZero(foundationBlockMinHeight))
				{
					foundationBlockMinHeight = 0.0001;
				}

				anchorsData.BlockType = ItemType.New;

				// set plate side according connected plate to anchor
				if (Vector3D.DotProduct(vZ, orientationCorrection) > 0)
				{
					anchorsData.PlateSide = PlateSideCode.Z_;
				}
				else
				{
					anchorsData.PlateSide = PlateSideCode.Z;
				}

				int concreteBlockOpId;
				if (anchorUniquePosition.TryGetValue(fixedLocation.ToString(), out concreteBlockOpId))
				{
					// connect to the existing concrete block
					anchorsData.ExistingBlockPath = LibCmdTools.GetConcreteBlockPath(concreteBlockOpId, activeContext);
					anchorsData.BlockType = ItemType.Existing;
				}
				else
				{
					MaterialDescriptor concreteMat;
					double fbLength;
					double fbWidth;
					double fbHeight;

					if (anchor.ConcreteBlock != null)
					{
						concreteMat = MatProvider.GetConcreteMaterial(anchorDesc.Material, SyneLin.WsLibCssService.MaterialType.Concrete);
						anchorsData.NewConcreteBlock.MatConcreteName = "#" + concreteMat.IdeaId;

						fbLength = anchor.ConcreteBlock.Lenght;
						fbWidth = anchor.ConcreteBlock.Width;
						fbHeight = anchor.ConcreteBlock.Height;

						// Each given dimension is raised to at least the plate size, and the
						// height to at least the minimum. For example, a height of 0.4 with a
						// minimum of 0.6 becomes 0.6, and a height of 0 always becomes the
						// minimum.
						fbLength = fbLength > length ? fbLength : length;
						fbWidth = fbWidth > width ? fbWidth : width;
						fbHeight = fbHeight > foundationBlockMinHeight && fbHeight > 0 ? fbHeight : foundationBlockMinHeight;

						// concrete_x : concrete_y : fb_z 
						anchorsData.NewConcreteBlock.FoundationBlockOffset = NumberGroups.Create(fbLength, fbWidth);
						anchorsData.NewConcreteBlock.FoundationBlockHeight = fbHeight;
					}
					else
					{
						// Without a block definition the descriptor material is used, falling back
						// to an EC2 C20/25 concrete, and the block is sized from the plate
						// bounding box alone.
						SyneLin.OpenModel.Material.MatConcrete blockMaterial = anchorDesc.Material;
						if (blockMaterial == null)
						{
							blockMaterial = new SyneLin.OpenModel.Material.MatConcreteEc2() { Name = "C20/25" };
						}

						concreteMat = MatProvider.GetConcreteMaterial(blockMaterial, SyneLin.WsLibCssService.MaterialType.Concrete);
						anchorsData.NewConcreteBlock.MatConcreteName = "#" + concreteMat.IdeaId;

						anchorsData.NewConcreteBlock.FoundationBlockOffset = NumberGroups.Create(width, length);
						anchorsData.NewConcreteBlock.FoundationBlockHeight = foundationBlockMinHeight;
					}

					// Records the current OperationId, which this anchor's own operation takes
					// below, so later anchors refer to the block by that id.
					anchorUniquePosition.Add(fixedLocation.ToString(), OperationId);
				}

				// add operation
				LibItemData cmdData = addCmd.GetDefaultLibData();
				// The command data is filled through the active editor context, which LibCmdTools
				// also uses to build existing-block paths.
				addCmd.FromCM(cmdData, anchorsData, activeContext);

				OpCommandData opData = OpCommandData.Default;
				opData.Data = cmdData;
				opData.CommandId = ConnectionCmdTypes.ConnectorGridCommandGuid;
				opData.Id = OperationId;
				opData.Name = $"Anchors {i}";
				connectionData.OpCommands.Add(OperationId, opData);
				ideaLogger.LogDebug($"Added {opData.Name}");
				// The counter is shared with the other operation builders, so each command's id
				// and dictionary key stay unique only while every builder increments it.
				OperationId++;
				i++;
			}
		}

		/// <summary>
		/// Creates the cutBeams. <see cref="SyneLin.OpenModel.Connection.CutBeamByBeamData"/>
		/// </summary>
		/// <param name="conDescriptor">the connection</param>
		/// <param name="project">the project</param>
		/// <param name="connectionData">the connectionData</param>
		/// <param name="contextProvider">the connectionEditorContextProvider, in testData can be empty</param>
		private void AddCutBeamByBeam(ConnectionDescriptor conDescriptor, ConDataContract project,
			ConnData connectionData, IConnectionEditorContextProvider contextProvider = null)
		{
			// Incremented only when a command is added, so skipped items leave no gaps in the
			// names.
			int i = 1;
			foreach (SyneLin.OpenModel.Connection.CutBeamByBeamData cutBeamByBeam in conDescriptor.CutBeamByBeam)
			{
				string cuttingObjectPath = "";
				string cuttingObjectType = "";
				// A cutting object whose type name is PlateData goes through the plate lookups;
				// any other type name is treated as a beam.
				if (cutBeamByBeam.CuttingObject.TypeName == nameof(SyneLin.OpenModel.Connection.PlateData))
				{
					PlateDescriptor plateDescrCuttingObject =
						conDescriptor.Plates.Find(plt => plt.Plate.Id == cutBeamByBeam.CuttingObject.Id);
					// A plate id missing from the descriptor skips the whole item.
					if (plateDescrCuttingObject == null)
						continue;
					// A negative plate is cut as a beam, found through BeamIdMap by its
					// OriginalModelId.
					if (plateDescrCuttingObject.Plate.IsNegativeObject)
					{
						int beamOpId = -1;
						if (conDescriptor.BeamIdMap.TryGetValue(plateDescrCuttingObject.Plate.OriginalModelId, out beamOpId))
						{
							cuttingObjectPath = string.Format("BeamByOperationId({0})", beamOpId);
							cuttingObjectType = "Beam";
						}
					}
					else
					{
						PlateDescriptor exisitingPlateCuttingObject =
							conDescriptor.Plates.Find(x => x.Plate.Id == cutBeamByBeam.CuttingObject.Id);
						// Stays -1 when no plate operation is found, and the path stays empty, so
						// the item is skipped unless the beam fallback below succeeds.
						int plateOpId = -1;
						if (exisitingPlateCuttingObject != null &&
						    conDescriptor.PltIdMap.TryGetValue(exisitingPlateCuttingObject.Plate.OriginalModelId,
							    out plateOpId))
						{
							cuttingObjectPath = string.Format("PartByOperationId({0})", plateOpId);
							cuttingObjectType = "Plate";
						}
						else
						{
							// search by beam
							BeamDescriptor exisitingBeamCuttingObject =
								conDescriptor.Beams.Find(x => x.BeamOM.Id == cutBeamByBeam.CuttingObject.Id);
							if (exisitingBeamCuttingObject != null)
							{
								if (conDescriptor.PltIdMap.TryGetValue(exisitingBeamCuttingObject.BeamOM.OriginalModelId,
									    out plateOpId))
								{
									cuttingObjectPath = string.Format("PartByOperationId({0})", plateOpId);
									cuttingObjectType = "Plate";
								}
							}
						}
					}
				}
				else
				{
					BeamDescriptor beamDescrCuttingObject =
						conDescriptor.Beams.Find(x => x.BeamOM.Id == cutBeamByBeam.CuttingObject.Id);
					int beamOpId = -1;

					if (conDescriptor.BeamIdMap.TryGetValue(beamDescrCuttingObject.BeamOM.OriginalModelId, out beamOpId))
					{
						cuttingObjectPath = string.Format("BeamByOperationId({0})", beamOpId);
						cuttingObjectType = "Beam";
					}
				}

				string modifiedObjectPath = "";
				BeamDescriptor beamDescrModifiedObject =
					conDescriptor.Beams.Find(x => x.BeamOM.Id == cutBeamByBeam.ModifiedObject.Id);
				int beamOpIdMdObject = -1;

				// The modified object must resolve to a beam operation, otherwise its path stays
				// empty.
				if (conDescriptor.BeamIdMap.TryGetValue(beamDescrModifiedObject.BeamOM.OriginalModelId,
					    out beamOpIdMdObject))
				{
					modifiedObjectPath = string.Format("BeamByOperationId({0})", beamOpIdMdObject);
				}

				// Both paths must be set; otherwise the item is dropped silently and no operation
				// id is used.
				if (cuttingObjectPath != "" && modifiedObjectPath != "")
				{
					// Cut method and plane comparison are converted by enum name, so each name
					// must exist in the target enum, otherwise Enum.Parse throws.
					CutBeamData cutBeamConDataContract = ((CutBeamData) new CutBeamData()
					{
						ExtendToPlane = true,
						CuttingObjectPath = string.Format(cuttingObjectPath),
						ModifiedObjectPath = modifiedObjectPath,
						Method = (SyneLin.Connections.Data.CutMethod) Enum.Parse(typeof(SyneLin.Connections.Data.CutMethod), cutBeamByBeam.Method.ToString()),
						PlaneOnCuttingObject = (SyneLin.Connections.Data.DistanceComparison) Enum.Parse(typeof(SyneLin.Connections.Data.DistanceComparison),
							cutBeamByBeam.PlaneOnCuttingObject.ToString()),
						Offset = cutBeamByBeam.Offset,
					});
					// Only Perpendicular maps across; every other orientation value becomes
					// Parallel.
					switch (cutBeamByBeam.Orientation)
					{
						case SyneLin.OpenModel.Connection.CutOrientation.Perpendicular:
							cutBeamConDataContract.Orientation = SyneLin.Connections.Data.CutOrientation.Perpendicular;
							break;
						default:
							cutBeamConDataContract.Orientation = SyneLin.Connections.Data.CutOrientation.Parallel;
							break;
					}
					if (cutBeamByBeam.IsWeld == false)
					{
						cutBeamConDataContract.IsWeld = false;
						cutBeamConDataContract.Weld.WeldType = WeldTypeCode.NoWeld;
						cutBeamConDataContract.FlangesWeld.WeldType = WeldTypeCode.NoWeld;
					}
					else
					{
						// The same weld type and thickness are set on both the main weld and the
						// flange weld; the type is converted by name like the cut settings.
						cutBeamConDataContract.IsWeld = true;
						cutBeamConDataContract.Weld.WeldType =
							(WeldTypeCode) Enum.Parse(typeof(WeldTypeCode), cutBeamByBeam.WeldType.ToString());
						cutBeamConDataContract.FlangesWeld.WeldType =
							(WeldTypeCode) Enum.Parse(typeof(WeldTypeCode), cutBeamByBeam.WeldType.ToString());
						cutBeamConDataContract.Weld.Size = cutBeamByBeam.WeldThickness;
						cutBeamConDataContract.FlangesWeld.Size = cutBeamByBeam.WeldThickness;
					}

					CutBeamLibCmd segue = new CutBeamLibCmd(contextProvider);
					LibItemData cutBeamOmegaData = segue.GetDefaultLibData();
					// Filled with a null context, unlike the anchor commands, so it does not
					// depend on the optional context provider being set.
					segue.FromCM(cutBeamOmegaData, cutBeamConDataContract, null);
					OpCommandData opData = OpCommandData.Default;
					opData.Data = cutBeamOmegaData;
					opData.CommandId = ConnectionCmdTypes.CutBeamCommandGuid;
					opData.Id = OperationId;
					// Names take the form "Cut Beam by Plate 1" or "Cut Beam by Beam 2", following
					// the resolved cutting object type.
					opData.Name = "Cut Beam by " + cuttingObjectType + " " + i.ToString();
					connectionData.OpCommands.Add(OperationId, opData);
					ideaLogger.LogDebug("Added " + opData.Name);
					OperationId++;
					i++;
				}
			}
		}
	}
}

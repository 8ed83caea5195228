/*
 * Turns the bolt grids of a connection description, and the plate contacts found in a connection
 * model, into connector-grid operations stored in the connection data's command table. AddBolts
 * first maps the project's existing bolt assemblies by name. For each bolt it reuses a matching
 * assembly or creates one through CreateBoltAssemblyData, joins the bolt's connected parts into a
 * comma-separated part path, and adds an operation with bolt positions in the bolt's local system
 * once at least two parts resolve. AddContacts builds a two-part path for each found contact and
 * adds a contact operation. Both methods key their operations on the shared OperationId counter
 * and advance it after each addition, so any later code adding operations must keep drawing from
 * it.
 */
using System;
using System.Collections.Generic;
using CI.Geometry3D;
using SyneLin.Connections.Model;
using Unity;

namespace PrideZa.OpenModelLink
{
	partial class IdeaConProjFactory : IDisposable
	{
		/// <summary>
		/// Adds one connector-grid operation per bolt grid that touches at least two distinct
		/// parts. Bolt grids that resolve to fewer parts add no operation, but a newly created bolt
		/// assembly for them still stays in the project. New project bolt assemblies take ids above
		/// the highest id already present.
		/// </summary>
		private void AddBolts(
			ConnectionDescriptor conDescriptor,
			ConModeler.Data.ConDataContract project,
			MaterialProvider materialProvider,
			ConModeler.Data.ConnData connectionData,
			SyneLin.Connections.Model.IConnectionModel connectionModel,
			ConModeler.ConnectionPlugIn.IConnectionEditorContextProvider contextProvider)
		{
			ConModeler.ConnectionPlugIn.IConnectionEditorContext context = contextProvider.ActualContext;
			var pointOfConnection = conDescriptor.GetConnectionPoint();
			// Tracks the highest existing assembly id and later becomes the next free id. With
			// existing ids 3 and 7 it ends at 8, so new assemblies get 8, 9 and so on; with no
			// assemblies it starts new ids at 1.
			int projectBoltId = 0;
			// Maps assembly name to project id, so bolts with equal properties share one assembly.
			Dictionary<string, int> projectBolts = new Dictionary<string, int>();

			// Counts only the bolt operations actually added, giving the names "Bolts 1", "Bolts
			// 2" and so on; skipped bolts consume no number.
			int i = 1;

			ideaLogger.LogDebug("AddBolts adds project bolts");

			// add project bolts to dictionaty
			foreach (SyneLin.WsLibCssService.BoltAssemblyData boltAssembly in project.BoltAssembly.Values)
			{
				// On a duplicate name the first id seen is kept, but the maximum below still
				// counts every id.
				if (projectBolts.ContainsKey(boltAssembly.MprlId.Name))
				{
					ideaLogger.LogWarning("Bolt Assembly Map with name exist " + boltAssembly.MprlId.Name);
				}
				else
				{
					projectBolts.Add(boltAssembly.MprlId.Name, boltAssembly.Id);
				}

				projectBoltId = Math.Max(projectBoltId, boltAssembly.Id);
			}

			projectBoltId++;

			// Filled by reference in GetPerpendicularPlatesToVector and reused across all bolts
			// and parts, so each call's result replaces the previous one.
			List<SyneLin.Connections.Model.IPlate> plates = null;

			// bolts
			foreach (var bolt in conDescriptor.Bolts)
			{
				ideaLogger.LogDebug("Process new bolt id: " + bolt.Id.ToString());

				ConModeler.ConnectionPlugIn.ConnectorGridCmd cmd = new ConModeler.ConnectionPlugIn.ConnectorGridCmd(contextProvider);
				SyneLin.Connections.Data.ConnectorGridData data = new SyneLin.Connections.Data.ConnectorGridData()
				{
					Anchoring = null
				};

				var origin = new System.Windows.Media.Media3D.Point3D(bolt.Origin.X, bolt.Origin.Y, bolt.Origin.Z);
				var axisZ = new System.Windows.Media.Media3D.Vector3D(bolt.AxisZ.X, bolt.AxisZ.Y, bolt.AxisZ.Z);
				axisZ.Normalize();

				// Bolt origin expressed relative to the connection point; it is later used to
				// measure plate distances.
				var relativeOrigin =
					(System.Windows.Media.Media3D.Point3D)(origin - pointOfConnection);

				// 1. find project bolt with the same properties as `bolt`
				string currentBoltAssemblyName = GetBoltAssemblyName(bolt);
				int boltRefId;

				// A miss means no assembly with this name exists yet, so one is created and
				// registered under the next free id.
				if (!projectBolts.TryGetValue(currentBoltAssemblyName, out boltRefId))
				{
					ideaLogger.LogDebug("AddBolts create new bolt {boltName}");
					// 2. create new BoltAsembly
					SyneLin.WsLibCssService.BoltAssemblyData boltAss = CreateBoltAssemblyData(bolt, DesignCode, materialProvider);
					boltAss.Id = projectBoltId;
					// If the id is already taken, the existing entry is kept and only a warning is
					// logged.
					if (project.BoltAssembly.ContainsKey(projectBoltId))
					{
						ideaLogger.LogWarning("AddBolts bolt with id exist " + projectBoltId);
					}
					else
					{
						project.BoltAssembly.Add(projectBoltId, boltAss);
					}

					boltRefId = projectBoltId;
					if (projectBolts.ContainsKey(currentBoltAssemblyName))
					{
						ideaLogger.LogWarning("AddBolts bolt with name exist " + currentBoltAssemblyName);
					}
					else
					{
						projectBolts.Add(currentBoltAssemblyName, boltRefId);
					}

					projectBoltId++;
				}

				data.Fastening.BoltInteraction = SyneLin.Connections.Data.BoltShearType.NoInteraction;

				data.Fastening.CustomLcsAngle = 0d;

				var boltGrid = SyneLin.Connections.Data.PlateEditor.BoltGridEditorData.Default;
				// The grid is flagged to generate no bolts itself; its positions come only from
				// the UserBolts list attached below.
				boltGrid.MyFlags = SyneLin.Connections.Data.PlateEditor.BoltGridEditorData.Flags.NoBolts;
				data.Fastening.EditorData = SyneLin.Connections.Data.PlateEditor.AnchoringEditorData2.Default;
				data.Fastening.EditorData.BoltGrids.Add(boltGrid);

				// Links the fastener to the project bolt assembly by id, e.g. assembly 8 gives
				// "#8".
				data.Fastening.FastenerName = string.Format("#{0}", boltRefId);
				data.Fastening.IsCustomLcs = true; // default only
				data.Fastening.Rows = SyneLin.OpenModel.Parameters.NumberGroups.Create(0);
				data.Fastening.Cols = SyneLin.OpenModel.Parameters.NumberGroups.Create(0);
				data.Fastening.ShearPlaneThread = true; // default only

				// boltPositions
				List<SyneLin.Connections.Data.PlateEditor.BoltData> boltPositions = new List<SyneLin.Connections.Data.PlateEditor.BoltData>(bolt.ConnectedPartIds.Count);

				// The list is attached now and filled later at the positions loop, so those
				// positions reach the grid through this same list reference.
				boltGrid.UserBolts = boltPositions;
				// Connected parts

				System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(); 
				// Holds UniqueIds of parts already written to the path, so one part is listed once
				// even when several connected ids lead to it.
				HashSet<int> connectedAdded = new HashSet<int>();
				// Number of parts written to the path; it decides the separator and whether the
				// bolt is added at all.
				int partString = 0;
				var boltAxisX = new System.Windows.Media.Media3D.Vector3D(bolt.AxisX.X, bolt.AxisX.Y, bolt.AxisX.Z);
				boltAxisX.Normalize();
				var boltAxisY = new System.Windows.Media.Media3D.Vector3D(bolt.AxisY.X, bolt.AxisY.Y, bolt.AxisY.Z);
				boltAxisY.Normalize();
				var boltAxisZ = new System.Windows.Media.Media3D.Vector3D(bolt.AxisZ.X, bolt.AxisZ.Y, bolt.AxisZ.Z);
				boltAxisZ.Normalize();

				// "computed" Coordinate System macro
				var globalToLocal = new CI.Geometry3D.Matrix44(
										new CI.Geometry3D.Point3D(
											bolt.Origin.X - pointOfConnection.X,
											bolt.Origin.Y - pointOfConnection.Y,
											bolt.Origin.Z - pointOfConnection.Z
											),
										CI.Geometry3D.GeomOperation.ToIndoVector3D(boltAxisX),
										CI.Geometry3D.GeomOperation.ToIndoVector3D(boltAxisY),
										CI.Geometry3D.GeomOperation.ToIndoVector3D(boltAxisZ)
										);
 
				// custom LCS
				data.DefinedBy = SyneLin.Connections.Data.DefinedBy.Position;
				// Flattened local system: origin relative to the connection point, then the X, Y
				// and Z axis directions, twelve values in this fixed order.
				data.CoordSystem = new List<double>
				{
					globalToLocal.Origin.X,
					globalToLocal.Origin.Y,
					globalToLocal.Origin.Z,
					globalToLocal.AxisX.DirectionX,
					globalToLocal.AxisX.DirectionY,
					globalToLocal.AxisX.DirectionZ,
					globalToLocal.AxisY.DirectionX,
					globalToLocal.AxisY.DirectionY,
					globalToLocal.AxisY.DirectionZ,
					globalToLocal.AxisZ.DirectionX,
					globalToLocal.AxisZ.DirectionY,
					globalToLocal.AxisZ.DirectionZ
				};

				// for each connectedPart add part to stringBuilder
				for (int j = 0; j < bolt.ConnectedPartIds.Count; j++)
				{
					string ocmUseId = bolt.ConnectedPartIds[j]; // OMC useId
					// Each connected id is looked up as both a beam and a plate; when both are
					// found, the plate branch wins.
					SyneLin.OpenModel.Connection.BeamData foundBeamData = ConnectionDescriptorFactory.FindBeamById(conDescriptor.OpenModel, ocmUseId, conDescriptor.OpenModelIndex);

					SyneLin.OpenModel.Connection.PlateData foundPlateData = ConnectionDescriptorFactory.FindPlateById(conDescriptor.OpenModel, ocmUseId, conDescriptor.OpenModelIndex);

					if (foundPlateData != null)
					{
						// Plates missing from PltIdMap are skipped without a log entry.
						if (conDescriptor.PltIdMap.TryGetValue(ocmUseId, out int piId))
						{
							var foundPlate = connectionModel.PartByOperationId(piId) as SyneLin.Connections.Model.IPlate;
							int connectedUniqueId = ((SyneLin.Connections.Model.IConnectionPart)foundPlate).UniqueId;

							if (!connectedAdded.Contains(connectedUniqueId))
							{
								// Only plates whose normal is parallel to the bolt axis (tolerance
								// 0.002) are connected. A plate that fails the check is logged and
								// skipped, and `continue` moves on to the next connected id.
								if (!new CI.Geometry3D.Vector3D(foundPlate.CenterPlane.NormalVector.X, foundPlate.CenterPlane.NormalVector.Y, foundPlate.CenterPlane.NormalVector.Z).IsParallel(new CI.Geometry3D.Vector3D(boltAxisZ.X, boltAxisZ.Y, boltAxisZ.Z), 0.002d))
								{
									ideaLogger.LogInformation(string.Format("Plate name:{0} originalID:{1} is not parallel", foundPlateData.Name, foundPlateData.OriginalModelId));
									continue;
								}

								if (partString > 0)
									stringBuilder.Append(",");
								// Standalone plates are addressed by an identifier built from
								// their operation id with the plate identifier type.
								stringBuilder.AppendFormat("PartByOperationId({0})", (int)SyneLin.Connections.Model.ConnectionModelTools.GetIdentifier((uint)piId, SyneLin.Connections.Model.IdentifierType.Plate));

								connectedAdded.Add(connectedUniqueId);
								partString++;
							}
						}


					}
					else if (foundBeamData != null)
					{
						// The beam map is keyed by the beam's OriginalModelId, not by the
						// connected id itself.
						if (conDescriptor.BeamIdMap.TryGetValue(foundBeamData.OriginalModelId, out int operationId))
						{
							var foundBeam = connectionModel.BeamByOperationId(operationId);

							// Because of the short-circuit order, plates.Count is read only when
							// the search returned true; a null beam or an empty result adds
							// nothing for this part.
							if (foundBeam != null 
								&& foundBeam.Plates.Values.GetPerpendicularPlatesToVector(boltAxisZ, ref plates, 0.001)
								&& plates.Count > 0)
							{
								// "3.7.3 Plates for Anchor bolts"
								// When multiple beam plates with the same beam flange as parent are in proximity to the anchor bolt
								// (within a distance of twice the bolt diameter),then the connection will create the bolt forces 
								// with respect to the plate that is closest to the end of the bolt either with, with a not-modified anchoring length, 
								// or with an extended anchoring length: Lcorrected = Lanchor + t_nut + t_washer.

								// order plates by distance from the relative position of bolt
								var distanceByPlate = new List<Tuple<double, SyneLin.Connections.Model.IPlate>>();

								foreach (var plate in plates)
								{
									// Unsigned distance from each candidate plate's centre plane
									// to the bolt origin relative to the connection point.
									double distance = Math.Abs(plate.CenterPlane.GetPointDistance(ref relativeOrigin));
									distanceByPlate.Add(new Tuple<double, SyneLin.Connections.Model.IPlate>(distance, plate));
								}

								// Orders the candidates with the library's tuple comparer before
								// the best-fit search.
								distanceByPlate.Sort(SyneLin.Connections.Model.PlateExtensions.TupleDoublePltComparer);

								// find plate where abs(plate distance - anchor bolt distance) is the minimum of all plates
								double minValue = double.MaxValue;
								// Starting from the first entry guarantees a result, since the
								// list has at least one plate.
								var bestFit = distanceByPlate[0].Item2;
								var boltDistance = bolt.AnchorLen; // bolt.AnchorLen is relative to the anchor base surface
								foreach (var distPlatePair in distanceByPlate)
								{
									// Picks the plate whose distance is closest to the anchor
									// length. With distances 0.01, 0.03 and 0.05 and AnchorLen
									// 0.04, the differences are 0.03, 0.01 and 0.01; the strict
									// comparison keeps the first minimum, the plate at 0.03.
									double distFromPlateToBolt = Math.Abs(distPlatePair.Item1 - boltDistance);
									if (minValue > distFromPlateToBolt)
									{
										minValue = distFromPlateToBolt;
										bestFit = distPlatePair.Item2;
									}
								}

								if (!connectedAdded.Contains(((SyneLin.Connections.Model.IConnectionPart)bestFit).UniqueId))
								{
									if (partString > 0)
										stringBuilder.Append(",");
									// Beam plates are addressed by the beam's operation id and the
									// plate's Id.
									stringBuilder.AppendFormat("BeamByOperationId({0}).GetPlate({1})", operationId, ((SyneLin.Connections.Model.IConnectionPart)bestFit).Id);

									connectedAdded.Add(((SyneLin.Connections.Model.IConnectionPart)bestFit).UniqueId);
									partString++;
								}
							}
						}
					}
				}

				// 3.7.3 Add UserBolts
				if (partString >= 2)
				{
					// A bolt needs at least two distinct parts to connect anything, so with fewer
					// this bolt adds no operation and OperationId stays unchanged.
					ideaLogger.LogDebug("AddBolts found connected objects" + partString);

					// Each position is shifted to connection-point coordinates, the same origin
					// the local system uses, before being transformed into it.
					for (int j = 0; j < bolt.Positions.Count; j++)
					{
						var position = bolt.Positions[j];
						position.X -= pointOfConnection.X;
						position.Y -= pointOfConnection.Y;
						position.Z -= pointOfConnection.Z;

						// position is in global coordinate system -> we need LCS
						CI.Geometry3D.IPoint3D bPos = globalToLocal.TransformToLCS(
							new CI.Geometry3D.Point3D(position.X, position.Y, position.Z));

						// Only local X and Y are kept; each position becomes a 2D node in the
						// plane of the bolt's local system.
						boltPositions.Add(new SyneLin.Connections.Data.PlateEditor.BoltData() { Node = new System.Windows.Point(bPos.X, bPos.Y) });
					}
					ideaLogger.LogDebug("AddBolts add bolt positions");

					// ConnectedPart
					data.ConnectedPlatesPath = stringBuilder.ToString();

					var libItemData = cmd.GetDefaultLibData();

					// Converts the prepared grid data into the command's default library data
					// within the current editor context.
					cmd.FromCM(libItemData, data, context);

					ConModeler.ConnectionPlugIn.OpCommandData opCmd = ConModeler.ConnectionPlugIn.OpCommandData.Default;
					opCmd.Data = libItemData;
					opCmd.CommandId = SyneLin.Connections.ConnectionCmdTypes.ConnectorGridCommandGuid;
					// OperationId is both the command id and its key in OpCommands, so it must be
					// unique across all operations added here and in AddContacts.
					opCmd.Id = OperationId;
					opCmd.Name = String.Format("Bolts {0}", i);

					connectionData.OpCommands.Add(OperationId, opCmd);
					ideaLogger.LogDebug("Added " + opCmd.Name);

					OperationId++;
					i++;
				}
			}
		}

		/// <summary>
		/// Due to discreete values of Table bolts too 
		/// </summary>
		/// <param name="diameter"></param>
		/// <param name="tensileStressArea"></param>
		private double AdjustTensileStressArea(double diameter, double tensileStressArea)
		{
			// Table 3.4 Metric coarse threads
			// As[m2]  
			if (GALVENO.Extension.IsEqual(diameter, 0.003d))
				return 0.000005d;
			else if (GALVENO.Extension.IsEqual(diameter, 0.0040d))
				return 0.000009d;
			else if (GALVENO.Extension.IsEqual(diameter, 0.0050d))
				return 0.000014d;
			else if (GALVENO.Extension.IsEqual(diameter, 0.0060d))
				return 0.000020d;
			else if (GALVENO.Extension.IsEqual(diameter, 0.0080d))
				return 0.000037d;
			else if (GALVENO.Extension.IsEqual(diameter, 0.0100d))
				return 0.000058d;
			else if (GALVENO.Extension.IsEqual(diameter, 0.0120d))
				return 0.000084d;
			else if (GALVENO.Extension.IsEqual(diameter, 0.0140d))
				return 0.000115d;
			else if (GALVENO.Extension.IsEqual(diameter, 0.0160d))
				return 0.000157d;
			else if (GALVENO.Extension.IsEqual(diameter, 0.0180d))
				return 0.000192d;
			else if (GALVENO.Extension.IsEqual(diameter, 0.0200d))
				return 0.000245d;
			else if (GALVENO.Extension.IsEqual(diameter, 0.0220d))
				return 0.000303d;
			else if (GALVENO.Extension.IsEqual(diameter, 0.0240d))
				return 0.000353d;
			else if (GALVENO.Extension.IsEqual(diameter, 0.0270d))
				return 0.000459d;
			else if (GALVENO.Extension.IsEqual(diameter, 0.0300d))
				return 0.000561d;
			else if (GALVENO.Extension.IsEqual(diameter, 0.0330d))
				return 0.000694d;
			else if (GALVENO.Extension.IsEqual(diameter, 0.0360d))
				return 0.000817d;
			else if (GALVENO.Extension.IsEqual(diameter, 0.0390d))
				return 0.000976d;
			else if (GALVENO.Extension.IsEqual(diameter, 0.0420d))
				return 0.001120d;
			else if (GALVENO.Extension.IsEqual(diameter, 0.0450d))
				return 0.001310d;
			else if (GALVENO.Extension.IsEqual(diameter, 0.0480d))
				return 0.001470d;
			else if (GALVENO.Extension.IsEqual(diameter, 0.0520d))
				return 0.001760d;
			else if (GALVENO.Extension.IsEqual(diameter, 0.0560d))
				return 0.002030d;
			else if (GALVENO.Extension.IsEqual(diameter, 0.0600d))
				return 0.002360d;
			else if (GALVENO.Extension.IsEqual(diameter, 0.0640d))
				return 0.002680d;
			else if (GALVENO.Extension.IsEqual(diameter, 0.0680d))
				return 0.003060d;
			else if (GALVENO.Extension.IsEqual(diameter, 0.0720d))
				return 0.003460d;
			else if (GALVENO.Extension.IsEqual(diameter, 0.0800d))
				return 0.004344d;
			else if (GALVENO.Extension.IsEqual(diameter, 0.0900d))
				return 0.005591d;
			else if (GALVENO.Extension.IsEqual(diameter, 0.1000d))
				return 0.006995d;
			else if (GALVENO.Extension.IsEqual(diameter, 0.1100d))
				return 0.008556d;
			else if (GALVENO.Extension.IsEqual(diameter, 0.1250d))
				return 0.011191d;
			else if (GALVENO.Extension.IsEqual(diameter, 0.1400d))
				return 0.014181d;

			// UNIFIED COARSE FEED UNC-1A/2A Inch fasteners with Max Tensile strength

			// As[m2]  
			else if (GALVENO.Extension.IsEqual(diameter, 0.2500 * 0.0254d)) // 1/4
				return 0.000021d;
			else if (GALVENO.Extension.IsEqual(diameter, 0.3125 * 0.0254d)) // 5/16
				return 0.000034d;
			else if (GALVENO.Extension.IsEqual(diameter, 0.375 * 0.0254d)) // 3/8
				return 0.000050d;
			else if (GALVENO.Extension.IsEqual(diameter, 0.4375 * 0.0254d)) // 7/16
				return 0.000069d;
			else if (GALVENO.Extension.IsEqual(diameter, 0.500 * 0.0254d)) // 1/2
				return 0.000092d;
			else if (GALVENO.Extension.IsEqual(diameter, 0.5625 * 0.0254d)) // 9/16
				return 0.000117d;
			else if (GALVENO.Extension.IsEqual(diameter, 0.625 * 0.0254d)) // 5/8
				return 0.000146d;
			else if (GALVENO.Extension.IsEqual(diameter, 0.750 * 0.0254d)) // 3/4
				return 0.000215d;
			else if (GALVENO.Extension.IsEqual(diameter, 0.875 * 0.0254d)) // 7/8
				return 0.000298d;
			else if (GALVENO.Extension.IsEqual(diameter, 1d * 0.0254d)) // 1
				return 0.000391d;
			else if (GALVENO.Extension.IsEqual(diameter, 1.125d * 0.0254d)) // 1 1/8
				return 0.000492d;
			else if (GALVENO.Extension.IsEqual(diameter, 1.25d * 0.0254d)) // 1 1/4
				return 0.000625d;
			else if (GALVENO.Extension.IsEqual(diameter, 1.375d * 0.0254d)) // 1 3/8
				return 0.000745d;
			else if (GALVENO.Extension.IsEqual(diameter, 1.5d * 0.0254d)) // 1 1/2
				return 0.000906d;
			else if (GALVENO.Extension.IsEqual(diameter, 1.75d * 0.0254d)) // 1 3/4
				return 0.001226d;
			else if (GALVENO.Extension.IsEqual(diameter, 2d * 0.0254d)) // 2
				return 0.001613d;
			else if (GALVENO.Extension.IsEqual(diameter, 2.25d * 0.0254d)) // 2 1/4
				return 0.002097d;
			else if (GALVENO.Extension.IsEqual(diameter, 2.5d * 0.0254d)) // 2 1/2
				return 0.002581d;
			else if (GALVENO.Extension.IsEqual(diameter, 2.75d * 0.0254d)) // 2 3/4
				return 0.003181d;
			else if (GALVENO.Extension.IsEqual(diameter, 3d * 0.0254d)) // 3
				return 0.003852d;
			else if (GALVENO.Extension.IsEqual(diameter, 3.25d * 0.0254d)) // 3 1/4
				return 0.004581d;
			else if (GALVENO.Extension.IsEqual(diameter, 3.5d * 0.0254d)) // 3 1/2
				return 0.005374d;
			else if (GALVENO.Extension.IsEqual(diameter, 3.75d * 0.0254d)) // 3 3/4
				return 0.006232d;
			else if (GALVENO.Extension.IsEqual(diameter, 4d * 0.0254d)) // 4
				return 0.007148d;

			// default
			return tensileStressArea;
		}

		/// <summary>
		/// Creates bolt assembly data of bolt.
		/// </summary>
		/// <param name="bolt"></param>
		/// <param name="designCode"></param>
		/// <param name="materialProvider"></param>
		/// <returns></returns>
		internal SyneLin.WsLibCssService.BoltAssemblyData CreateBoltAssemblyData(SyneLin.OpenModel.Connection.BoltGrid bolt, SyneLin.WsLibCssService.CodeType designCode, MaterialProvider materialProvider)
		{
			// get MPRL for creation of materials
			SyneLin.MPRL.IMprlManager mprlManager = SyneLin.WsBase.SharedAppData.Container.Resolve<SyneLin.MPRL.IMprlManager>();

			// get the name of the bolt
			string name = GetBoltAssemblyName(bolt);

			// create bolt assembly infividual element and create IBoltAssembly with it
			SyneLin.MprlModel.Fasteners.Perst.BoltAssembly boltAssembly = new SyneLin.MprlModel.Fasteners.Perst.BoltAssembly()
			{
				Diameter = bolt.Diameter,
				HeadDiameter = bolt.HeadDiameter,
				DiagonalHeadDiameter = bolt.DiagonalHeadDiameter,
				HeadHeight = bolt.HeadHeight,
				BoreHole = bolt.BoreHole,
				GrossCssArea = Math.PI * Math.Pow((bolt.Diameter * 0.5d), 2.0d),
				NutThickness = bolt.NutThickness,
				WasherThickness = bolt.NutThickness * 0.2d,
				WasherAtHeat = true,
				WasherAtNut = true
			};

			// Multiplying a given positive TensileStressArea by 0.001 twice scales it by 1e-6, as
			// from mm² to m². Otherwise the area is estimated from the gross area in mm². For a
			// 0.02 diameter the gross area is 3.1416e-4, i.e. 314.16 mm². Raised to 1.036 this
			// gives about 386.5, times 0.63 gives about 243.5 mm², and the result is 2.435e-4.
			boltAssembly.TensileStressArea = bolt.TensileStressArea > 0d ? bolt.TensileStressArea * 0.001d * 0.001d : Math.Pow(boltAssembly.GrossCssArea / 0.001 / 0.001, 1.036d) * 0.63 * 0.001 * 0.001;
			// For a diameter that matches a table entry the value above is replaced, e.g. 0.02
			// gives 0.000245; unmatched diameters keep it.
			boltAssembly.TensileStressArea = AdjustTensileStressArea(bolt.Diameter, boltAssembly.TensileStressArea);

			// create FastenerLibItem from factory
			SyneLin.WsLibCssService.IFastenerLibItem fastenerLibItem =
				SyneLin.WsBase.SharedAppData.Container.Resolve<SyneLin.WsLibCssService.FastenerLibFactory>()
					.CreateType(new Guid("82FA151D-FAF3-4EAC-BEB9-BF06FCE04910"));

			// The country code for the material search is derived from the DesignCode property.
			GALVENO.CountryCode countryCode = CI.Common.CountryCodeExtensions.GetCountryCode(DesignCode);

			// Looks up the bolt's material by name among bolt-grade fastener materials of that
			// country.
			SyneLin.MprlModel.IMprlElementHeader boltMathHeader = mprlManager.GetMprlElementHeader(
								bolt.Material,
								Guid.Empty,
								new SyneLin.MprlModel.MprlFilter()
								{
									ContainerType = SyneLin.MprlModel.TableContainerType.Fasteners,
									MaterialFilter = SyneLin.MprlModel.MaterialType.BoltGrade,
									CountryCodeFilter = countryCode
								});

			MaterialDescriptor boltMaterial;
			GALVENO.StructModel.Libraries.Material.BoltAssembly cssBoltAssembly;
			// When no material matches, the design code's default bolt grade is used instead, so
			// an assembly is built in both branches.
			if (boltMathHeader != null)
			{
				boltMaterial = materialProvider.GetBoltGradeMaterial(boltMathHeader, mprlManager);
				cssBoltAssembly = GALVENO.StructModel.Libraries.Material.MprlToolsForMaterial2.CreateBoltAssembly(boltAssembly, boltMaterial.Material);
			}
			else
			{
				var mprlDesc = SyneLin.WsLibCssService.MaterialMprlData.DefaultBoltGrade(designCode);

				// Enum.Parse throws when the design code's name has no matching country code
				// member.
				boltMathHeader = mprlManager.GetMprlElementHeader(mprlDesc.MprlName,
															Guid.Empty,
															new SyneLin.MprlModel.MprlFilter()
															{
																ContainerType = SyneLin.MprlModel.TableContainerType.Fasteners,
																MaterialFilter = SyneLin.MprlModel.MaterialType.BoltGrade,
																CountryCodeFilter = (GALVENO.CountryCode)Enum.Parse(typeof(GALVENO.CountryCode), designCode.ToString())
															});

				boltMaterial = materialProvider.GetBoltGradeMaterial(boltMathHeader, mprlManager);
				cssBoltAssembly = GALVENO.StructModel.Libraries.Material.MprlToolsForMaterial2.CreateBoltAssembly(boltAssembly, boltMaterial.Material);
			}

			// create data
			SyneLin.WsLibCssService.FastenerMprlData mprlData = new SyneLin.WsLibCssService.FastenerMprlData()
			{
				CountryCode = DesignCode,
				Name = name,
				Type = SyneLin.MprlModel.FastenerType.BoltAssembly
			};

			// TypeId must match the type id passed to the fastener factory above, so the data and
			// the library item describe the same fastener type.
			SyneLin.WsLibCssService.BoltAssemblyData boltAssemblyData = new SyneLin.WsLibCssService.BoltAssemblyData
			{
				TypeId = new Guid("82FA151D-FAF3-4EAC-BEB9-BF06FCE04910"),
				MprlId = mprlData,
				LibData = fastenerLibItem.GetDefine().InitData.Clone()
			};

			// convert css to data
			fastenerLibItem.FromCM(boltAssemblyData.LibData, cssBoltAssembly, materialProvider);

			// Writes the assembly name into the library data entry at key -1; this runs after
			// FromCM has filled LibData.
			var boltNameWrapper = new SyneLin.WsLib.DataWrapper<SyneLin.WsLib.StringParam>(boltAssemblyData.LibData.Data[-1])
			{
				Value = new SyneLin.WsLib.StringParam() { Value = name }
			};

			// Pushes the wrapped value back into the underlying library data.
			boltNameWrapper.UpdateData();

			return boltAssemblyData;
		}

		/// <summary>
		/// Adds one contact operation for each contact found between plates of the connection
		/// model, except contacts that touch a splice-joint beam.
		/// </summary>
		private void AddContacts(
			ConModeler.Data.ConnData connectionData,
			SyneLin.Connections.Model.IConnectionModel connectionModel,
			ConModeler.ConnectionPlugIn.IConnectionEditorContextProvider contextProvider)
		{
			ConModeler.ConnectionPlugIn.IConnectionEditorContext context = contextProvider.ActualContext;

			var contacts = SyneLin.Connections.Model.ContactFinder.Find(connectionModel);

			int i = 1;
			foreach (SyneLin.Connections.Model.ContactInConnection cont in contacts)
			{
				// Any exception is logged and drops this contact, and no operation is added for
				// it.
				try
				{
					// Contacts involving a splice-joint beam on either side are skipped and
					// consume no operation id or contact number.
					if (cont.Plate1.Assembly is SyneLin.Connections.Model.ConnectedBeam beam && beam.BeamType == SyneLin.Connections.Model.BeamType.SpliceJoint)
						continue;
					if (cont.Plate2.Assembly is SyneLin.Connections.Model.ConnectedBeam beam2 && beam2.BeamType == SyneLin.Connections.Model.BeamType.SpliceJoint)
						continue;

					ConModeler.ConnectionPlugIn.ConnectorGridCmd cmd = new ConModeler.ConnectionPlugIn.ConnectorGridCmd(contextProvider);
					SyneLin.Connections.Data.ConnectorGridData data = new SyneLin.Connections.Data.ConnectorGridData()
					{
						Anchoring = null
					};

					// Marks this grid as a contact rather than a bolt fastener; no fastener
					// assembly or positions are set.
					data.FastenerType = SyneLin.Connections.Data.Fastener.Contact;

					// fill plate1 file
					System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
					// A plate without an assembly is addressed through its plate identifier. A
					// plate of a member beam is addressed by its OperationId, and a plate of any
					// other beam by its Id.
					if (cont.Plate1.Assembly == null)
					{
						stringBuilder.AppendFormat("PartByOperationId({0})", (int)SyneLin.Connections.Model.ConnectionModelTools.GetIdentifier((uint)((SyneLin.Connections.Model.IConnectionPart)cont.Plate1).OperationId, SyneLin.Connections.Model.IdentifierType.Plate));
					}
					else
					{
						if (cont.Plate1.Assembly is SyneLin.Connections.Model.ConnectedBeam beam1 && beam1.BeamType == SyneLin.Connections.Model.BeamType.Memeber)
						{
							stringBuilder.AppendFormat("BeamByOperationId({0}).GetPlate({1})", cont.Plate1.Assembly.OperationId, ((SyneLin.Connections.Model.IConnectionPart)cont.Plate1).OperationId);
						}
						else
						{
							stringBuilder.AppendFormat("BeamByOperationId({0}).GetPlate({1})", cont.Plate1.Assembly.OperationId, ((SyneLin.Connections.Model.IConnectionPart)cont.Plate1).Id);
						}
					}
					// The path always holds exactly two parts, the first plate then the second,
					// joined by a comma.
					stringBuilder.Append(",");
					if (cont.Plate2.Assembly == null)
					{
						stringBuilder.AppendFormat("PartByOperationId({0})", (int)SyneLin.Connections.Model.ConnectionModelTools.GetIdentifier((uint)((SyneLin.Connections.Model.IConnectionPart)cont.Plate2).OperationId, SyneLin.Connections.Model.IdentifierType.Plate));
					}
					else
					{
						if (cont.Plate2.Assembly is SyneLin.Connections.Model.ConnectedBeam plate2Beam && plate2Beam.BeamType == SyneLin.Connections.Model.BeamType.Memeber)
						{
							stringBuilder.AppendFormat("BeamByOperationId({0}).GetPlate({1})", cont.Plate2.Assembly.OperationId, ((SyneLin.Connections.Model.IConnectionPart)cont.Plate2).OperationId);
						}
						else
						{
							stringBuilder.AppendFormat("BeamByOperationId({0}).GetPlate({1})", cont.Plate2.Assembly.OperationId, ((SyneLin.Connections.Model.IConnectionPart)cont.Plate2).Id);
						}
					}

					data.ConnectedPlatesPath = stringBuilder.ToString();

					var libItemData = cmd.GetDefaultLibData();

					cmd.FromCM(libItemData, data, context);

					ConModeler.ConnectionPlugIn.OpCommandData opCmd = ConModeler.ConnectionPlugIn.OpCommandData.Default;
					opCmd.Data = libItemData;
					opCmd.CommandId = SyneLin.Connections.ConnectionCmdTypes.ConnectorGridCommandGuid;
					opCmd.Id = OperationId;
					// The contact number advances here, after the conversion, so a contact that
					// throws before this line does not use up a number.
					opCmd.Name = "Contact " + (i++).ToString();

					// A failure in Add leaves OperationId unchanged, so the next contact tries the
					// same key again.
					connectionData.OpCommands.Add(OperationId, opCmd);
					ideaLogger.LogDebug("Added " + opCmd.Name);

					OperationId++;
				}
				catch (Exception e)
				{
					// Catches failures for one contact only, so the remaining contacts are still
					// processed.
					ideaLogger.LogWarning("AddContacts contact was not added " + e.ToString());
				}
			}
		}

		/// <summary>
		/// Used both for the bolt assembly's material country code and as the fastener data's
		/// CountryCode.
		/// </summary>
		internal SyneLin.WsLibCssService.CodeType DesignCode { get; set; }

		internal SyneLin.WsLibCssService.AmericanSubcode AmericanDesignSubCode { get; set; }

		private MaterialProvider MatProvider { get; set; }

		private int CurrentBeamId { get; set; }

		/// <summary>
		/// Shared counter for operation keys; every added bolt or contact operation increments it
		/// after registering.
		/// </summary>
		protected int OperationId { get; set; }

		protected int BeamShorteningInx { get; set; }

		private Dictionary<string, CssDescriptor> CrossSections { get; set; }

		private GALVENO.StructModel.Libraries.CrossSection.CssFactory CssFactory { get; set; }

		private Dictionary<double, SyneLin.Connections.Data.GeneralPlateData> FoldedCutPlates { get; set; }
	}
}

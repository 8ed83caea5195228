// ReSharper disable RedundantCatchClause
namespace SyneLin.ConnectionBuilder.Substructure
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using GALVENO.Services.Common;
    using GALVENO.Services.NonConformity;
    using GALVENO.StructModel;
    using GALVENO.StructModel.Structure;
    using SyneLin.Connections;
    using SyneLin.Connections.Commands;
    using SyneLin.Connections.Model;
    using SyneLin.Connections.Param;
    using SyneLin.Connections.Structure;
    using SyneLin.Connections.Tools;
    using SyneLin.IdeaProject;
    using PrideZa.AnalysisModelCreatorStructure;
    using PrideZa.ConnectionChecks.AlignmentCheck;
    using PrideZa.Structure.Services;
    using Unity;
    using Unity.Lifetime;
    using SyneLin.Connections.Data;
    using CI.ApplicationSettings.PreDesign;
    using PrideZa.Tools;
    using GALVENO.StructModel.Libraries.Material;
    using GALVENO.StructModel.Libraries.CrossSection;
    using CI.ReinforcedSection;

    using ConModeler.ConnectionPlugIn;
    using SyneLin.Connections.Wrapper;
    using CI.Geometry3D;
    using CI.Tools;
    using SyneLin.WsBaseCore;
    using ConModeler.Data;
    using ConModeler.Commands;
    using CI.ApplicationSettings.PreDesign.ConnectionParameters;
    using SyneLin.MPRL;
    using OpenModel.Concrete;
    using OpenModel;
    using CI.DataModel;
    using static global::StructuralModelTools.Reinforcement3DOperations;
    using StructuralModelTools = global::StructuralModelTools;
    using IRebarSingle = GALVENO.StructModel.Structure.IRebarSingle;
    using SyneLin.WsLib.PlugIn;
    using GALVENO;
    using System.ComponentModel;
    using SyneLin.WsLib;
    using SyneLin.Connections.Rebar;
    using SyneLin.MprlManager;

    public class StructureBuilder
	{
		/// <summary>
		/// Runs single connection steps on a script engine: the filtered member operations of each
		/// real member and, outside frame view, the active stored operations of each connection
		/// point.
		/// </summary>
		private readonly IConnectionBuilder ConnectionBuilder;
		private readonly IScriptEngineFactory ScriptEngineFactory;
		/// <summary>
		/// Reads a connection point's stored data contract from its temp data path; only the first
		/// connection in that contract is used to rebuild the point.
		/// </summary>
		private readonly IConnDataContractUpdate ConnectionUpdateService;

		/// <summary>
		/// Only stores the three services; all building happens in BuildStructureModel.
		/// </summary>
		public StructureBuilder(IConnectionBuilder connectionBuilder, IScriptEngineFactory scriptEngineFactory, IConnDataContractUpdate connectionUpdateService)
		{
			ConnectionBuilder = connectionBuilder;
			ScriptEngineFactory = scriptEngineFactory;
			ConnectionUpdateService = connectionUpdateService;
		}

		/// <summary>
		/// Builds the model in stages: a member proxy with a fixed-length beam for every real
		/// member, running its member operations, then an early return when an operation filter is
		/// set. Otherwise, for each connection point, proxies for the other connected members and a
		/// connection model rebuilt from stored data, followed by weld and length passes, rebars
		/// for real members and bolt grid correction. With no connection points only the support
		/// step runs.
		/// </summary>
		public GeometricalModel BuildStructureModel(IIdeaProject ideaProject, ISubStructureGeometry dataStructureGeom, SteelMemberModelBuilderParam param)
		{
			// Rebars support
			IContainer<IReinforcedDesignMember> rebarContainer = null;
			var context = param.Context;
			var containerStorage = context.ContainerStorage;
			// rebarContainer stays null when the storage holds no such container; GetRebars then
			// returns null and no rebars are assigned to any beam.
			containerStorage.TryGetContainer(out rebarContainer);

			// This mode only reaches CreateRebarSingleGroup, which replaces it for each group
			// depending on whether the group has a reinforced section.
			ReinforcementSourceType reinforcementSourceMode = ReinforcementSourceType.RebarReinforcementSourceTypeReinforcedSection;

			// Gets the node of every connection point handled below; outside frame view, supports
			// at these nodes are left out of the result.
			var excludedSupports = new List<IPoint3D> { };

			// The Unity container, and the command factories resolved from it, live only for this
			// call and are disposed on both returns.
			using (var container = new UnityContainer())
			{
				ConnectionRegistration.RegisterAll(container);
				var commandFactory = container.Resolve<ConnectionCommandFactory>();
				// One editor context provider serves all connection points; its ConnectionModel
				// and DataWs are overwritten for each point before that point's commands are
				// converted.
				var connectionEditorProvider = new SelfConnectionEditorContextProvider(null, null, default(PreferredRounding));
				var libCommandFactory = new LibCommandFactory(container, commandFactory);
				container.RegisterInstance<IConnectionEditorContextProvider>(connectionEditorProvider);

				GeometricalModel geomModel = new GeometricalModel();
				// Keyed by the substructure member id, one entry per member, pairing the member's
				// script context with its model; the length and rebar pass below walks these
				// entries.
				var memberProxies = new Dictionary<int, Tuple<SyneLin.Connections.IScriptExecutionContext, IConnectionModel>>();
				// Keyed by connection point id; holds only points whose stored data contract
				// contained a connection.
				var modifiedModelProxies = new Dictionary<int, Tuple<SyneLin.Connections.IScriptExecutionContext, IConnectionModel>>();

				var materialFactory = GetStructModelFactories.Get(ideaProject.ProjectInfo.CountryCode, null, new MprlManager()).MaterialFactory;

				// Ids of members whose beams get longitudinal rebars later: every real member, and
				// other connected members only when not in frame view.
				HashSet<int> realMembers = new HashSet<int>();
				var addToSupport = !param.FrameView;
				if (dataStructureGeom.ConnectionPoints.Count > 0)
				{
					foreach (var realMemberInSubstructure in dataStructureGeom.RealMembers)
					{
						// The first and last sorted connections give the member's end nodes; the
						// local system is put at the first node and the beam length is the node
						// distance.
						var firstNode = realMemberInSubstructure.SortedConnections.First().Node;
						var secondNode = realMemberInSubstructure.SortedConnections.Last().Node;

						// Only the first element of the first member is read, here for its start
						// cross section.
						var member = ((IMember1D)realMemberInSubstructure.DesignMember.Members[0]).Elements1D[0];

						ConnInSubStructContext proxyContext = new ConnInSubStructContext(context, ideaProject.ProjectInfo.CountryCode, materialFactory)
						{
							DivisionCylindricalTubes = context.DivisionCylindricalTubes,
							DivisionRectangularTubes = context.DivisionRectangularTubes,
							ConnectionPointLCS = new Matrix44(firstNode)
						};

						var proxy = geomModel.CreateContMemberModel(proxyContext, realMemberInSubstructure);
						var proxyData = new Tuple<SyneLin.Connections.IScriptExecutionContext, IConnectionModel>(proxyContext, proxy);
						memberProxies.Add(realMemberInSubstructure.Id, proxyData);
						realMembers.Add(realMemberInSubstructure.Id);

						// Additional scripts for (real) members

						var direction = (secondNode.Subtract(firstNode)).ToMediaVector();
						double length = direction.Length;
						var crossSection = member.CrossSectionBegin;
						// The beam starts at the proxy origin with insert point 0, support code 0
						// and a fixed length; for example nodes (0,0,0) and (3,4,0) give length 5.
						IConnectedBeam cbeam = CreateConnectedBeam(realMemberInSubstructure, proxyContext, proxy, new Point3D(0, 0, 0), length, crossSection, 0, 0);
						cbeam.SupportedEdges = null;
						// With automatic length off, the rebar pass gives this beam its member's
						// existing rebar patterns unclipped instead of a span found by plane
						// intersection.
						cbeam.IsAutomaticLength = false;

						// ConnectionCmdData - Member
						ConnectionPropData memberData = GetConDataForDesignMember(realMemberInSubstructure, param.Operations);

						if (memberData != null)
						{
							var emptyData = new ConnectionData();
							// The engine is created on the shared builder context, not on the
							// member's proxy context, and is disposed after this member's
							// operations.
							using (var engine = ScriptEngineFactory.CreateScriptEngine(context, proxy))
							{
								foreach (ConnectionCmdData operationData in memberData.Items.Values)
								{
									// A null filter runs every operation; otherwise only
									// operations whose OperationId is in the filter run.
									if (param.OperationFilter == null || param.OperationFilter.Contains(operationData.OperationId))
									{
										// execute only filtered op
										this.ConnectionBuilder.ExecuteStep(engine, GetMemberOperationGuid(operationData), operationData, emptyData, proxy);
									}
								}

								geomModel.NonConformityIssues.NonConformity.AddRange(engine.Context.NonConformityIssues.NonConformity);
							}
						}
					}

					// With a filter the connection points, length, weld, rebar and support steps
					// are all skipped.
					if (param.OperationFilter != null)
					{
						// we need just members, connection isn't needed
						return geomModel;
					}

					foreach (IConnectionPoint nodeOriginal in dataStructureGeom.ConnectionPoints)
					{
						excludedSupports.Add(nodeOriginal.Node);

						// We have to filter out all non-connected and member-only connection points. 
						// This must be handled better for sure. Theoretically, it could be solved by operation on structural models, in clustering
						// when isolated members are removed. Still, this MUST be handled here - 
						// single member connection points should not be created and populated in the first place.
						foreach (var connectedMember in nodeOriginal.ConnectedMembers)
						{
							// Real members already got their proxy with their own first node
							// above.
							if (dataStructureGeom.RealMembers.Any(c => c.DesignMember.Id == connectedMember.DesignMember.Id))
							{
								// this member is already inserted with its connection point
								continue;
							}
							// Get member with original FEM points
							var memberModel = SubStructureTools.FindBeamInSubstructure(dataStructureGeom, connectedMember.DesignMember.Id);
							// Members not found in the substructure, or with no sorted
							// connections, get no proxy here.
							if (memberModel == null || memberModel.SortedConnections.Count == 0)
							{
								// its end point?
								continue;
							}

							// Add member data
							var firstConnectionPoint = memberModel.SortedConnections.First();
							// The local system of this proxy is placed at the member's first
							// connection node, as for real members.
							ConnInSubStructContext proxyContext = new ConnInSubStructContext(context, ideaProject.ProjectInfo.CountryCode, materialFactory)
							{
								DivisionCylindricalTubes = context.DivisionCylindricalTubes,
								DivisionRectangularTubes = context.DivisionRectangularTubes,
								ConnectionPointLCS = new Matrix44(firstConnectionPoint.Node)
							};
							
							var proxy = geomModel.CreateContMemberModel(proxyContext, memberModel);
							// A member joined to several connection points is stored only at the
							// first point where it is met.
							if (!memberProxies.ContainsKey(memberModel.Id))
							{
								memberProxies.Add(memberModel.Id, new Tuple<SyneLin.Connections.IScriptExecutionContext, IConnectionModel>(proxyContext, proxy));

								// all members in substructure (including members non-modified by the substructure tool, but still participating in the connection)
								if (addToSupport)
								{
									realMembers.Add(memberModel.Id);
								}

								var member = ((IMember1D)memberModel.DesignMember.Members[0]).Elements1D[0];
								var last = ((IMember1D)memberModel.DesignMember.Members.Last()).Elements1D.Last();
								var distFirst = firstConnectionPoint.Node.Distance(member.LineSegment.StartPoint);
								var distLast = firstConnectionPoint.Node.Distance(last.LineSegment.EndPoint);
								// The beam is inserted at its end (1) only when the node lies
								// nearer the member's end than its start and the member is not
								// continuous; for example distances 6 to the start and 0.5 to the
								// end give 1.
								double insPoint = 0; if (distLast.IsLesser(distFirst, 1e-10) && !connectedMember.IsContinuous) insPoint = 1;
								// The length spans from the start of the first element to the end
								// of the last element, so it covers the whole design member.
								var dist = last.LineSegment.EndPoint.ToMediaPoint() - member.LineSegment.StartPoint.ToMediaPoint();
								var length = dist.Length;

								// Continuous members are placed at mid-length (0.5) with support
								// code 3, others at 0 or 1 with code 0; automatic length is turned
								// on for all of them.
								CreateConnectedBeam(memberModel, proxyContext, proxy, new Point3D(0, 0, 0), length, member.CrossSectionBegin, connectedMember.IsContinuous? 0.5: insPoint, connectedMember.IsContinuous? 3 : 0).IsAutomaticLength = true;
							}
						}

						try
						{
							// Without a project location no connection model is built for this
							// point.
							if (ideaProject.ProjectLocation != null)
							{
								var cp = nodeOriginal;
								var tempDataFileRelative = PrideZa.ConnectionInProjectTools.GetConnectionTempData(ideaProject, cp, true);
								var connectionModel = geomModel.CreateConnection(nodeOriginal);
								ConnInSubStructContext proxyContext = new ConnInSubStructContext(context, ideaProject.ProjectInfo.CountryCode, materialFactory)
								{
									DivisionCylindricalTubes = context.DivisionCylindricalTubes,
									DivisionRectangularTubes = context.DivisionRectangularTubes,
									ConnectionPointLCS = new Matrix44(nodeOriginal.Node)
								};


								using (var engine = ScriptEngineFactory.CreateScriptEngine(proxyContext, connectionModel))
								{

									ConDataContract dataContract = ConnectionUpdateService.GetConnectionDataContract(tempDataFileRelative);
									// Only the first connection of the contract is used; when
									// there is none the point gets no entry in
									// modifiedModelProxies and no operations run.
									ConnData connection = dataContract.Connections.Values.FirstOrDefault();

									if (connection != null)
									{
										modifiedModelProxies.Add(nodeOriginal.Id, new Tuple<SyneLin.Connections.IScriptExecutionContext, IConnectionModel>(proxyContext, connectionModel));
										foreach (var cmd in connection.Beams.Values)
										{

											// Each stored beam command is turned back into command
											// data by its command id; the result is read as
											// CreateSegmentCommandData.
											var createSegmentCmd = ((ILibCmdItem)libCommandFactory.CreateType(cmd.CommandId)).ToCM(cmd.Data, connectionEditorProvider);

											CreateSegmentCommandData segmentData = createSegmentCmd as CreateSegmentCommandData;

											//create created member model for segment assignment
											var connectedMemeber = nodeOriginal.ConnectedMembers.FirstOrDefault(cm => cm.OriginalModelId == segmentData.OriginalModelId);

											if (connectedMemeber != null)
											{
												var m = geomModel.GetMemberModel(connectedMemeber.DesignMember.Id);

												// find member and cross section in the original model, here must be corresponding original connection point
												var memberOriginal = SubStructureTools.FindBeamInSubstructure(dataStructureGeom, connectedMemeber.DesignMember.Id);

												// Position of this connection point among the
												// member's sorted connections; -1 throws and ends
												// this point's processing.
												var index = SubStructureTools.GetConnectionPointIndex(memberOriginal, nodeOriginal);

												if (index == -1)
												{
													throw new ConnectionCmdException();
												}
												var connectionPointCount = memberOriginal.SortedConnections.Count;

												// The proxy's first beam is the reference for
												// orientation, insert point and connection point.
												var keyValue = m.Beams.First();
												var modelBeam = keyValue.Value;
												
												//modify direction
												bool isCopyOrientation;
												double insertPoint;
												IPoint3D referencePoint;

												//check if we change orientation of the beam
												if (index == 0)
												{
													isCopyOrientation = false;
													insertPoint = modelBeam.PositionOnRefLine;
													referencePoint = modelBeam.ConnectionPoint;
												}
												else if ((connectionPointCount > 1) && ((index + 1) < connectionPointCount))
												{
													var modelDirection = ConnectedBeamTools.CalculateDirection(new CreateSegmentParamWrp(null, segmentData));

													// AngleBetween returns degrees; any angle beyond
													// 1e-9 between the proxy and stored X axes means the
													// segment is copied with reversed orientation.
													isCopyOrientation = (System.Windows.Media.Media3D.Vector3D.AngleBetween(modelBeam.LCS.AxisX.ToMediaVector(), modelDirection.AxisX.ToMediaVector()).IsZero(1e-9) == false);

													// Passing true gives a relative position; values
													// outside 0 to 1 fall back to mid-length 0.5.
													double position = new DesignMemberWrapper(memberOriginal.DesignMember).GetPosition(nodeOriginal.Node, true);
													insertPoint = (position < 0.0 || position > 1.0) ? 0.5 : position;

													// relative point
													var difference = modelBeam.ConnectionPoint.Subtract(memberOriginal.SortedConnections.First().Node);

													referencePoint = nodeOriginal.Node.Add(difference);
												}
												else
												{
													if ((connectionPointCount >1) && (connectionPointCount == index + 1))
													{
														// At the last connection point orientation is always
														// reversed and the insert point is mirrored, so 0.25
														// becomes 0.75.
														isCopyOrientation = true;
														insertPoint = 1.0 - modelBeam.PositionOnRefLine;
														
														// relative point
														var difference = modelBeam.ConnectionPoint.Subtract(memberOriginal.SortedConnections.First().Node);
														referencePoint = nodeOriginal.Node.Add(difference);
													}
													else
													{
														continue;
													}

												}
												// The segment keeps the stored beam command id, and
												// the last argument marks column members.
												var beam = new MemberInSubstructure(cmd.Id, modelBeam, isCopyOrientation, referencePoint, insertPoint, connectedMemeber.MemberType == ConnectedMemberType.Column);

												connectionModel.AddBeamSegment(m.DesignMember.Id, beam);

											}
										}

										var emptyData = new ConnectionData();

										// Names in the form "#id" resolve to container storage
										// items; CreateConnectedBeam uses the same form for cross
										// sections.
										proxyContext.ExternalMaterialCollection.Clear();
										foreach (GALVENO.StructModel.Libraries.Material.IMaterial material in containerStorage.GetContainer<GALVENO.StructModel.Libraries.Material.IMaterial>())
										{
											proxyContext.ExternalMaterialCollection.Add($"#{material.Id}", material);
										}

										proxyContext.ExternalCrossSectionCollection.Clear();
										foreach (var csec in containerStorage.GetContainer<ICrossSection>())
										{
											proxyContext.ExternalCrossSectionCollection.Add($"#{csec.Id}", csec);
										}

										proxyContext.ExternalBoltAssemblyCollection.Clear();
										foreach (IBoltAssembly csec in containerStorage.GetContainer<IBoltAssembly>())
										{
											// Bolt assemblies are wrapped as MprlConnectorProp
											// before they are added under their "#id" name.
											proxyContext.ExternalBoltAssemblyCollection.Add($"#{csec.Id}", new MprlConnectorProp(csec));
										}

										// The provider must hold this point's model and data
										// before ToCM converts the operation commands below.
										connectionEditorProvider.ConnectionModel = connectionModel;
										connectionEditorProvider.DataWs = new ConnectionDataContract()
										{
											HeaderData = connection.Header,
											OpCommands = connection.OpCommands,
											CrossSections = new Dictionary<int, SyneLin.WsLibCssService.CrossSectionData>(dataContract.CrossSection),
											BoltAssembly = new Dictionary<int, SyneLin.WsLibCssService.BoltAssemblyData>(dataContract.BoltAssembly),
											Materials = new Dictionary<int, SyneLin.WsLibCssService.MaterialData>(dataContract.Material),
											Beams = connection.Beams
										};

										if (!param.FrameView)
										{
											// Other operations
											foreach (var opCmd in connection.OpCommands.Values.Where(o => o.IsActive).OrderBy(o => o.Id))
											{
												ConnectionCmdData operation = ((ILibCmdItem)libCommandFactory.CreateType(opCmd.CommandId)).ToCM(opCmd.Data, connectionEditorProvider);
												// Reset original ID
												operation.OperationId = opCmd.Id;
												operation.Name = opCmd.Name;
												ConnectionBuilder.ExecuteStep(engine, opCmd.CommandId, operation, emptyData, connectionModel);
											}
										}
									}
									// Each issue is wrapped with the connection's header name so
									// it can be traced to its connection.
									geomModel.NonConformityIssues.NonConformity.AddRange(engine.Context.NonConformityIssues.NonConformity.Select(nc => new StructBuilderNonConformityIssue(connection.Header.Name, nc)));
								}
							}

						}
						catch (Exception)
						{
						}
					}

					foreach (var modelProxy in memberProxies)
					{
						var memberContext = modelProxy.Value.Item1;
						var modelConnection = modelProxy.Value.Item2;

						// Welds of member proxies are adapted with modify false; lengths are then
						// recalculated and the result pairs are matched to beams by design member
						// id in Item1.
						WeldTools.AdaptWelds(memberContext, modelConnection, modify: false);
						var result = DefaultMemLenCalc.ModifyLengthOfBeams(memberContext, modelConnection);
						
						foreach (var len in result)
						{
							var keyValue = modelConnection.Beams
								.FirstOrDefault(it => (it.Value is IContMemberModel ccm) && (ccm.DesignMember.DesignMember.Id == len.Item1));

							var cbeam = keyValue.Value;
							if (cbeam != null)
							{
								// Rebars are cleared on every matched beam, but only members in
								// realMembers get new ones.
								cbeam.Rebars.Clear();
								// We need to set rebars for realMembers only (longitudinal rebars - main bars)
								if (realMembers.Contains(modelProxy.Key))
								{
									// some rebars could have Extend set to Yes
									IList<IRebarPatternBase> partPattern = null;
									// For automatic-length beams the rebar span is taken from
									// where the beam's reference line, extended along its end
									// tangents, first meets a plane of the member geometry;
									// without a hit the line's own end point is kept.
									if (cbeam.IsAutomaticLength)
									{
										var contMemberModel = ((IContMemberModel)cbeam).DesignMember;
										DesignMemberWrapper designMember = new DesignMemberWrapper(contMemberModel.DesignMember);

										PlaneIntersectionOperation pio = new PlaneIntersectionOperation(designMember.DesignMember.Members.OfType<IMember1D>().Select(m => m.Geometry).ToList());

										// intersection start
										PlaneIntersectionOperation.PlaneIntersection planeIntersection = new PlaneIntersectionOperation.PlaneIntersection();
										IPoint3D startPoint = cbeam.ReferenceLine.Segments.First().StartPoint;

										Vector3D tangent = new Vector3D();
										cbeam.ReferenceLine.Segments.First().GetTangentOnSegment(0.0, ref tangent);

										if (pio.GetFirstPlaneIntersection(tangent, startPoint, ref planeIntersection))
										{
											startPoint = planeIntersection.Intersection;
										}

										// intersection end
										IPoint3D endPoint = cbeam.ReferenceLine.Segments.Last().EndPoint;
										Vector3D end = new Vector3D();
										cbeam.ReferenceLine.Segments.Last().GetTangentOnSegment(1.0, ref end);
										if (pio.GetFirstPlaneIntersection(end, endPoint, ref planeIntersection))
										{
											endPoint = planeIntersection.Intersection;
										}

										// Positions along the design member are ordered so start
										// is not after end; the pattern is marked non-relative, so
										// GetRebars uses them without scaling by length.
										var designMemberStartPointPos = designMember.GetPosition(startPoint, false);
										var designMemberEndPointPos = designMember.GetPosition(endPoint, false);
										if (designMemberStartPointPos > designMemberEndPointPos)
										{
											var temp = designMemberStartPointPos;
											designMemberStartPointPos = designMemberEndPointPos;
											designMemberEndPointPos = temp;
										}

										partPattern = new List<IRebarPatternBase>();

										if (cbeam.IsContinuous())
										{
											partPattern.Add(new RebarPatternBase(false, designMemberStartPointPos, designMemberEndPointPos));
										}
										else
										{
											partPattern.Add(new RebarPatternBase(false, designMemberStartPointPos, designMemberEndPointPos));
										}
									}

									// A null pattern, used for fixed-length beams, lets GetRebars
									// use the member's existing part patterns.
									var rebars = GetRebars(rebarContainer, cbeam.Id, reinforcementSourceMode, partPattern);
									if (rebars != null)
									{
										// Rebars are written by index into the cleared collection.
										for (int i = 0; i < rebars.Count; i++)
										{
											cbeam.Rebars[i] = rebars[i];
										}
									}
								}
							}
						}
					}

					foreach (var modelProxy in modifiedModelProxies)
					{
						var connectionContext = modelProxy.Value.Item1;
						var modelConnection = modelProxy.Value.Item2;

						// Connection models get welds adapted with modify true and their beam
						// lengths recalculated; the length result is not used here.
						WeldTools.AdaptWelds(connectionContext, modelConnection, modify: true);
						DefaultMemLenCalc.ModifyLengthOfBeams(connectionContext, modelConnection);
					}

					// Bolt grids are corrected only after every connection point has been through
					// the weld and length pass.
					foreach (var modelProxy in modifiedModelProxies)
					{
						StructureBuilderTools.CorrectBoltGrids(modelProxy.Value.Item2);
					}
				}

				// Supports
				if (param.WithProthesis)
				{
					// Supports are added only when WithProthesis is set; frame view keeps them
					// all, otherwise those at connection point nodes are dropped.
					if (dataStructureGeom.Supports?.Count > 0)
					{
						// adding of supports in substructure tool
						if (param.FrameView)
						{
							geomModel.Supports = dataStructureGeom.Supports.Cast<IPointSupportNode>().ToArray();
						}
						else
						{
							geomModel.Supports = dataStructureGeom.Supports.Cast<IPointSupportNode>()
								.Where(sp => !excludedSupports.Contains(sp.GeoPoint))
								.ToArray();
						}
					}
				}

				return geomModel;
			}
		}

        /// <summary>
        /// Builds segment parameters from the member's local system at position 0, its rotation and
        /// eccentricities, and a rigid link at beginPoint, then runs the segment command on the
        /// proxy. The result is cast to ContMemberModel, its eccentricity is reset, and it is
        /// stamped with ids taken from the design member.
        /// </summary>
        private static IConnectedBeam CreateConnectedBeam(IDesignMemberInSubStructure m, ConnInSubStructContext memberModelContext, IMemberInSubstructureModel contMemberModel, IPoint3D beginPoint, double memLength, ICrossSection memCss, double insertPointOnRefLine, int supportCode)
        {
            var memberStructure = m.DesignMember.Members.OfType<IMember1D>().First().Elements1D[0];
            var lcsOnPosNoRotation = memberStructure.GetLcsOnPositionNoRotation(0);
            CreateSegmentCommandParam parameters = new CreateSegmentCommandParam()
            {
                PlacementDefinition = PlacementDefinitionType.BySixPoints,
                DirVectX = lcsOnPosNoRotation.AxisX.DirectionX,
                DirVectY = lcsOnPosNoRotation.AxisX.DirectionY,
                DirVectZ = lcsOnPosNoRotation.AxisX.DirectionZ,
                LCSYVectX = lcsOnPosNoRotation.AxisY.DirectionX,
                LCSYVectY = lcsOnPosNoRotation.AxisY.DirectionY,
                LCSYVectZ = lcsOnPosNoRotation.AxisY.DirectionZ,
                LCSZVectX = lcsOnPosNoRotation.AxisZ.DirectionX,
                LCSZVectY = lcsOnPosNoRotation.AxisZ.DirectionY,
                LCSZVectZ = lcsOnPosNoRotation.AxisZ.DirectionZ,
                RotationRx = memberStructure.RotationRx,
                MirrorY = false,
                MirrorZ = false,
                EccentricityBeginY = memberStructure.EccentricityBeginY,
                EccentricityEndY = memberStructure.EccentricityEndY,
                EccentricityBeginZ = memberStructure.EccentricityBeginZ,
                EccentricityEndZ = memberStructure.EccentricityEndZ,
                RigidLinkX = beginPoint.X,
                RigidLinkY = beginPoint.Y,
                RigidLinkZ = beginPoint.Z,
                OperationId = 1,
                Name = m.DesignMember.Name,
                SegmentEndBehavior = GetModelType(m.ModelType),
                SupportCode = supportCode,
                CrossSectionType = "#" + memCss.Id.ToString(),
                InsertPointOnRefLine = insertPointOnRefLine,
                Length = memLength
            };

            var model = (ContMemberModel)CreateSegmentCommand.Execute(memberModelContext, parameters, contMemberModel);
            // Eccentricity = 0 - we need for correct positioning all segments in one line 
            model.SetEccentricity(new Dictionary<int, IConnectedBeam>());
            model.DesignMember = m;
            model.MemberType = m.Type;
            model.OriginalModelId = m.DesignMember.Id.ToString();
            // Id and UniqueId both take the design member id; the rebar pass looks beams up in the
            // reinforced container by this Id.
            model.Id = m.DesignMember.Id;
            model.UniqueId = m.DesignMember.Id;
            return model;
        }

		/// <param name="member">MEMBER</param>
		/// <param name="designMemberOperations">Dictionary of key segmentId with values of connection cmds</param>
		private static ConnectionPropData GetConDataForDesignMember(IDesignMemberInSubStructure member, Dictionary<int, ConnectionPropData> designMemberOperations)
		{
			// TryGetValue leaves memberData null when the member id has no entry.
			designMemberOperations.TryGetValue(member.Id, out ConnectionPropData memberData);
			return memberData;
		}

		private static Guid GetMemberOperationGuid(IConnectionCmdData operation)
		{
			// Operation data is mapped to a command guid by runtime type; the first matching check
			// wins and unmapped types throw.
			if (operation is MemberOpeningData)
			{
				return ConnectionCmdTypes.MemberOpeningCommandGuid;
			}
			else if (operation is MemberTransversalStiffenerData)
			{
				return ConnectionCmdTypes.MemberTranStiffenerCommandGuid;
			}
			else if (operation is MemberLongitudinalStiffenerData)
			{
				return ConnectionCmdTypes.MemberLongStiffenerCommandGuid;
			}
			else if (operation is MemberCutPlateData)
			{
				return ConnectionCmdTypes.MemberCutPlateCommandGuid;
			}
			else if (operation is MemberAddedMemberData)
			{
				return ConnectionCmdTypes.MemberAddedMemberCommandGuid;
			}
			else if (operation is MemberCutBeamData)
			{
				return ConnectionCmdTypes.MemberCutBeamCommandGuid;
			}
			else if (operation is MemberGeneralWeldData)
			{
				return ConnectionCmdTypes.MemberGeneralWeldCommandGuid;
			}

			throw new NotSupportedException();
		}

		private static BeamSegmentEndFlags GetModelType(BeamModelRestriction modelType)
		{
			// Maps end restrictions to flag sets; any value not listed throws
			// NotSupportedException.
			switch (modelType)
			{
				case BeamModelRestriction.Unrestricted:
					{
						return BeamSegmentEndFlags.None;
					}
				case BeamModelRestriction.Pin:
					{
						return BeamSegmentEndFlags.PinBehaviorForUy | BeamSegmentEndFlags.PinBehaviorForUz;
					}
				case BeamModelRestriction.Fixed:
					{
						return BeamSegmentEndFlags.PinBehaviorForUy | BeamSegmentEndFlags.FixedBehaviorForURx | BeamSegmentEndFlags.PinBehaviorForUz;
					}
				case BeamModelRestriction.RestrainedRotUy:
					{
						return BeamSegmentEndFlags.PinBehaviorForURy | BeamSegmentEndFlags.FixedBehaviorForURx | BeamSegmentEndFlags.PinBehaviorForUz;
					}
			}

			throw new NotSupportedException();
		}

		/// <summary>
		/// Looks up the topology of both connection points, orders their members the same way and
		/// pairs them by index. For pairs whose related beam ids differ it maps the id from
		/// masterMembers to the id from currentMembers. masterMembers must be at least as long as
		/// currentMembers, or indexing throws.
		/// </summary>
		private static IDictionary<int, int> RemapConnectedMembersForConnection(IConnectionPoint currentConnectionPoint, IConnectionPoint masterConnectionPoint, IServiceInputParam serviceInputParam)
		{
			var descriptorProvider = new SyneLin.BimToConnections.Service.ConDescriptorProviderSM(serviceInputParam);
			SyneLin.BimToConnections.Service.ConnectionDescriptor descriptor;
			string xmlMessage;
			descriptorProvider.GetConnectionDescriptor(currentConnectionPoint.Id, out descriptor, out xmlMessage);
			var currentTopology = descriptor.GetTopology();
			// The descriptor variable is reused for the second point, so currentTopology must be
			// read before this call.
			descriptorProvider.GetConnectionDescriptor(masterConnectionPoint.Id, out descriptor, out xmlMessage);
			var masterTopology = descriptor.GetTopology();

			var currentMembers = currentTopology.GetOrderedMembers(false).ToArray();
			var masterMembers = masterTopology.GetOrderedMembers(false).ToArray();

			var originalMembers = new Dictionary<int, int>(currentMembers.Length);
			for (int i = 0; i < currentMembers.Length; i++)
			{
				var masterMember = currentMembers[i];
				var currentMember = masterMembers[i];
				if (masterMember.RelatedBeam.Id != currentMember.RelatedBeam.Id)
				{
					originalMembers.Add(currentMember.RelatedBeam.Id, masterMember.RelatedBeam.Id);
				}
			}

			return originalMembers;
		}

		private IServiceInputParam CreateSeviceInputParam(IContainerStorage storage, IStructuralModel structuralModel)
		{
			// Wraps the storage and structural model in a proxy so services can read them as
			// input.
			return new ServiceInputData()
			{
				StructuralModel = new StructuralModelProxy(storage, structuralModel)
			};
		}

		/// <summary>
		/// Returns null when there is no container or no reinforced member with this id. Otherwise
		/// each single rebar group becomes one group, with its parts clipped to the given pattern
		/// when one is supplied, and each stirrup group becomes a stirrup; items with no geometry
		/// are left out.
		/// </summary>
		private static IList<IRebar> GetRebars(IContainer<IReinforcedDesignMember> container, int designMemberId, ReinforcementSourceType reinforcementSourceMode, IList<IRebarPatternBase> pattern)
		{
			if (container == null)
				return null;

			IReinforcedDesignMember reinforcedDesignMember = container.FirstOrDefault(item => item.DesignMember.Id == designMemberId);
			if (reinforcedDesignMember == null)
			{
				return null;
			}

			var output = new List<IRebar>();
			var designMember = new DesignMemberWrapper(reinforcedDesignMember.DesignMember);
			// Singles
			foreach (var rebarSinglesPair in reinforcedDesignMember.RebarSingleGroupList)
			{
				IList<IRebarSingleGroupPattern> existingPartsPattern = rebarSinglesPair.Value.ExistingPartsPattern;
				// A non-empty pattern replaces the group's part patterns with their overlaps with
				// each span in the pattern.
				if (pattern != null && pattern.Count > 0)
				{
					existingPartsPattern = new List<IRebarSingleGroupPattern>();
					foreach (var im in pattern)
					{
						var startx = im.StartPosition;
						var endx = im.EndPosition;
						if (im.Relative)
						{
							// relative to absolute coordinates
							startx *= designMember.Length;
							endx *= designMember.Length;
						}

						foreach (var it in rebarSinglesPair.Value.ExistingPartsPattern)
						{
							var starti = it.StartPosition;
							var endi = it.EndPosition;
							if (it.Relative)
							{
								// relative to absolute coordinates
								starti *= designMember.Length;
								endi *= designMember.Length;
							}

							// A part is taken when it overlaps the span.
							// Both checks use tolerant comparisons.
							if (starti.IsLesser(endx) && endi.IsGreater(startx))
							{
								// we need intersection
								starti = Math.Max(starti, startx);
								endi = Math.Min(endi, endx);

								// Parts that only touch the span give zero width and are skipped.
								if ((endi - starti).IsZero(1e-9))
								{
									// no intersection, not needed
									continue;
								}
								var rebarPattern = new RebarSingleGroupPattern(false, starti, endi);
								existingPartsPattern.Add(rebarPattern);
								// The part's rebar selections are copied, so per-rebar Use flags
								// still apply to the clipped part.
								foreach (var ip in it.Rebars)
								{
									rebarPattern.Rebars.Add(ip);
								}
							}
						}
					}
				}

				// Null only when no pattern was given and the group has no part patterns; then one
				// relative part from 0 to 1 uses every rebar.
				if (existingPartsPattern == null)
				{
					existingPartsPattern = new List<IRebarSingleGroupPattern>();

					// whole item
					var rebarPattern = new RebarSingleGroupPattern(true, 0, 1);
					existingPartsPattern.Add(rebarPattern);
					foreach (var rebar in rebarSinglesPair.Value.Rebars)
					{
						var rebarSle = new RebarSingleSelection(rebar.Id);
						rebarSle.Use = true;
						rebarPattern.Rebars.Add(rebarSle);
					}

				}
				IRebarGroup newRebarSingle = CreateRebarSingleGroup(rebarSinglesPair.Value, reinforcementSourceMode, existingPartsPattern);
				if (newRebarSingle != null)
					output.Add(newRebarSingle);
			}

			// Stirrups
			foreach (var rebarStirrupsPair in reinforcedDesignMember.RebarStirrupGroupList)
			{
				// Stirrups get the caller's pattern directly, without clipping against existing
				// parts.
				RebarStirrup newRebarStirrup = CreateRebarStirrup(rebarStirrupsPair.Value, pattern);
				if (newRebarStirrup != null)
					output.Add(newRebarStirrup);
			}

			return output;
		}

		[Obsolete]
		private static IList<RebarSingle> CreateRebarSingle(IRebarSingle oldItem, ReinforcementSourceType reinforcementSourceMode, IList<IRebarPatternBase> existingPartsPattern)
		{
			// Each converted geometry becomes its own RebarSingle, and every one of them carries
			// the original rebar's id.
			var newItems = new List<RebarSingle>();

			List<List<IRebarSingleGeometry>> convertedNewRebars = null;
			List<List<PolyLine3DRelativePositions>> calculatedAllFunctionPositions = null;
			StructuralModelTools.Reinforcement3DOperations.ConvertRebarSingleToRebarSingleGeometry(oldItem, reinforcementSourceMode, 5.0, existingPartsPattern,
				true, true, 0.0, 5.0,
				out convertedNewRebars, out calculatedAllFunctionPositions);

			if (convertedNewRebars != null)
			{

				for (int i = 0; i < convertedNewRebars.Count; i++)
				{
					List<IRebarSingleGeometry> currentGeometry = convertedNewRebars[i];
					if (currentGeometry != null)
					{
						// In this place we need more individual rebars
						for (int j = 0; j < currentGeometry.Count; j++)
						{
							RebarSingle newRebarSingle = new RebarSingle();
							newRebarSingle.Diameter = oldItem.Diameter;
							newRebarSingle.Id = oldItem.Id;
							newRebarSingle.UniqueId = oldItem.Id;
							newRebarSingle.IsValidForAnalysis = true;
							newRebarSingle.Material = oldItem.Material;
							newRebarSingle.Name = oldItem.Name;
							newRebarSingle.Geometry.Add(new RebarGeometry(currentGeometry[j].Geometry));
							newRebarSingle.StartHook = oldItem.RebarShape.StartHook?.DeepClone();
							newRebarSingle.EndHook = oldItem.RebarShape.EndHook?.DeepClone();
							newItems.Add(newRebarSingle);
						}
					}
				}
			}

			return newItems;
		}

		private static IRebarGroup CreateRebarSingleGroup(
				IRebarSingleGroup oldItem,
				ReinforcementSourceType reinforcementSourceMode,
				IList<IRebarSingleGroupPattern> existingPartsPattern)
		{
			var newItem = new RebarGroup();
			newItem.Id = oldItem.Id;
			newItem.UniqueId = oldItem.Id;
			newItem.Name = oldItem.Name;

			// The source mode passed in is replaced: direct when the group has no reinforced
			// section, reinforced section otherwise.
			if (oldItem.ReinforcedSection == null || oldItem.ReinforcedSection.ReinforcedSection == null)
				reinforcementSourceMode = ReinforcementSourceType.RebarReinforcementSourceTypeDirect;
			else
				reinforcementSourceMode = ReinforcementSourceType.RebarReinforcementSourceTypeReinforcedSection;


			List<List<IRebarSingleGeometry>> convertedNewRebars = null;
			List<List<PolyLine3DRelativePositions>> calculatedAllFunctionPositions = null;
			foreach (var rebar in oldItem.Rebars)
			{
				// A part pattern applies to a rebar unless it lists that rebar with Use false;
				// parts that list no rebars, or list only other rebars, apply to every rebar.
				IList<IRebarPatternBase> patterns = new List<IRebarPatternBase>();
				foreach (var existingPartsP in existingPartsPattern)
				{
					bool addPattern = true;
					if (existingPartsP.Rebars.Count > 0)
					{
						var sle = existingPartsP.Rebars.FirstOrDefault(it => it.Id == rebar.Id);
						if (sle != null)
						{
							addPattern = sle.Use;
						}
					}
					if (addPattern) { 
						patterns.Add(existingPartsP);
					}
				}
				// The out lists are reassigned by every call, so each rebar is built only from its
				// own conversion.
				StructuralModelTools.Reinforcement3DOperations.ConvertRebarSingleToRebarSingleGeometry(rebar, reinforcementSourceMode, 5.0, patterns,
				true, true, 0.0, 5.0,
				out convertedNewRebars, out calculatedAllFunctionPositions);

				if (convertedNewRebars != null)
				{
					var singleNew = new RebarSingle();

					singleNew.Diameter = rebar.Diameter;
					singleNew.Id = rebar.Id;
					singleNew.UniqueId = rebar.Id;
					singleNew.IsValidForAnalysis = true;
					singleNew.Material = rebar.Material;
					singleNew.Name = rebar.Name;



					singleNew.StartHook = rebar.RebarShape.StartHook?.DeepClone();
					singleNew.EndHook = rebar.RebarShape.EndHook?.DeepClone();

					// All converted pieces of one rebar are gathered into a single RebarSingle.
					for (int i = 0; i < convertedNewRebars.Count; i++)
					{
						List<IRebarSingleGeometry> currentGeometry = convertedNewRebars[i];
						if (currentGeometry != null)
						{
							for (int j = 0; j < currentGeometry.Count; j++)
							{
								singleNew.Geometry.Add(new RebarGeometry(currentGeometry[j].Geometry));
							}
						}
					}

					if (singleNew.Geometry.Count > 0)
					{
						// The rebar is kept only when at least one geometry holds points.
						if (singleNew.Geometry.Any(it => it.Geometry.Count > 0))
						{
							newItem.Rebars.Add(singleNew);
						}
					}
				}
			}

			// The group takes the material of the first original rebar and is null when no rebar
			// kept geometry.
			if (newItem.Rebars.Count > 0)
			{
				newItem.Material = oldItem.Rebars[0].Material;
				return newItem;
			}

			return null;
		}

		private static RebarStirrup CreateRebarStirrup(IRebarStirrupGroup oldItem, IList<IRebarPatternBase> pattern)
		{
			// Diameter, material and name come from the group's stirrup definition; eccZ starts at
			// 0 and is passed by reference to the conversion.
			var newItem = new RebarStirrup();
			newItem.Diameter = oldItem.RebarStirrups.Diameter;
			newItem.Id = oldItem.Id;
			newItem.UniqueId = oldItem.Id;
			newItem.IsValidForAnalysis = true;
			newItem.Material = oldItem.RebarStirrups.Material;
			newItem.Name = oldItem.Name;

			double eccZ = 0;

			List<IRebarStirrupGeometry> geometries;
			StructuralModelTools.Reinforcement3DOperations.ConvertRebarSturrupsToRebarStirrupGeometry(oldItem.RebarStirrups, false, ref eccZ, 5.0, pattern,
				true, true, 0.0, 5.0,
				out geometries);

			if (geometries != null)
			{
				foreach (IRebarStirrupGeometry geometry in geometries)
				{
					// RebarStirrup will contain all patterns
					newItem.Geometry.Add(new RebarGeometry(geometry.GeometryOriginal, geometry.Geometry, geometry.CoordinateSystem));
				}
			}

			if (newItem.Geometry.Count > 0)
			{
				// Hooks are copied only when a stirrup with non-empty geometry is returned;
				// otherwise null is returned.
				if (newItem.Geometry.Any(it => it.Geometry.Count > 0))
				{
					newItem.StartHook = oldItem.RebarStirrups.RebarShape.StartHook?.DeepClone();
					newItem.EndHook = oldItem.RebarStirrups.RebarShape.EndHook?.DeepClone();

					return newItem;
				}
			}
			return null;
		}
	}
}

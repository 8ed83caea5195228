using CI.Common.CheckMember;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Services.Common;
using GALVENO.StructModel.Structure;
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;
using PrideZa.Diagnostics;
using PrideZa.Store.Model;
using PrideZa.Store.States;
using SyneLin.BimToConnections.Service;
using PrideZa.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.Store.Helpers
{
	/// <summary>
	/// Marks connections as edited in the check-bot store when a member, element, node or point
	/// they use changes.
	/// </summary>
	public static class ConnectionPointTools
	{
		private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger($"checkbot.{nameof(ConnectionPointTools).ToLower()}");

		/// <summary>
		/// Method set edited for connection which contains given design member
		/// </summary>
		/// <param name="storage">Storage in which editing should be done</param>
		/// <param name="dm">Design member to look for</param>
		/// <param name="connection">Check-bot connections store</param>
		public static void FindUpdatedDesignMember(ContainerStorageImmutable storage, IDesignMemberInSubStructure dm, ReducerState connection)
		{
			ideaLogger.LogDebug($"UpdateDesignMember designMemberId = '{dm.Id}', name = '{dm.Name}'");

			foreach (var sub in storage.SubStructureGeometries.Values)
			{
				foreach (IConnectionPoint cp in sub.ConnectionPoints)
				{
					foreach (IConnectedMember cm in cp.ConnectedMembers)
					{
						// Members are matched by design member name, not id.
						if (cm.DesignMember.Name == dm.DesignMember.Name)
						{
							// find number of polyline segment (element)
							IElement1D element = null;
							int elementIndex = -1;
							int memberId = 0;
							// Finds the first member whose polyline passes through the connection
							// node; elementIndex is negative when the node is not on that member.
							for (memberId = 0; memberId < dm.DesignMember.Members.Count; memberId++)
							{
								if (dm.DesignMember.Members[memberId] is IMember1D member)
								{
									double elementPos = 0;
									elementIndex = GeomOperation.GetSegmentIndexOnPolyline(member.Geometry, cp.Node, ref elementPos);
									if (elementIndex >= 0)
									{
										element = member.Elements1D[elementIndex];
										break;
									}
								}
							}

							if (element == null)
							{
								// This break leaves only the connected-member loop of the current
								// connection point, so the remaining points and substructures are
								// still searched.
								break;
							}

							// Connections without a state entry in the store are skipped.
							if (connection.States.ContainsKey(cp.Id))
								connection.States[cp.Id].SetEdited(true);
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds beams to connection point data contract and restore situation that was when the connection was generated
		/// </summary>
		/// <param name="state">Check-bot state</param>
		/// <param name="connectionUpdateService">Service that is responsible for reading and saving icd files</param>
		/// <param name="editorContextProvider">Provider of editors context</param>
		/// <param name="cmdWSFact">Factory to create libCommands</param>
		/// <param name="cp">IConnectionPoint of the connection</param>
		public static void AddBeamsToDataContract(State state, ConnectionDataContractUpdater connectionUpdateService, SelfConnectionEditorContextProvider editorContextProvider,
			LibCommandFactory cmdWSFact, IConnectionPoint cp)
		{
			// The service object is disposed on leaving this block, before the topology code is
			// recalculated.
			using (SyneLin.ConnectionService.Service.ConnectionSrv srv = new SyneLin.ConnectionService.Service.ConnectionSrv())
			{
				// A missing contract or one with no connections leaves the file unchanged, but the
				// topology code is still recalculated below.
				ConDataContract conDataCont = connectionUpdateService.ReadConDataContract(cp);

				ConnData connData = conDataCont?.Connections.Values.FirstOrDefault();
				if (connData != null)
				{

					var memStorage = state.Storage.GetContainer<IDesignMember>();
					var designMembers = memStorage.GetElements();
					var descr = new ConnectionDescriptor[]
					{
						ConDescriptorProviderSM.CreateLightConDescriptor(designMembers, cp, cp.Node)
					};
					var cdp = new ConDescriptorProviderSM(state.Storage, descr);
					var conDataResult = cdp.CreateDetailedConDescriptor(descr[0]);
					var topo = conDataResult.GetTopology();
					List<SyneLin.Connections.Topology.ITopologicalMember> memberDataList = topo.GetOrderedMembers(true).ToList();

					// The old beams are copied first because Clear removes them, and they are
					// needed to keep the ids and names given earlier.
					List<BeamData> savedBeams = new List<BeamData>();
					foreach (var kvp in connData.Beams)
					{
						savedBeams.Add(kvp.Value);
					}
					connData.Beams.Clear();
					foreach (var mem in memberDataList)
					{
						var createSegmentCmdData = ConProjFactory.CreateSegmentData(mem);
						var libCmd = cmdWSFact.CreateType(new Guid("0efb645e-ff7c-4da6-bfa1-b7fc2e568c09"));
						var libItem = libCmd.FromCM(createSegmentCmdData, editorContextProvider);
						if (memStorage.TryGetValue(mem.RelatedBeam.Id, out IDesignMember target))
						{
							var beamData = new BeamData()
							{
								CommandId = SyneLin.Connections.ConnectionCmdTypes.CreateSegmentCommandGuid,
								Data = libItem,
								Id = mem.RelatedBeam.Id,
								Name = target.Name,
							};
							// try to take name from connected beams data
							foreach (var saved in savedBeams)
							{
								var cmData = libCmd.ToCM(saved.Data, editorContextProvider) as SyneLin.Connections.Data.CreateSegmentCommandData;
								// A saved beam matching the same original model id passes its id
								// and name on to the new beam; if several match, the last one
								// wins.
								if (cmData != null && cmData.OriginalModelId == createSegmentCmdData.OriginalModelId)
								{
									beamData.Id = saved.Id;
									beamData.Name = saved.Name;
								}
							}

							// Throws if two members end up with the same id.
							connData.Beams.Add(beamData.Id, beamData);
						}
					}

					// The contract is updated before it is written back, so the saved file holds
					// the rebuilt beams.
					ISTools.UpdateISInfo(conDataCont, 0);
					connectionUpdateService.WriteConDataContract(cp, conDataCont);
				}
			}
			RecalculateTopologyCode(cp, state);

		}

		/// <summary>
		/// Method set edited for connection with given connection point
		/// </summary>
		/// <param name="cp">Connection point identificator</param>
		/// <param name="connection">Check-bot connections store</param>
		public static void UpdateConnectionPoint(IConnectionPoint cp, ReducerState connection)
		{
			ideaLogger.LogDebug($"UpdateConnectionPoint pointId = '{cp.Id}'");
			if (connection.States.ContainsKey(cp.Id))
				connection.States[cp.Id].SetEdited(true);
		}

		/// <summary>
		/// Method set edited for connections which contains given Element1d
		/// </summary>
		/// <param name="storage">Storage to search in</param>
		/// <param name="element1D">Element1D</param>
		/// <param name="connection">Check-bot connections store</param>
		public static void UpdateElement1D(ContainerStorageImmutable storage, IElement1D element1D, ReducerState connection)
		{
			ideaLogger.LogDebug($"UpdateElement1D elementId = {element1D.Id}");
			foreach (var mem in storage.Members1D)
			{
				if (mem.Value.Elements1D.Any(el => el.Id == element1D.Id))
				{
					foreach (var dm in storage.DesignMembers)
					{
						if (dm.Value.Members.Any(m => m.Id == mem.Key))
						{
							var dmInStruc = storage.DesignMembersInSubStructure.Values.FirstOrDefault(s => s.DesignMember.Id == dm.Key);
							if (dmInStruc != null)
							{
								FindUpdatedDesignMember(storage, dmInStruc, connection);
							}

							// Stops after the first design member that owns the member, so other
							// design members using the same member are not marked.
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Method set edited for connections which uses Point3D located in Node2D
		/// </summary>
		/// <param name="storage">Storage to search in</param>
		/// <param name="pt">Point3D</param>
		/// <param name="connection">Check-bot connections store</param>
		public static void UpdatePoint3D(ContainerStorageImmutable storage, IPoint3D pt, ReducerState connection)
		{
			ideaLogger.LogDebug("UpdatePoint3D");
			foreach (var mem in storage.Members1D)
			{
				foreach (var elem in mem.Value.Elements1D)
				{
					// Points are compared by reference, not by coordinates.
					if (elem.LineSegment.StartPoint == pt || elem.LineSegment.EndPoint == pt)
					{
						foreach (var dm in storage.DesignMembers)
						{
							if (dm.Value.Members.Any(m => m.Id == mem.Key))
							{
								var dmInStruc = storage.DesignMembersInSubStructure.Values.FirstOrDefault(s => s.DesignMember.Id == dm.Key);
								if (dmInStruc != null)
								{
									FindUpdatedDesignMember(storage, dmInStruc, connection);
								}

								// As in UpdateElement1D, only the first matching design member is
								// processed, and then the whole search ends.
								return;
							}
						}
					}
				}
			}
		}


		private static void RecalculateTopologyCode(IConnectionPoint cp, State state)
		{
			var cdp = new ConDescriptorProviderSM(new ServiceInputData()
			{
				StructuralModel = state.StructuralModel,
			});

			// The error message is ignored; if the descriptor comes back null, the next line
			// throws.
			cdp.GetConnectionDescriptor(cp.Id, out var connectionDescriptor, out var errMessage);
			cp.TopologicalCode = connectionDescriptor.GetTopology()?.TopologyCode.ToString();
		}

		/// <summary>
		/// Find connection point which has the same node. 
		/// </summary>
		/// <param name="node">Point3D to find matching IConnectionPoint</param>
		/// <param name="state">Check-bot state</param>
		public static IConnectionPoint FindConnectionPointByNode(IPoint3D node, State state)
		{
			var cps = state.Storage.GetContainer<IConnectionPoint>();
			ideaLogger.LogDebug($"FindConnectionPointByNode node.X = {node.X} node.Y = {node.Y} node.Z = {node.Z}");

			foreach (IConnectionPoint cp in cps)
			{
				// Nodes are matched by model item id, not by coordinates; the first match is
				// returned, or null when no connection point uses the node.
				if ((node as IModelItem).Id == (cp.Node as IModelItem).Id)
				{
					ideaLogger.LogDebug($"FindConnectionPointByNode found connection point Id = {cp.Id}");
					return cp;
				}
			}
			return null;
		}
	}
}

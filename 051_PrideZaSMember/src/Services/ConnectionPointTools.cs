/*
 * Marks connection states as updated and rebuilds or copies connection data contracts when
 * structural members change. Three overloads of FindUpdatedDesignMember narrow a changed element
 * or point down to a design member, then mark the matching connection point states as updated.
 * CopyOperations and AddBeamsToDataContract each fetch contracts through the shared
 * ConnectionDataContractUpdater, change them, and write them back. AddBeamsToDataContract always
 * ends by recomputing the connection point's topology hash.
 */
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;
using SyneLin.ConnectionService.Service;
using SyneLin.Connections.Data;
using SyneLin.Connections.Topology;
using SyneLin.WsLib;
using PrideZa.Diagnostics;
using PrideZa.SMember.Helpers;
using PrideZa.SMemberStore.States;
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Common.CheckMember;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using GALVENO.Services.Common;

namespace PrideZa.SMember.Services
{
	public static class ConnectionPointTools
	{
		private static readonly IIdeaLogger rootCategory = IdeaLogging.CreateLogger("SMember.ConnectionPointTools", LoggerCreationOptions.DelayInit);
		
		/// <summary>
		/// Visits every connection point whose connected members include one with the same name as
		/// the design member. For each of them it looks for an element of that design member
		/// located at the point's P0.
		/// </summary>
		public static void FindUpdatedDesignMember(InputModel data, IDesignMemberInSubStructure dm, Connection connection)
		{
			rootCategory.LogDebug(string.Format("FindUpdatedDesignMember dm = {0} in {1}", dm.ID, dm.Name));
			foreach (IConnectionPoint cp in data.Structure.ConnectionPoints.Values)
			{
				foreach (IConnectedMember connectedMember in cp.ConnectedMembers)
				{
					if (connectedMember.Member.Name == dm.DesignMember.Name)
					{
						IElement1D elem = null;
						int index = -1;
						int eeNmemb = 0;
						// Stops at the first member that has an element at P0, so elem comes from
						// that member.
						for (eeNmemb = 0; eeNmemb < dm.DesignMember.Members.Count; eeNmemb++)
						{
							var mem = dm.DesignMember.Members[eeNmemb] as IMember1D;

							double t = 0;
							index = mem.NetworkEdges.GetFlippedElementIndex(cp.P0, ref t);
							if (index >= 0)
							{
								elem = mem.Elements[index];
								break;
							}
						}

						if (elem == null)
						{
							// This leaves only the loop over connected members, so scanning
							// continues with the next connection point.
							break;
						}

						if (connection.MemberStates.ContainsKey(cp.ID))
						{
							// The state is cloned, the clone is flagged, and the clone then
							// replaces the entry in MemberStates. A point with no state entry is
							// skipped without any error.
							ConnectionState cs = connection.MemberStates[cp.ID].Clone();
							cs.Updated = true;
							connection.MemberStates[cp.ID] = cs;

						}
					}
				}
			}
		}

		/// <summary>
		/// Copy operation from one connection to the other
		/// </summary>
		/// <param name="from">The source connection</param>
		/// <param name="to">The target connection</param>
		public static void CopyOperations(ConnectionDataContractUpdater connectionUpdateService, IConnectionPoint from, IConnectionPoint to)
		{
			rootCategory.LogDebug("CopyOperations " + (from != null ? from.Name : null) + " to " + (to != null ? to.Name : null));
			using ConnectionSrv conSrv = ConnectionService.CreateSecureConnectionService();
			using ConnectionSrv conSrv2 = ConnectionService.CreateSecureConnectionService();
			{
				rootCategory.LogDebug("copying design forces");
				//send connectionUpdateService from to one and receive from other
				ConModeler.Data.ConDataContract data1 = connectionUpdateService.GetConnectionDataContract(from);
				// Each contract goes to its own service instance. Both must be sent before
				// CopyInputs runs.
				conSrv.SendConnectionData(data1, 0);
				ConModeler.Data.ConDataContract data2 = connectionUpdateService.GetConnectionDataContract(to);
				conSrv2.SendConnectionData(data2, 0);

				// CopyInputs is called on the source service, with the target service as its
				// argument.
				conSrv.CopyInputs(conSrv2, Guid.Empty, Guid.Empty, true);
				rootCategory.LogDebug("saving...");
				// The target contract is written back under the target point and then pushed.
				connectionUpdateService.UpdateDataContract(to, data2);
				connectionUpdateService.PushConnectionData(true);
			}
			
		}

		/// <summary>
		/// Rebuild the beams of the connection data contract from the connection topology
		/// </summary>
		/// <param name="state">SMember state</param>
		/// <param name="connectionUpdateService">Connection web service</param>
		/// <param name="cp">Connection point</param>
		public static void AddBeamsToDataContract(SMemberState state, ConnectionDataContractUpdater connectionUpdateService,
			SelfConnectionEditorContextProvider editorContextProvider, LibCommandFactory cmdWSFact, IConnectionPoint cp)
		{
			using (ConnectionSrv conSrv = ConnectionService.CreateSecureConnectionService())
			{
				ConModeler.Data.ConDataContract conDataContract = connectionUpdateService.GetConnectionDataContract(cp);
				// If there is no contract or no connection data entry, nothing is rebuilt, but the
				// topology hash is still updated at the end.
				ConnData myConn = conDataContract?.ConnectionData.cData.FirstOrDefault();
				if (myConn != null)
				{
					IContainer<IDesignMember> designMembers = state.Data.Model.GetContainer<IDesignMember>();
					IReadOnlyDictionary<int, IDesignMember> dmDict = designMembers.Items;

					// A single descriptor is built for this connection point at P0. The topology
					// is refreshed from it, and its members are read back.
					SyneLin.BimToConnections.Service.ConnectionDescriptor[] descriptors = new SyneLin.BimToConnections.Service.ConnectionDescriptor[] { dmDict.GetConnectionDescriptor(cp, cp.P0) };
					List<ITopologicalMember> members = state.Data.Model.UpdateTopology(descriptors).GetDescriptor(descriptors[0]).Topology.GetMembers(true).ToList();

					// the beams are created again from the topology
					myConn.BeamToAdd.Clear();
					foreach (ITopologicalMember member in members)
					{
						CreateSegmentCommandData segmentData = member.ToCreateSegmentData();
						// A load is produced for every topological member, including ones that
						// later get no beam.
						LibItemData load = cmdWSFact.GetCommand(new Guid(ConnModelerCmdList.CmdWSFactGuid)).Execute(segmentData, editorContextProvider);
						// Members whose location ID is not a design member get no beam entry.
						if (designMembers.TryGetValue(member.Location.ID, out IDesignMember dm))
						{
							ConModeler.ConnectionPlugIn.BeamData beam = new ConModeler.ConnectionPlugIn.BeamData()
							{
								Cmd = SyneLin.Connections.ConnectionCmdTypes.CreateSegmentCommandGuid,
								Load = load,
								Location = member.Location.ID,
								MemberPath = dm.Name
							};
							// Beams are keyed by location ID, so two members with the same
							// location leave only the last beam.
							myConn.BeamToAdd[member.Location.ID] = beam;
						}
					}

					// CRC is reset to 0 before the contract is saved back.
					conDataContract.CRC = 0;
					connectionUpdateService.UpdateDataContract(cp, conDataContract);
				}
			}

			// Runs after the service has been disposed, whether or not the contract was rebuilt.
			UpdateTopologyHash(cp, state);
		}

		/// <summary>
		/// Mark the connection as updated
		/// </summary>
		/// <param name="cp">Connection point</param>
		/// <param name="connection">Connection</param>
		internal static void SetConnectionUpdated(IConnectionPoint cp, Connection connection)
		{
			rootCategory.LogDebug(string.Format("SetConnectionUpdated cp = {0}", cp.ID));
			if (connection.MemberStates.ContainsKey(cp.ID))
			{
				// Unlike the first overload, this sets the flag on the existing state object in
				// place.
				connection.MemberStates[cp.ID].Updated = true;
			}
		}

		/// <summary>
		/// Find the design member which holds the changed element and mark its connections as updated
		/// </summary>
		/// <param name="state">SMember state</param>
		/// <param name="element1D">Changed element</param>
		/// <param name="connection">Connection</param>
		internal static void FindUpdatedDesignMember(SMemberState state, IElement1D element1D, Connection connection)
		{
			rootCategory.LogDebug(string.Format("FindUpdatedDesignMember element = {0}", element1D.ID));
			// Finds the first 1D member that contains the element, then the first design member
			// that contains that member. It delegates to the InputModel overload only when the
			// substructure holds that design member.
			foreach (KeyValuePair<int, IMember1D> mem in state.Data.Model.Members1D)
			{
				if (mem.Value.Elements.Any(e => e.ID == element1D.ID))
				{
					foreach (KeyValuePair<int, IDesignMember> dm in state.Data.Model.DesignMembers)
					{
						if (dm.Value.Members.Any(item => item.ID == mem.Key))
						{
							IDesignMemberInSubStructure dmInSubStructure = state.Data.Model.SubStructure.DesignMembers.FirstOrDefault(s => s.DesignMember.ID == dm.Key);
							if (dmInSubStructure != null)
							{
								FindUpdatedDesignMember(state.Data, dmInSubStructure, connection);
							}

							// Returns after the first matching design member, even if it is not in
							// the substructure. Later members and design members are not examined.
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Find the design member which holds an element starting or ending in the changed point and mark its connections as updated
		/// </summary>
		/// <param name="state">SMember state</param>
		/// <param name="point">Changed point</param>
		/// <param name="connection">Connection</param>
		internal static void FindUpdatedDesignMember(SMemberState state, IPoint3D point, Connection connection)
		{
			rootCategory.LogDebug("FindUpdatedDesignMember point = " + point.ToString(3));
			foreach (KeyValuePair<int, IMember1D> mem in state.Data.Model.Members1D)
			{
				foreach (IElement1D element in mem.Value.Elements)
				{
					// Only elements with this exact point as segment start or end are considered.
					if (element.Segment.StartPoint != point && element.Segment.EndPoint != point)
					{
						continue;
					}

					foreach (KeyValuePair<int, IDesignMember> dm in state.Data.Model.DesignMembers)
					{
						if (dm.Value.Members.Any(item => item.ID == mem.Key))
						{
							IDesignMemberInSubStructure dmInSubStructure = state.Data.Model.SubStructure.DesignMembers.FirstOrDefault(s => s.DesignMember.ID == dm.Key);
							if (dmInSubStructure != null)
							{
								FindUpdatedDesignMember(state.Data, dmInSubStructure, connection);
							}

							// As in the element overload, the first matching design member ends
							// the search.
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Update the topology hash of the connection point
		/// </summary>
		/// <param name="cp">Connection point</param>
		/// <param name="state">SMember state</param>
		private static void UpdateTopologyHash(IConnectionPoint cp, SMemberState state)
		{
			// The service input carries only the structure data of the current state.
			ServiceInputData inputData = new ServiceInputData();
			inputData.StructureData = state.Data.StructureData;

			SyneLin.BimToConnections.Service.ConnectionDescriptor descriptor;
			string message;
			// The success flag and message are ignored; a missing descriptor leaves the hash null.
			BimConnectionService.Create(inputData).TryGetConnectionDescriptor(cp.ID, out descriptor, out message);

			// The hash is stored as text. It becomes null if there is no descriptor or no
			// topology.
			cp.TopologyHash = descriptor?.Topology?.Hash.ToString();
		}
	}
}

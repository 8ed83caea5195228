/*
 * Builds a connection model from web service data by replaying its stored commands through a
 * script engine. Create first scans the active operations for a base plate or anchors. It then
 * turns each active beam into a segment command, tracking the largest section size and CHS
 * diameter and choosing support codes from the analysis type. These values are set on the engine
 * context before the segments run. Afterwards beams are aligned in dependency order, the
 * operations run, the model is finished, member lengths are reset, and dissipative zones are
 * applied last.
 */
using System;
using System.Collections.Generic;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.IdeaProject;
using System.Linq;
using System.Windows;
using System.Diagnostics.CodeAnalysis;
using SyneLin.Connections.Commands;
using SyneLin.ConnectionBuilder;
using GALVENO.StructModel.Sync;

using Extension = GALVENO.Extension;
using System.Collections;
using SyneLin.Common;
using SyneLin.ConnectionCalculator;
using SyneLin.ConnectionEngineService.Service;
using CI.DataModel;
using SyneLin.ConnectionService;
using PrideZa.FemSolver;

using SyneLin.ConnectionBuilder.Tools;
using SyneLin.Connections.Tools;
using BaseModel;
using CI.Math;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.ConnectionBuilder.Model;
using CI.Material;
using GALVENO.StructModel.Libraries.CrossSection.CSBackground;
using GALVENO.StructModel.Libraries.CrossSection.ECCS;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.ConnectionBuilder.Code;
using System.Windows.Controls;
using Unity;
using CrossSectionType = GALVENO.StructModel.Libraries.CrossSection.CrossSectionType;
using CI.Geometry2D.Shapes.Steel;
using GALVENO.StructModel.Libraries.SteelSetup;
using PrideZa.FemSolverAbstraction.DTOs;
using PrideZa.FemSolverAbstraction;
using PrideZa.FemSolverAbstraction.Commands;
using PrideZa.FemSolver.Commands;
using CI.ServicesCommon;

namespace ConModeler.ConnectionPlugIn.Service.Tools
{
	/// <summary>
	/// Command to create connection model
	/// </summary>
	public class CreateConnectionModelCommand
	{
		#region Properties -- Public

		/// <summary>
		/// Gets or sets script engine factory
		/// </summary>
		private IScriptEngineFactory ScriptEngineFactory {get; set;}

		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="CreateConnectionModelCommand"/> class
		/// </summary>
		/// <param name="scriptEngineFactory">create script engine </param>
		public CreateConnectionModelCommand(IScriptEngineFactory scriptEngineFactory)
		{
			ScriptEngineFactory = scriptEngineFactory;
		}
		#region Public Methods
		/// <summary>
		/// Update connection model by engineContext and connectionData.
		/// </summary>
		/// <param name="scriptContext">Script execution context.</param>
		/// <param name="arg">Create connection model argument.</param>
		public void Create(IScriptExecutionContext scriptContext, CreateConnectionModelCommandArg arg)
		{
			// Sorting by key fixes the processing order of beams and operations to ascending id,
			// independent of the source dictionaries' order.
			SortedDictionary<int, BeamData> sortedBeams = new SortedDictionary<int, BeamData>(arg.WsData.Beams);
			SortedDictionary<int, OpCommandData> sortedPlate = new SortedDictionary<int, OpCommandData>(arg.WsData.OpCommands);

			// Any previous data and model on ConnectionOperations are replaced by fresh ones for
			// the header's node.
			arg.ConnectionOperations.ConnectionData = new ConnectionData();
			arg.ConnectionOperations.ConnectionData.NodeId = arg.WsData.HeaderData.NodeId;
			ConnectionModel connModel = new ConnectionModel(arg.WsData.HeaderData.NodeId);
			arg.ConnectionOperations.ConnectionModel = connModel;			
			// The engine is disposed at the end of this block, so every command, including the
			// dissipative zones, must run inside it.
			using (IConnectionScriptEngine engine = ScriptEngineFactory.CreateScriptEngine(scriptContext, connModel))
			{
				List<ConnectionCmdData> cmds = new List<ConnectionCmdData>(arg.WsData.Beams.Values.Count);

				double maxSectionSize = double.MinValue;
				int supportMemberId = 0;

				bool basePlateExist = false;
				bool isEquilibriumActive = arg.WsData.HeaderData.CheckEquilibrium;
				bool isStiffnessActive = arg.WsData.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eStiffness;
				bool isMaxCapacity = arg.WsData.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eMaxCapacity;


				// The scan stops at the first active operation that marks a base plate. That is
				// either a base plate command, or a connector grid whose property 10000 holds
				// Anchors, or one that holds Connected with a selected ConcreteBlock part on a
				// ColumnFlange or ColumnWeb item.
				foreach (OpCommandData opCommand in sortedPlate.Values)
				{
					if (opCommand.IsActive)
					{
						if (opCommand.CommandId.Equals(ConnectionCmdTypes.CreateBasePlateCommandGuid))
						{
							basePlateExist = true;
							break;
						}
						else if (opCommand.CommandId.Equals(ConnectionCmdTypes.ConnectorGridCommandGuid) && opCommand.Data.ContainsId(10000))
						{
							Fastener fType = opCommand.Data.ReadEnum<Fastener>(10000);
							bool isConcreteBlock = false;
							if (fType == Fastener.Connected)
							{
								var sop = opCommand.Data.ReadObject<SelectOpCmdWithFilterSwitchProp>(899);
								ItemType ft = new ItemType();
								// TryReadEnum does not fail when property 10002 is missing; the
								// ConcreteBlock case also requires a column flange or column web
								// item type.
								opCommand.Data.TryReadEnum<ItemType>(10002, out ft);
								if (sop?.PartType == RequiredPartType.ConcreteBlock)
								{
									if (ft == ItemType.ColumnFlange || ft == ItemType.ColumnWeb)
									{
										isConcreteBlock = true;
									}
								}
							}
							if (fType == Fastener.Anchors || isConcreteBlock)
							{
								basePlateExist = true;
								break;
							}
						}
					}
				}

				double max_dm = double.MinValue;
				// Create beams from data
				foreach (BeamData bd in sortedBeams.Values)
				{
					// Deactivated beams are only registered on the context, and active beams
					// without data are skipped entirely; neither gets a segment command.
					if (bd.Deactive)
					{
						engine.Context.DeactivatedBeams.Add(bd.Id);
					}
					else
					{
						if (bd.Data == null)
						{
							continue;
						}

						CreateSegmentCommandData csd = arg.LibCmdFactory.CreateType(bd.CommandId).ToCM(bd.Data) as CreateSegmentCommandData;
						csd.OperationId = bd.Id;
						csd.Name = bd.Name;
						cmds.Add(csd);

                        // Sizes come from the beam's cross section, looked up by type and material
                        // name. A beam whose section is not found adds nothing to either maximum.
                        GALVENO.StructModel.Libraries.CrossSection.ICrossSection cs = engine.Context.GetCrossSectionByName(csd.CrossSectionType, csd.MaterialName);
						if (cs != null)
						{                 
							Rect bounds = cs.Bounds;
							// Example: bounds of 0.2 by 0.3 raise maxSectionSize to 0.3, unless a
							// larger value was already seen.
							maxSectionSize = Math.Max(maxSectionSize, Math.Max(bounds.Width, bounds.Height));

							if(cs.CrossSectionType == CrossSectionType.CircularHollow
								|| cs.CrossSectionType == CrossSectionType.CHSD_FIP)
							{
								var circularHollow = cs.Components.Items[0].Geometry as CssSteelCircularHollow;
								// The value stored as the CHS size is the diameter, and the largest
								// across beams is kept.
								double diamOut = 2.0 * (double) circularHollow.Radius;

								// Example: a radius of 0.05 gives diamOut 0.1, which replaces
								// max_dm only if it is larger.
								if (Extension.IsLesser(max_dm, diamOut))
								{
									max_dm = diamOut;
								}
							}

						}

						if (bd.IsBearing)
						{
							supportMemberId = -1;
						}

						// Support codes are chosen in priority order. A base plate sets 0 on every
						// created beam, stiffness analysis sets codes only on non-bearing beams,
						// and max capacity and the remaining analyses set them only on bearing
						// beams. Where a code is set, InsertPointOnRefLine equal to 0.5 gives 3
						// and any other value gives 2. The exception is the last branch, which
						// gives 1 at 0.5 when equilibrium checking is on.
						if (basePlateExist)
						{
							csd.SupportCode = 0;
						}
						else if (isStiffnessActive)
						{
							if (!bd.IsBearing)
							{
								if (csd.InsertPointOnRefLine.IsEqual(0.5))
								{
									csd.SupportCode = 3;
								}
								else
								{
									csd.SupportCode = 2;
								}
							}
						}
						else if (isMaxCapacity)
						{
							if (bd.IsBearing)
							{
								if (csd.InsertPointOnRefLine.IsEqual(0.5))
								{
									csd.SupportCode = 3;
								}
								else
								{
									csd.SupportCode = 2;
								}
							}
						}
						else if (bd.IsBearing)
						{
							if (csd.InsertPointOnRefLine.IsEqual(0.5))
							{
								if (!isEquilibriumActive)
								{
									csd.SupportCode = 3;
								}
								else
								{
									csd.SupportCode = 1;
								}
							}
							else
							{
								csd.SupportCode = 2;
							}
						}
					}
				}

				// Example: a MemberLengthRatio of 2 and a largest section dimension of 0.3 give a
				// default segment length of 0.6. Both values are set before any segment command
				// runs.
				engine.Context.DefaultBeamSegmentLength = engine.Context.MemberLengthRatio*maxSectionSize;
				engine.Context.MaxDiameterCHS = max_dm;
				// Set support member
				engine.Context.SupportedMemberId = 0;
				// With a base plate, the supported member id stays 0. Otherwise it becomes -1 if
				// any bearing beam was seen, and 0 if none was.
				if (!basePlateExist)
				{
					engine.Context.SupportedMemberId = supportMemberId;
				}

				foreach (CreateSegmentCommandData cmd in cmds)
				{
					// Each segment runs under the create-segment command type, whatever CommandId
					// the beam data carried.
					arg.ConnectionOperations.ExecuteCommand(engine, ConnectionCmdTypes.CreateSegmentCommandGuid, cmd);
				}

                // apply align to commands
                foreach (IConnectedBeam beam in OrderMembersForAlignment(connModel.Beams))
				{
					// Eccentricity is set only after all segments exist, in the order given by
					// OrderMembersForAlignment, and each beam receives the whole beam collection.
					beam.SetEccentricity(connModel.Beams);
				}

				foreach (OpCommandData opCommandData in sortedPlate.Values)
				{
					if (opCommandData.IsActive)
					{
						// A null filter lets every active operation through; otherwise only
						// operations whose Id appears in the list are created.
						if (arg.OperationCommandsFilter != null && !arg.OperationCommandsFilter.Contains(opCommandData.Id))
						{
							continue;
						}

						ConnectionCmdData plateCmdData = arg.LibCmdFactory.CreateType(opCommandData.CommandId).ToCM(opCommandData.Data);
						plateCmdData.OperationId = opCommandData.Id;
						plateCmdData.Name = opCommandData.Name;
						arg.ConnectionOperations.ExecuteCommand(engine, opCommandData.CommandId, plateCmdData);
					}
				}

				arg.ConnectionOperations.FinishConnectionModel(engine.Context);
				arg.ConnectionOperations.ConnectionModel.Name = arg.WsData.HeaderData.Name;

				// Ulozi puvodni data o vytvorenych prutech a jejich delkach a vse nastavi na defaultni
				DefaultMemLenCalc.ModifyLengthOfBeams(engine.Context, arg.ConnectionOperations.ConnectionModel);
				// Supported areas are adjusted only when the model has at least one.
				if (arg.ConnectionOperations.ConnectionModel.SupportedAreas.Count > 0)
				{
					DefaultMemLenCalc.ModifyLengthOfSupportedAreas(engine.Context, arg.ConnectionOperations.ConnectionModel);
				}


				// A null or empty dissipative zone map skips this step. Zones run in ascending id,
				// and only active zones with data are used. Each runs through
				// ExecuteSeismicModelCommand under the dissipative zone command type, while its
				// own CommandId only selects the converter.
				if (arg.WsData.DissipativeZones?.Count > 0)
				{
                    // sort it by Id
                    SortedDictionary<int, DissipativeItemData> dissZones = new SortedDictionary<int, DissipativeItemData>(arg.WsData.DissipativeZones);

                    foreach (DissipativeItemData dz in dissZones.Values)
					{
						if (dz.Data != null && dz.IsActive)
						{
							ConnectionCmdData plateCmdData = arg.LibCmdFactory.CreateType(dz.CommandId).ToCM(dz.Data);
							plateCmdData.OperationId = dz.Id;
							plateCmdData.Name = dz.Name;
							arg.ConnectionOperations.ExecuteSeismicModelCommand(engine, ConnectionCmdTypes.DissipativeZoneCommandGuid, plateCmdData);
						}
					}
				}
			}

		}
		#endregion


		#region With fixing
		
        /// <summary>
        /// Returns the beams sorted by Extension.TSort, where a beam's dependency is the beam whose
        /// OperationId equals its AlignedToPlate.MemberId. Unaligned beams, and aligned beams whose
        /// target id matches no beam, have no dependency.
        /// </summary>
        private static IEnumerable<IConnectedBeam> OrderMembersForAlignment(IDictionary<int, IConnectedBeam> members)
        {
            return Extension.TSort(members.Values, m => // create dependency graph
            {
                ICreateSegmentParam prop = m.GetParameters();
                if (prop.Alignment != AlignmentType.None)
                {
                    if (members.Values.FirstOrDefault(mm => mm.OperationId == prop.AlignedToPlate.MemberId) is IConnectedBeam alignedArrayElement)
                    {
                        return new[] { alignedArrayElement };
                    }
                }
                return Enumerable.Empty<IConnectedBeam>();
            });
        }
        #endregion

    }
}

/*
 * Exposes the connection model held by this data provider for reading and editing: building a
 * design item, evaluating expressions, and moving parameters and load cases in and out as
 * camelCase JSON or typed lists. Most operations resolve the connection editor from myContainer
 * and pass a connection id with myModel.Data to ConnectionEditorTools.SetActualConnItem to get the
 * editor item they work on. Reads take their data from that item or from the model's ConnData.
 * Writes serialize the payload to binary and hand it to the item's SelfModif with a DetailEditor
 * transaction id. Guid.Empty usually stands for the first connection in the model.
 */
using CI.Geometry3D;
using CI.GraphicModel;
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;
using SyneLin.Common;
using SyneLin.Common.Parameters;
using SyneLin.Connections;
using SyneLin.Connections.Comp;
using SyneLin.Connections.Data;
// using SyneLin.Connections.Math: a namespace in no file; declared, it would hide System.Math from the SyneLin.Connections.* files that call Math.
using SyneLin.Connections.Model;
using SyneLin.Connections.Topology;
using SyneLin.WsBase.DataProvider;
using SyneLin.WsBasicTypes;
using SyneLin.WsCommon;
using SyneLin.WsLibCssService;
using PrideZa.ConDesignProposer.Common;
using PrideZa.ConnectionApi.Types;
using PrideZa.Diagnostics;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Text;
using Unity;

namespace ConModeler.DataProviderService
{
	public partial class ConDataProviderService : DataProvider<ConDataContract, ConModel>, IWsService, IConDataService, IWsDataProviderBase<ConDataContract>, ICloudStorage<ConDataContract>
	{
		/// <summary>
		/// Builds a design item from the connection: it regenerates it, classifies its typology,
		/// renders a template picture, gathers operations info and derives manufacturing flags. The
		/// picture is returned through templatePicture and, as text, inside the item. Throws
		/// InvalidOperationException when the editor item is not a ConnEditorItem.
		/// </summary>
		public IConDesignItem ConvertToCdi(Guid connectionId, IViewport viewport, out (string, byte[]) templatePicture)
		{
			System.Globalization.CultureInfo invariantCulture = System.Globalization.CultureInfo.InvariantCulture;
			// The current thread's culture is switched to invariant and never restored, so later
			// formatting and parsing on this thread stay invariant.
			System.Threading.Thread.CurrentThread.CurrentCulture = invariantCulture;
			ConnEditorItem connItem = GetConnEditorItem(connectionId) as ConnEditorItem;
			if (connItem != null)
			{
				ConTypologyFactory conTypologyFactory = new ConTypologyFactory();

				// Regenerating first means the typology, picture and operations info below are all
				// taken from the regenerated model.
				connItem.FullRegenerateConnection();

				ConTypology conTypology = conTypologyFactory.ClassifyTypology(connItem.ConnectionModel, null);

				templatePicture = connItem.CreateConnectionBrowserTemplate(viewport, showDimensions: false);

				OperationsInfo operationsInfo = conTypologyFactory.GetOperationsInfo(connItem.ConnectionModel);

				ManufacturingTypes manufacturing = GetManufacturingType(connItem.ConnectionModel);
				// The template text (Item1) is stored as Base64 of its UTF-8 bytes, and Item2 is
				// not used here; ConParts gets one entry per connected member, each with Grouting
				// stiffness whatever the member is.
				ConManufacture manufacture = new ConManufacture
				{
					ConnectionTemplate = ((templatePicture.Item1 == null) ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(templatePicture.Item1))),
					ManufacturingType = manufacturing,
					ConParts = conTypology.ConnectedMembers.ConvertAll((ConnectedMemberData _) => new ConPart
					{
						Stiffness = StiffnessCategoryTypes.Grouting
					}),
					OperationsInfo = operationsInfo
				};
				ConDesignData designData = new ConDesignData
				{
					Typology = conTypology,
					Manufacture = manufacture
				};
				// Created uses local time, and company and author are left as empty strings.
				ConDesignItem conDesignItem = new ConDesignItem
				{
					Version = "2",
					DesignData = designData,
					DesignCode = connItem.DataWs.HeaderData.DesignCode.ToString(),
					CompanyName = "",
					AuthorName = "",
					Created = DateTime.Now,
					LoadTransferType = LoadTransferType.Unspecified,
					Activity = true,
					Priority = false,
					Imported = false
				};
				return conDesignItem;
			}
			throw new InvalidOperationException();
		}

    public string EvaluateExpression(string connectionId, string expression, string argumentsJSON)
    {
      // Guid.Parse throws FormatException for text that is not a GUID; the editor item is cast
      // with as and called directly.
      return (GetConnEditorItem(Guid.Parse(connectionId)) as ConModeler.ConnectionPlugIn.ConnEditorItem).EvaluateExpression(expression, argumentsJSON);
    }

		/// <summary>
		/// Each check yields its own flag or NoActivity, and the five results are ORed; a model
		/// with welds and bolts only gives Welding | Bolting, with the other three contributing
		/// NoActivity.
		/// </summary>
		private static ManufacturingTypes GetManufacturingType(IConnectionModel model)
		{
			// A modification counts only when the model has exactly one beam and it has a
			// stiffener, a plate opening, or a general plate tied to the material with one of the
			// three reduced or from-weld location types.
			bool modificationExists()
			{
				if (model.Beams.Values.Count == 1)
				{
					bool stiffAny = model.Parameters.Values.Any((object p) => p is IStiffenerParam);
					bool hasOpening = model.Parameters.Values.Any((object p) => p is IPlateOpeningParam);
					IEnumerable<IGeneralPlateParam> generalPlateParams = model.Parameters.Values
						.Where((object p) => p is IGeneralPlateParam)
						.Select((object x) => x as IGeneralPlateParam);
					// GetValueOrDefault below turns a null result into false.
					bool? plateModified = generalPlateParams?.Any((IGeneralPlateParam gp) => gp.LocRelatedTo == PlateRelatedTo.Material && (gp.LocType == ConnectionPartType.ReducedPlateStretch || gp.LocType == ConnectionPartType.FromWeld || gp.LocType == ConnectionPartType.ReducedPlateChange));
					return stiffAny || hasOpening || plateModified.GetValueOrDefault();
				}
				return false;
			}

			ManufacturingTypes welding = ((model.Welds.Count > 0) ? ManufacturingTypes.Welding : ManufacturingTypes.NoActivity);
			ManufacturingTypes bolting = (model.AllConnectors.Values.Any((IConnector x) => x is IBolt) ? ManufacturingTypes.Bolting : ManufacturingTypes.NoActivity);
			ManufacturingTypes cutting = (model.Beams.Values.Any((IConnectedBeam b) => b.BeamType == BeamType.Cut) ? ManufacturingTypes.Cutting : ManufacturingTypes.NoActivity);
			// Anchoring needs an anchor grid that has a concrete block; anchor grids without one
			// add nothing.
			ManufacturingTypes anchor = (model.ConnectorGrids.Values.Any(delegate (IFastenerGrid g)
			{
				IAnchorGrid anchorGrid = g as IAnchorGrid;
				return anchorGrid != null && anchorGrid.ConcreteBlock != null;
			}) ? ManufacturingTypes.Anchoring : ManufacturingTypes.NoActivity);
			ManufacturingTypes modification = (modificationExists() ? ManufacturingTypes.Modification : ManufacturingTypes.NoActivity);
			return welding | bolting | cutting | anchor | modification;
		}

		/// <summary>
		/// Guid.Empty picks the first connection in model data (First throws when there are none);
		/// any other id goes straight to SetActualConnItem.
		/// </summary>
		private IConnEditorItem GetConnEditorItem(Guid connectionId)
		{
			ConnectionEditor connEditor = myContainer.Container.Resolve(typeof(IConnectionEditor)) as ConnectionEditor;
			if (connectionId == Guid.Empty)
			{
				ConnData connection = myModel.Data.Connections.Values.First();
				return ConnectionEditorTools.SetActualConnItem(connEditor, connection.Header.ConnectionID, myModel.Data);
			}
			return ConnectionEditorTools.SetActualConnItem(connEditor, connectionId, myModel.Data);
		}

		/// <summary>
		/// Returns an empty string when the connection has no parameters; otherwise it returns only
		/// the dictionary values, as indented camelCase JSON, so the keys are lost.
		/// </summary>
		public string GetConnParamsJson(Guid connectionId)
		{
			if (connectionId == Guid.Empty)
			{
				connectionId = myModel.Data.Connections.First().Value.Header.ConnectionID;
			}
			ConnectionEditor connEditor = myContainer.Container.Resolve(typeof(IConnectionEditor)) as ConnectionEditor;
			ConnEditorItem connectionItem = ConnectionEditorTools.SetActualConnItem(connEditor, connectionId, myModel.Data) as ConnEditorItem;
			string strParam = string.Empty;
			if (connectionItem.DataWs.Parameters != null && connectionItem.DataWs.Parameters.Count > 0)
			{
				JsonSerializerSettings jsonSettings = new JsonSerializerSettings
				{
					ContractResolver = new CamelCasePropertyNamesContractResolver()
				};
				strParam = JsonConvert.SerializeObject(connectionItem.DataWs.Parameters.Values, Formatting.Indented, jsonSettings);
			}
			return strParam;
		}

		/// <summary>
		/// The JSON must be a camelCase array of ParameterData; "OK" is returned whatever
		/// UpdateParameters reports.
		/// </summary>
		public string UpdateParametersJson(Guid connectionId, string json)
		{
			JsonSerializerSettings jsonSettings = new JsonSerializerSettings
			{
				ContractResolver = new CamelCasePropertyNamesContractResolver()
			};
			List<ParameterData> parameters = JsonConvert.DeserializeObject<List<ParameterData>>(json, jsonSettings);
			UpdateParameters(connectionId, parameters);
			return ("OK");
		}

		/// <summary>
		/// The JSON must be a camelCase array of CalcCaseData, applied through the connection-id
		/// overload; its true result is not checked and "OK" is returned.
		/// </summary>
		public string UpdateLoadingFromJson(Guid connectionId, string json)
		{
			JsonSerializerSettings jsonSettings = new JsonSerializerSettings
			{
				ContractResolver = new CamelCasePropertyNamesContractResolver()
			};
			List<CalcCaseData> loading = JsonConvert.DeserializeObject<List<CalcCaseData>>(json, jsonSettings);
			UpdateLoadCases(loading, connectionId);
			return ("OK");
		}

		public bool UpdateParameters(List<ParameterData> parameters)
		{
			return UpdateParameters(Guid.Empty, parameters);
		}

		/// <summary>
		/// Bolt assemblies named in the parameters are added to project data first, using a fresh
		/// cache on each call. The list is then applied to the item through SelfModif and
		/// committed. Last, the item's materials and cross sections are copied into model data by
		/// key: existing keys are overwritten, new ones added and none removed, even when Commit
		/// fails.
		/// </summary>
		private bool UpdateParameters(Guid connectionId, List<ParameterData> parameters)
		{
			if (connectionId == Guid.Empty)
			{
				connectionId = myModel.Data.Connections.First().Value.Header.ConnectionID;
			}
			ConDataContract conData = base.Model.Data;
			ConnectionEditor connEditor = myContainer.Container.Resolve(typeof(IConnectionEditor)) as ConnectionEditor;
			ConnEditorItem connItem = ConnectionEditorTools.SetActualConnItem(connEditor, connectionId, myModel.Data) as ConnEditorItem;
			Dictionary<int, BoltAssemblyData> dictAssembliesCache = new Dictionary<int, BoltAssemblyData>();
			ConProjectTools.AddBoltAssembliesFromParam(parameters, conData, dictAssembliesCache);
			byte[] data = DataSerializer<List<ParameterData>>.WriteBIN(parameters);
			connItem.SelfModif(TaskTableHelper.TransactionID(TaskIdent.DetailEditor, "SetParamToModel"), data);
			bool success = connItem.Commit();
			foreach (KeyValuePair<int, MaterialData> material in connItem.DataWs.Materials)
			{
				base.Model.Data.Material[material.Key] = material.Value;
			}
			foreach (KeyValuePair<int, CrossSectionData> cs in connItem.DataWs.CrossSections)
			{
				base.Model.Data.CrossSection[cs.Key] = cs.Value;
			}
			return success;
		}

		/// <summary>
		/// When GetLoadCases returns null, the JSON text is the literal null.
		/// </summary>
		public string GetConnectionLoadingJSON(Guid connectionId)
		{
			List<CalcCaseData> loadCases = GetLoadCases(connectionId);
			JsonSerializerSettings jsonSettings = new JsonSerializerSettings
			{
				ContractResolver = new CamelCasePropertyNamesContractResolver()
			};
			return JsonConvert.SerializeObject(loadCases, Formatting.Indented, jsonSettings);
		}

		/// <summary>
		/// Guid.Empty considers every connection, and another id only the matching ones. The first
		/// active connection wins; with no active one, a lone connection is used, otherwise null is
		/// returned. Each load effect becomes a case holding its absolute and percentage forces.
		/// When there are none, a zero-force case named LE1 is made up.
		/// </summary>
		public List<CalcCaseData> GetLoadCases(Guid connectionId)
		{
			var connections = base.Model.Data.Connections;
			if (connectionId != Guid.Empty)
			{
				// This narrows the connections considered here to the matching connection.
				// The model itself is not changed. A non-matching id leaves none to consider.
				connections = base.Model.Data.Connections.Where((KeyValuePair<int, ConnData> x) => x.Value.Header.ConnectionID == connectionId).ToDictionary((KeyValuePair<int, ConnData> x) => x.Key, (KeyValuePair<int, ConnData> x) => x.Value);
			}
			// FirstOrDefault on key/value pairs gives a default pair whose Value is null, which is
			// how "no active connection" is detected.
			KeyValuePair<int, ConnData> pair = connections.Where((KeyValuePair<int, ConnData> x) => x.Value.Header.IsActive).FirstOrDefault();
			ConnData connData = null;
			if (pair.Value == null)
			{
				// Example: two connections, neither active, give null; one inactive connection is
				// still used.
				if (connections.Count == 1)
				{
					connData = connections.First().Value;
				}
				if (connData == null)
				{
					return null;
				}
			}
			else
			{
				connData = pair.Value;
			}
			List<CalcCaseData> result = new List<CalcCaseData>();
			foreach (KeyValuePair<int, LoadEffectData> lct in connData.Loads)
			{
				CalcCaseData loadCase = new CalcCaseData
				{
					Id = lct.Value.Id,
					Name = lct.Value.Name,
					CheckEquilibrium = connData.Header.CheckEquilibrium,
					PercentageLoad = connData.Header.PercentageLoad,
					ForcesOnSegments = new List<InternalForceOnSegmentData>(),
					ForcesPercentageOnSegments = new List<InternalForceOnSegmentData>()
				};
				// Each force id is looked up in both dictionaries on its own; an id missing from
				// one is skipped there without error.
				foreach (int intForceID in lct.Value.InternalForces)
				{
					if (connData.Forces.TryGetValue(intForceID, out var intForceFEM))
					{
						InternalForceOnSegmentData forceSegment = new InternalForceOnSegmentData
						{
							BeamSegmentId = intForceFEM.BeamId,
							Position = (InternalForcesPosition)(intForceFEM.IsBegin ? 0 : 1),
							N = intForceFEM.N,
							My = intForceFEM.My,
							Qz = intForceFEM.Vz,
							Mz = intForceFEM.Mz,
							Qy = intForceFEM.Vy,
							Mx = intForceFEM.Mx
						};
						loadCase.ForcesOnSegments.Add(forceSegment);
					}
					if (connData.ForcesPercentage.TryGetValue(intForceID, out var intForcePerFEM))
					{
						InternalForceOnSegmentData forceSegment2 = new InternalForceOnSegmentData
						{
							BeamSegmentId = intForcePerFEM.BeamId,
							Position = (InternalForcesPosition)(intForcePerFEM.IsBegin ? 0 : 1),
							N = intForcePerFEM.N,
							My = intForcePerFEM.My,
							Qz = intForcePerFEM.Vz,
							Mz = intForcePerFEM.Mz,
							Qy = intForcePerFEM.Vy,
							Mx = intForcePerFEM.Mx
						};
						loadCase.ForcesPercentageOnSegments.Add(forceSegment2);
					}
				}
				result.Add(loadCase);
			}
			if (result.Count == 0)
			{
				CalcCaseData loadCase2 = new CalcCaseData
				{
					Id = 1,
					Name = "LE1",
					CheckEquilibrium = connData.Header.CheckEquilibrium,
					PercentageLoad = connData.Header.PercentageLoad,
					ForcesOnSegments = new List<InternalForceOnSegmentData>(),
					ForcesPercentageOnSegments = new List<InternalForceOnSegmentData>()
				};
				foreach (KeyValuePair<int, BeamData> lct2 in connData.Beams)
				{
					InternalForceOnSegmentData forceSegment3 = new InternalForceOnSegmentData
					{
						BeamSegmentId = lct2.Value.Id
					};
					try
					{
						// Position is 1 when PositionOnRefLine equals 0 within 1E-10 and 0
						// otherwise, so 0.0 gives 1 and 0.5 gives 0; any exception falls back to
						// 0.
						forceSegment3.Position = (GALVENO.Extension.IsEqual(lct2.Value.PositionOnRefLine, 0.0, 1E-10) ? 1 : 0);
					}
					catch
					{
						forceSegment3.Position = 0;
					}
					forceSegment3.N = (forceSegment3.My = (forceSegment3.Qz = (forceSegment3.Mz = (forceSegment3.Qy = (forceSegment3.Mx = 0.0)))));
					loadCase2.ForcesOnSegments.Add(forceSegment3);
					// Continuous beams get a second zero record at position 1.
					if (BeamData.IsContinuous(lct2.Value))
					{
						InternalForceOnSegmentData forceSegment4 = new InternalForceOnSegmentData
						{
							BeamSegmentId = lct2.Value.Id,
							Position = (InternalForcesPosition)1
						};
						forceSegment4.N = (forceSegment4.My = (forceSegment4.Qz = (forceSegment4.Mz = (forceSegment4.Qy = (forceSegment4.Mx = 0.0)))));
						loadCase2.ForcesOnSegments.Add(forceSegment4);
					}
					// Percentage records use position 0 for continuous beams, which then get a
					// second one at 1, and position 1 for all others; PositionOnRefLine is not
					// used here.
					InternalForceOnSegmentData forceSegmentPer = new InternalForceOnSegmentData
					{
						BeamSegmentId = lct2.Value.Id,
						Position = (InternalForcesPosition)(BeamData.IsContinuous(lct2.Value) ? 0 : 1)
					};
					forceSegmentPer.N = (forceSegmentPer.My = (forceSegmentPer.Qz = (forceSegmentPer.Mz = (forceSegmentPer.Qy = (forceSegmentPer.Mx = 0.0)))));
					loadCase2.ForcesPercentageOnSegments.Add(forceSegmentPer);
					if (BeamData.IsContinuous(lct2.Value))
					{
						InternalForceOnSegmentData forceSegmentPer2 = new InternalForceOnSegmentData
						{
							BeamSegmentId = lct2.Value.Id,
							Position = (InternalForcesPosition)1
						};
						forceSegmentPer2.N = (forceSegmentPer2.My = (forceSegmentPer2.Qz = (forceSegmentPer2.Mz = (forceSegmentPer2.Qy = (forceSegmentPer2.Mx = 0.0)))));
						loadCase2.ForcesPercentageOnSegments.Add(forceSegmentPer2);
					}
				}
				result.Add(loadCase2);
			}
			return result;
		}

		/// <summary>
		/// Always works on the first connection. Non-null flags are written to its header before
		/// the editor item is set. Each case is then reconciled: in percentage mode the absolute
		/// forces are rebuilt from the percentages, otherwise the percentages are rebuilt from the
		/// forces. The caller's list is changed in place, sent through SelfModif with no Commit,
		/// and true is returned.
		/// </summary>
		public bool UpdateLoadCases(List<CalcCaseData> loading, bool? equilibrium, bool? percentageLoad)
		{
			ConnectionEditor connEditor = myContainer.Container.Resolve(typeof(IConnectionEditor)) as ConnectionEditor;
			ConnData connection = myModel.Data.Connections.Values.First();
			if (equilibrium.HasValue)
			{
				connection.Header.CheckEquilibrium = equilibrium.Value;
			}
			if (percentageLoad.HasValue)
			{
				connection.Header.PercentageLoad = percentageLoad.Value;
			}
			ConnEditorItem editItem = ConnectionEditorTools.SetActualConnItem(connEditor, connection.Header.ConnectionID, myModel.Data) as ConnEditorItem;
			// This is read after SetActualConnItem, so it comes from the editor's actual
			// connection as just set.
			double fy_factor = ConnectionSetupHelper.GetMaterialFyFactor(connEditor.ActualConnection.ConnectionAnalysisSetup, connection.Header);
			foreach (CalcCaseData lct in loading)
			{
				if (connection.Header.PercentageLoad)
				{
					lct.ForcesOnSegments.Clear();
					foreach (InternalForceOnSegmentData forceP in lct.ForcesPercentageOnSegments)
					{
						// Segments whose beam id is not in the connection model are dropped from
						// the rebuilt list.
						if (editItem.ConnectionModel.Beams.TryGetValue(forceP.BeamSegmentId, out var connectedBeam))
						{
							InternalForceOnSegmentData forceGet = AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.CalculatePercentage(forceP, connectedBeam, fy_factor);
							lct.ForcesOnSegments.Add(forceGet);
						}
					}
					// In percentage mode the rebuilt absolute forces are used, and the percentages
					// are left as given.
					continue;
				}
				// When the percentage list is null, that case is passed on with its absolute
				// forces unchanged.
				if (lct.ForcesPercentageOnSegments != null)
				{
					lct.ForcesPercentageOnSegments.Clear();
					foreach (InternalForceOnSegmentData force in lct.ForcesOnSegments)
					{
						if (editItem.ConnectionModel.Beams.TryGetValue(force.BeamSegmentId, out var connectedBeam2))
						{
							InternalForceOnSegmentData forceGet2 = AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.CalculateForce(force, connectedBeam2, fy_factor);
							lct.ForcesPercentageOnSegments.Add(forceGet2);
						}
					}
				}
			}
			byte[] data = DataSerializer<List<CalcCaseData>>.WriteBIN(loading);
			editItem.SelfModif(TaskTableHelper.TransactionID(TaskIdent.DetailEditor, "UpdateLoading"), data);
			return true;
		}

		/// <summary>
		/// Uses the connection whose id matches and falls back to the first connection when none
		/// does. The list is sent as given: header flags are not touched and no percentage
		/// conversion is done. Always returns true.
		/// </summary>
		public bool UpdateLoadCases(List<CalcCaseData> loading, Guid connectionID)
		{
			ConnectionEditor connEditor = myContainer.Container.Resolve(typeof(IConnectionEditor)) as ConnectionEditor;
			ConnData connection = myModel.Data.Connections.Values.First();
			ConnData connection2 = myModel.Data.Connections.Values.FirstOrDefault((ConnData x) => x.Header.ConnectionID == connectionID);
			if (connection2 != null)
			{
				connection = connection2;
			}
			ConnEditorItem editItem = ConnectionEditorTools.SetActualConnItem(connEditor, connection.Header.ConnectionID, myModel.Data) as ConnEditorItem;
			byte[] data = DataSerializer<List<CalcCaseData>>.WriteBIN(loading);
			editItem.SelfModif(TaskTableHelper.TransactionID(TaskIdent.DetailEditor, "UpdateLoading"), data);
			return true;
		}
	}
}

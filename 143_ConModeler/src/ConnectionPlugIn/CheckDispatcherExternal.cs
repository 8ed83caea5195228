/*
 * Runs the connection checks for bolts, preloaded bolts, anchors, welds, concrete blocks and
 * base-plate shear, along with the fatigue checks. It does this by reading solver results for each
 * filtered calculation case and passing them to a check calculator or to FatigueHelper. The
 * constructor captures the model, the FEM item and the setup. SetResultsProperty must run before
 * any check method, because the load-data builders read calcCasesFiltered, resultData and
 * newSolverManager. Before each read, the analysis model's Directory is pointed at the folder of
 * that case's path in nasPaths and SolverStatus is tested, so each read comes from whichever
 * directory was set last. The fatigue methods take the first case key as the reference and
 * evaluate every later case as a difference from it.
 */
using AnalysisModel;
using AnalysisModelCreatorConnection;
using GALVENO.Analysis;
using CI.Common;
using CI.CrossSection.GeometryOperations;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.GiCL2D;
using CI.Math;
using CI.Material;
using GALVENO.Results;
using GALVENO.Results.Presenter;
using GALVENO.Services.Common;
using GALVENO.Services.Setup.Steel.ECEN;
using GALVENO.StructModel.Structure;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Message;
using SyneLin.WsLibCssService;
using SyneLin.WsServices.Message;
using SyneLin.WsServices.Message.Messages.DocumentService;
using SyneLin.WsBasicTypes;
using SyneLin.ConnectionCalculator;
using SyneLin.ConnectionCalculator.CrtBlockSupportAreas;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.ConnectionPresenter.Core.Model;
using SyneLin.ResultsConnection;
using PrideZa.Api.ConIdea.Rendering.DrawingModel;
using PrideZa.ConDesignProposer.Common;
using PrideZa.ConDesignProposer.Common.DTO;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionBasicTypes.Results;
using PrideZa.Diagnostics;
using PrideZa.FemSolverAbstraction;
using PrideZa.ReportTools;
using PrideZa.Translation;
using PrideZa.Translation.Contract;
using ResultsStorage;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Media.Media3D;
using System.Xml;
using SyneLin.WsCommon;
using GALVENO.Services.Helpers.Results.ResC3;
using PrideZa.ConDesignProposer.Common.Connection;
using IPlate = SyneLin.Connections.Model.IPlate;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = CI.Geometry3D.Vector3D;

namespace ConModeler.ConnectionPlugIn
{
	public partial class CheckDispatcherExternal
	{
		/// <summary>
		/// Result file paths keyed by calculation case id, read from the FEM item once in the
		/// constructor. Only the directory part of each path is used, to point the analysis model
		/// at that case's results. The load-data builders here skip any case that has no entry.
		/// </summary>
		private IDictionary<int, string> nasPaths;

		/// <summary>
		/// Analysis model captured from the FEM item at construction. Its Directory is reassigned
		/// for every case read, so what a reader returns depends on the most recent assignment, not
		/// on the case being looped over elsewhere.
		/// </summary>
		private IAnalysisModel analysisModel;

		/// <summary>
		/// Setup passed unchanged to every calculator call. It also decides whether
		/// SetCheckResultsWelds runs at all, through its weld evaluation mode.
		/// </summary>
		private IConnectionSetup connectionAnalysisSetup;
    private ConnectionHeaderData connectionHeaderData;

    /// <summary>
    /// Shared result container filled by the non-fatigue check methods. Its CodeType switches on
    /// the extra EN anchor data and the DIN leg size override.
    /// </summary>
    private CheckResultsData checkData;

		/// <summary>
		/// Set only by SetResultsProperty. It supplies the mesh result provider used for bolt
		/// forces and the readers for weld stresses and weld criteria.
		/// </summary>
		private ISolverResultManager newSolverManager;

		/// <summary>
		/// Result settings and values shared by every read in this class. GetBoltMemberForces
		/// clears and refills its selection and values, so a later reader sees the state left by
		/// that call.
		/// </summary>
		private IResultsData resultData;

		private ConnectionDataContract connectionWsData;

		private IConnectionModel connectionModel;
		/// <summary>
		/// Cases to check, keyed by case id. The order of Keys decides which case the fatigue
		/// methods treat as the reference: index 0 is the reference and the rest are compared with
		/// it.
		/// </summary>
		private IDictionary<int, ConnectionCalcCase> calcCasesFiltered;

		private IConItemFEM conItemFEM;
		private IConItemChecks conItemChecks; 
		private IConItemModel conItemModel; 
		private IConnItemPersitence connItemPersitence;

    public IAnalysisModel AnalysisModelStiffness { get; set; }

    /// <summary>
    /// When this is eFatigue, the three fatigue methods run and GroupSortedItems selects the
    /// governing weld result by equivalent stress. Any other value makes the fatigue methods return
    /// at once and makes grouping use the unity check.
    /// </summary>
    public ConnectionHeaderData.AnalysisCheckType AnalysisCheck { get; set; }

    /// <summary>
    /// Only stores collaborators; no results are read here. nasPaths and analysisModel are copied
    /// from conItemFEM at this point, and AiscSubcode is taken from the header's design subcode.
    /// </summary>
    public CheckDispatcherExternal(IConnectionModel connectionModel, IConItemFEM conItemFEM, IConnectionSetup ConnectionAnalysisSetup, ConnectionHeaderData connectionHeaderData, CheckResultsData checkData, IConItemChecks conItemChecks, IConItemModel conItemModel, IConnItemPersitence connItemPersitence)
		{
			nasPaths = conItemFEM.NasPaths;
			this.connectionModel = connectionModel;
			this.conItemFEM = conItemFEM;
			this.conItemChecks = conItemChecks;
			this.conItemModel = conItemModel;
			this.connItemPersitence = connItemPersitence;
			analysisModel = conItemFEM.AnalysisModel;
			connectionAnalysisSetup = ConnectionAnalysisSetup;
			this.connectionHeaderData = connectionHeaderData;
			this.checkData = checkData;
			AiscSubcode = connectionHeaderData.DesignSubcode;
		}

		/// <summary>
		/// Must be called before any check or load-data method. Until then the filtered cases,
		/// result data and solver manager are null, and every builder dereferences them.
		/// </summary>
		public void SetResultsProperty(ISolverResultManager newSolverManager, IResultsData resultData, ConnectionDataContract connectionWsData, IDictionary<int, ConnectionCalcCase> calcCasesFiltered)
		{
			this.newSolverManager = newSolverManager;
			this.resultData = resultData;
			this.connectionWsData = connectionWsData;
			this.calcCasesFiltered = calcCasesFiltered;
		}

		/// <summary>
		/// Builds foundation load data for all valid cases, the bolt local systems and the anchor
		/// grids, then runs the concrete block check. The results replace the contents of
		/// checkData.ConcreteBlocks as typed copies. The new dictionary created first only
		/// guarantees a non-null target, because CopyDataProperties clears it again before filling
		/// it.
		/// </summary>
		public void SetCheckResultsConcreteBlock(ICheckCalculator connectionChecker, IUnitConverterWrapper unitConverter)
		{
			checkData.ConcreteBlocks = new Dictionary<int, ConcreteBlockCheckResData>();
			ConnectorLoadData connectorLoadData = CreateLoadDataFondation();
			ConnectorData connectorData = new ConnectorData();
			connectorData.BoltsLCS = GetBoltsLCS(connectionModel, analysisModel);
			connectorData.AnchorGrids = AnchorsConnectorGrids(connectionModel);
			IDictionary<int, IBaseCheckResData> source = connectionChecker.CheckConcreteBlocks(connectorData, connectorLoadData, connectionAnalysisSetup, unitConverter);
			CopyDataProperties(checkData.ConcreteBlocks, source);
		}

		/// <summary>
		/// Same flow as the concrete block check, but the connector data carries only anchor grids
		/// and no bolt local systems. The results replace checkData.BasePlateShear.
		/// </summary>
		public void SetCheckResultsBasePlateShear(ICheckCalculator connectionChecker, IUnitConverterWrapper unitConverter)
		{
			checkData.BasePlateShear = new Dictionary<int, BasePlateShearCheckResData>();
			ConnectorLoadData connectorLoadData = CreateLoadDataFondation();
			ConnectorData connectorData = new ConnectorData();
			connectorData.AnchorGrids = AnchorsConnectorGrids(connectionModel);
			IDictionary<int, IBaseCheckResData> source = connectionChecker.CheckBasePlateShear(connectorData, connectorLoadData, connectionAnalysisSetup, unitConverter);
			CopyDataProperties(checkData.BasePlateShear, source);
		}

		/// <summary>
		/// Regroups the foundation normal force resultants from case-then-block order into
		/// block-then-case order, giving result[blockId][caseId]. For example, if case 1 has blocks
		/// 10 and 11 and case 2 has block 10, the result is {10:{1:N,2:N}, 11:{1:N}}. Each call
		/// rebuilds the whole foundation load data, so every case's results are read again.
		/// </summary>
		internal IDictionary<int, IDictionary<int, double>> FondationdSumaForces()
		{
			Dictionary<int, IDictionary<int, double>> dictionary = new Dictionary<int, IDictionary<int, double>>();
			foreach (KeyValuePair<int, ConcreteBlocksStressData> concreteBlocksStressDataLoadCase in CreateLoadDataFondation().ConcreteBlocksStressDataLoadCases)
			{
				foreach (KeyValuePair<int, ConcreteBlockStressData> concreteBlocksStressData in concreteBlocksStressDataLoadCase.Value)
				{
					double normalForceResultant = concreteBlocksStressData.Value.NormalForceResultant;
					int key = concreteBlocksStressData.Key;
					int key2 = concreteBlocksStressDataLoadCase.Key;
					// The inner map for a block is created the first time that block id appears in
					// any case.
					if (!dictionary.TryGetValue(key, out var value))
					{
						value = new Dictionary<int, double>();
						dictionary.Add(key, value);
					}
					value.Add(key2, normalForceResultant);
				}
			}
			return dictionary;
		}

		/// <summary>
		/// Runs only when welds are evaluated by plastic redistribution; in any other mode
		/// checkData.Welds is left as it was. The strength results are grouped into checkData.Welds
		/// first, because the detailing check afterwards reads that grouped map.
		/// </summary>
		public void SetCheckResultsWelds(ICheckCalculator connectionChecker, IUnitConverterWrapper unitConverter)
		{
			if (connectionAnalysisSetup.WeldEvaluationData == WeldEvaluation.ePlasticRedistribution)
			{
				WeldLoadData weldLoadData = CreateWeldLoadData();
				WeldStructData weldStructData = CreateWeldStructData();
				weldStructData.WeldLengths = GetWeldLengths();
				IDictionary<int, IBaseCheckResData> source = connectionChecker.CheckWelds(weldStructData, weldLoadData, connectionAnalysisSetup, unitConverter);
				WeldCheckResultsGroup(weldStructData, source, checkData.Welds);
				// The from/select is an identity projection. ToDictionary only retypes the grouped
				// WeldCheckResData values as IBaseCheckResData under the same keys, which is the
				// form the detailing check takes.
				connectionChecker.CheckWeldsDetailing(weldStructData, (from b in checkData.Welds
				select b).ToDictionary<KeyValuePair<int, WeldCheckResData>, int, IBaseCheckResData>((KeyValuePair<int, WeldCheckResData> b) => b.Key, (KeyValuePair<int, WeldCheckResData> b) => b.Value), connectionAnalysisSetup, unitConverter);
			}
		}

		/// <summary>
		/// Gives each weld on a hollow or tube beam the summed length of all collectible welds on
		/// that beam. For example, welds of 100, 100 and 50 on one tube each map to 250. Welds on
		/// other beams, and welds that CanCollect rejects, are absent from the result.
		/// </summary>
		private IDictionary<IOpenWeld, double> GetWeldLengths()
		{
			IDictionary<IWeld, IConnectedBeam> weldBeamPairs = ConModeler.ConnectionPlugIn.Service.Tools.ConnectionModelHelper.GetWeldBeamPairs(connectionModel);
			Dictionary<IConnectedBeam, IList<IWeld>> hollowBeamWelds = new Dictionary<IConnectedBeam, IList<IWeld>>();
			foreach (IConnectedBeam beam in weldBeamPairs.Values.Distinct())
			{
				if (beam.IsHollowSection() || beam.IsTube())
				{
					// The weld list for a beam keeps only welds mapped to that beam that the check
					// item reports as collectible. The full weld-beam map is passed along for that
					// decision.
					hollowBeamWelds.Add(beam, weldBeamPairs.Keys.ToList().FindAll((IWeld w) => weldBeamPairs[w] == beam && conItemChecks.CanCollect(w, weldBeamPairs)));
				}
			}
			Dictionary<IOpenWeld, double> weldLengths = new Dictionary<IOpenWeld, double>();
			foreach (KeyValuePair<IConnectedBeam, IList<IWeld>> beamWelds in hollowBeamWelds)
			{
				double totalLength = beamWelds.Value.Select((IWeld w) => GeomOperation.GetLength(w.Geometry.Line1)).Sum();
				foreach (IWeld weld in beamWelds.Value)
				{
					// If two welds yield equal open-weld keys, the first total stored is kept and
					// the later one is ignored, instead of Add throwing.
					if (!weldLengths.TryGetValue(weld.ToOpenWeld(), out var _))
					{
						weldLengths.Add(weld.ToOpenWeld(), totalLength);
					}
				}
			}
			return weldLengths;
		}

		/// <summary>
		/// Fatigue check for bolts and anchors. Bolt forces are read once in the reference case,
		/// the first key. Then, for each later case that has a path and a valid solver status, the
		/// force difference from the reference is checked. The method returns without any work when
		/// the check type is not fatigue, when there are no cases, or when the reference case has
		/// no path.
		/// </summary>
		public void SetCheckFatigueBolts(CheckResultsData resData, IUnitConverterWrapper unitConverter)
		{
			if (AnalysisCheck != ConnectionHeaderData.AnalysisCheckType.eFatigue)
			{
				return;
			}
			List<int> caseIds = calcCasesFiltered.Keys.ToList();
			if (caseIds.Count <= 0 || !nasPaths.TryGetValue(caseIds[0], out string referencePath))
			{
				return;
			}
			// Directory must point at the reference case folder before GetBoltMemberForces,
			// because that read uses whatever folder is currently set.
			conItemFEM.AnalysisModel.Directory = Path.GetDirectoryName(referencePath);
			BoltInternalForces boltMemberForces = GetBoltMemberForces(conItemFEM.AnalysisModel);
			// The loop starts at 1 because index 0 is the reference case, which is never checked
			// against itself.
			for (int i = 1; i < caseIds.Count; i++)
			{
				int key = caseIds[i];
				string name = calcCasesFiltered[key].Name;
				if (nasPaths.TryGetValue(key, out string casePath))
				{
					conItemFEM.AnalysisModel.Directory = Path.GetDirectoryName(casePath);
					if (conItemFEM.AnalysisModel.SolverStatus(out ISolverStatus _))
					{
						// The current case forces are passed first and the reference forces
						// second. The same difference feeds both the bolt and the anchor rows for
						// this case.
						BoltInternalForces boltForcesDif = FatigueHelper.Subtract(GetBoltMemberForces(conItemFEM.AnalysisModel), boltMemberForces);
						BoltsFat(boltForcesDif, connectionModel, resData, name, key);
						AnchorsFat(boltForcesDif, connectionModel, resData, name, key);
					}
				}
			}
		}

		/// <summary>
		/// For each bolt that has difference forces, normal stress is the largest N over its shear
		/// planes divided by the tensile area. Shear stress is the largest resultant sqrt(Qy²+Qz²)
		/// divided by the shear area. Across cases, the row with the larger absolute normal stress
		/// is kept. For example, a maximum N of 24500 on a tensile area of 245 gives a normal
		/// stress of 100.
		/// </summary>
		private void BoltsFat(BoltInternalForces boltForcesDif, IConnectionModel connectionModel, CheckResultsData resData, string loadCaseName, int loadCaseId)
		{
			foreach (IBoltGrid boltGrid in connectionModel.ConnectorGrids.Values.OfType<IBoltGrid>())
			{
				foreach (IConnector fastener in boltGrid.Fasteners)
				{
					// Bolts that have no entry in the difference forces produce no fatigue row and
					// no placeholder.
					if (!boltForcesDif.BoltsForces.TryGetValue(fastener.UniqueId, out BoltInternalForcesShearPlanes shearPlaneForces))
					{
						continue;
					}
					FatigueBoltCheckResData fatigueBoltCheckResData = new FatigueBoltCheckResData();
					fatigueBoltCheckResData.Name = $"{ConnectionBasicConstants.BoltLabel}{fastener.UniqueId.MaskNodeId()}";
					fatigueBoltCheckResData.BoltAssemblyName = fastener.Properties.BoltAssemblyName;
					fatigueBoltCheckResData.LoadCase = loadCaseName;
					fatigueBoltCheckResData.LoadCaseId = loadCaseId;
					// Max is taken on signed N. It therefore picks the largest tension, or the
					// smallest compression when every plane is compressed.
					double normalStress = shearPlaneForces.Max((IInternalForce b) => b.N) / fastener.Properties.ConnectorTensileArea;
					double shearForce = shearPlaneForces.Max((IInternalForce b) => Math.Sqrt(b.Qy * b.Qy + b.Qz * b.Qz));
					// The tensile area is used for shear when the grid's shear plane passes
					// through the thread, and the gross area otherwise.
					double shearArea = (boltGrid.ShearPlaneThread ? fastener.Properties.ConnectorTensileArea : fastener.Properties.ConnectorGrossArea);
					double shearStress = shearForce / shearArea;
					fatigueBoltCheckResData.NormalStress = normalStress;
					fatigueBoltCheckResData.ShearStress = shearStress;
					// Both limits from FatigueHelper are divided by the same areas as the acting
					// forces, so each comparison below is between stresses.
					double shearStressLimit = FatigueHelper.GetShearLimit(fastener.UniqueId, conItemFEM.AnalysisModel) / shearArea;
					double tensionLimit = FatigueHelper.GetTensionLimit(fastener.UniqueId, conItemFEM.AnalysisModel);
					double normalStressLimit = tensionLimit / fastener.Properties.ConnectorTensileArea;
					// Both comparisons are strict, so a stress exactly equal to its limit fails
					// the fatigue check.
					bool normalWithinLimit = fatigueBoltCheckResData.NormalStress < normalStressLimit;
					bool shearWithinLimit = fatigueBoltCheckResData.ShearStress < shearStressLimit;
					fatigueBoltCheckResData.LimitCheckStatus = normalWithinLimit && shearWithinLimit;
					// A bolt seen in an earlier case is overwritten only when the new absolute
					// normal stress is larger; shear stress plays no part in that choice. The
					// continue means the placeholder below is added only once per bolt, which
					// avoids a duplicate-key Add.
					if (resData.FatigueBoltChecks.TryGetValue(fastener.UniqueId, out var storedRow))
					{
						if (Math.Abs(storedRow.NormalStress) < Math.Abs(fatigueBoltCheckResData.NormalStress))
						{
							BaseCheckResData.Copy(fatigueBoltCheckResData, storedRow);
						}
						continue;
					}
					resData.FatigueBoltChecks.Add(fastener.UniqueId, fatigueBoltCheckResData);
					// The first time a bolt appears, a passing placeholder is added to PreBolts
					// for category-B slip grids and to Bolts otherwise. Add throws if that id is
					// already present in the chosen map.
					if (boltGrid.ApplyInteractionBolt == BoltShearType.ETwoBearingOneSlipCategoryB)
					{
						resData.PreBolts.Add(fastener.UniqueId, new BoltCheckResData
						{
							CheckStatus = true
						});
					}
					else
					{
						resData.Bolts.Add(fastener.UniqueId, new BoltCheckResData
						{
							CheckStatus = true
						});
					}
				}
			}
		}

		/// <summary>
		/// Same calculation as BoltsFat, applied to fasteners of anchor grids. Rows are named with
		/// the anchor label and stored in FatigueAnchorChecks, and a passing placeholder with
		/// Detailing set goes into BoltsAnchor the first time each anchor appears.
		/// </summary>
		private void AnchorsFat(BoltInternalForces boltForcesDif, IConnectionModel connectionModel, CheckResultsData resData, string loadCaseName, int loadCaseId)
		{
			foreach (IAnchorGrid anchorGrid in connectionModel.ConnectorGrids.Values.OfType<IAnchorGrid>())
			{
				foreach (IConnector fastener in anchorGrid.Fasteners)
				{
					if (!boltForcesDif.BoltsForces.TryGetValue(fastener.UniqueId, out BoltInternalForcesShearPlanes shearPlaneForces))
					{
						continue;
					}
					FatigueBoltCheckResData fatigueBoltCheckResData = new FatigueBoltCheckResData();
					fatigueBoltCheckResData.Name = $"{ConnectionBasicConstants.AnchorLabel}{fastener.UniqueId.MaskNodeId()}";
					fatigueBoltCheckResData.BoltAssemblyName = fastener.Properties.BoltAssemblyName;
					fatigueBoltCheckResData.LoadCase = loadCaseName;
					fatigueBoltCheckResData.LoadCaseId = loadCaseId;
					double normalStress = shearPlaneForces.Max((IInternalForce b) => b.N) / fastener.Properties.ConnectorTensileArea;
					double shearForce = shearPlaneForces.Max((IInternalForce b) => Math.Sqrt(b.Qy * b.Qy + b.Qz * b.Qz));
					double shearArea = (anchorGrid.ShearPlaneThread ? fastener.Properties.ConnectorTensileArea : fastener.Properties.ConnectorGrossArea);
					double shearStress = shearForce / shearArea;
					fatigueBoltCheckResData.NormalStress = normalStress;
					fatigueBoltCheckResData.ShearStress = shearStress;
					double shearStressLimit = FatigueHelper.GetShearLimit(fastener.UniqueId, conItemFEM.AnalysisModel) / shearArea;
					double tensionLimit = FatigueHelper.GetTensionLimit(fastener.UniqueId, conItemFEM.AnalysisModel);
					double normalStressLimit = tensionLimit / fastener.Properties.ConnectorTensileArea;
					bool normalWithinLimit = fatigueBoltCheckResData.NormalStress < normalStressLimit;
					bool shearWithinLimit = fatigueBoltCheckResData.ShearStress < shearStressLimit;
					fatigueBoltCheckResData.LimitCheckStatus = normalWithinLimit && shearWithinLimit;
					// As for bolts, the governing row across cases is the one with the largest
					// absolute normal stress, and only the first sighting adds to BoltsAnchor.
					if (resData.FatigueAnchorChecks.TryGetValue(fastener.UniqueId, out var storedRow))
					{
						if (Math.Abs(storedRow.NormalStress) < Math.Abs(fatigueBoltCheckResData.NormalStress))
						{
							BaseCheckResData.Copy(fatigueBoltCheckResData, storedRow);
						}
						continue;
					}
					resData.FatigueAnchorChecks.Add(fastener.UniqueId, fatigueBoltCheckResData);
					resData.BoltsAnchor.Add(fastener.UniqueId, new BoltCheckResData
					{
						CheckStatus = true,
						Detailing = true
					});
				}
			}
		}

		/// <summary>
		/// Fatigue check for welds. Weld stresses are read for the reference case. For each later
		/// valid case, that case's stresses minus the reference are checked, the limits come from
		/// the same case's criteria, and the results are grouped into resData.FatigueWelds.
		/// WeldCheckResultsGroup clears its target, so after the loop FatigueWelds holds the
		/// grouping of the last case that passed the status test.
		/// </summary>
		public void SetCheckFatigueWelds(CheckResultsData resData, IUnitConverterWrapper unitConverter)
		{
			if (AnalysisCheck != ConnectionHeaderData.AnalysisCheckType.eFatigue)
			{
				return;
			}
			List<int> caseIds = calcCasesFiltered.Keys.ToList();
			if (caseIds.Count <= 0)
			{
				return;
			}
			// The weld structure data depends only on the model, so it is built once and reused
			// for every case.
			WeldStructData weldStructData = CreateWeldStructData();
			// resultPath is reused as the out variable inside the loop. It is read before each use, so
			// the reference path is not needed after this point.
			if (nasPaths.TryGetValue(caseIds[0], out string resultPath))
			{
				conItemFEM.AnalysisModel.Directory = Path.GetDirectoryName(resultPath);
				IDictionary<int, IDictionary<int, float[]>> referenceWeldStresses = ReadWeldStresses(conItemFEM.AnalysisModel, connectionModel);
				for (int i = 1; i < caseIds.Count; i++)
				{
					int key = caseIds[i];
					string name = calcCasesFiltered[key].Name;
					if (nasPaths.TryGetValue(key, out resultPath))
					{
						conItemFEM.AnalysisModel.Directory = Path.GetDirectoryName(resultPath);
						if (conItemFEM.AnalysisModel.SolverStatus(out ISolverStatus _))
						{
							IDictionary<int, IDictionary<int, float[]>> caseWeldStresses = ReadWeldStresses(conItemFEM.AnalysisModel, connectionModel);
							// Criteria are read from the current case as they are, without
							// subtracting the reference; only the stresses are differenced.
							IDictionary<int, IDictionary<int, float[]>> analysisModelWeldResultValueCriterions = ReadWeldCriteria(conItemFEM.AnalysisModel, connectionModel);
							IDictionary<int, IDictionary<int, float[]>> inCase = FatigueHelper.Subtract(caseWeldStresses, referenceWeldStresses);
							IDictionary<int, IBaseCheckResData> weldCheckResults = FatigueHelper.CheckWelds(weldStructData, inCase, connectionAnalysisSetup, name, key, unitConverter);
							FatigueHelper.CheckLimits(weldCheckResults, analysisModelWeldResultValueCriterions);
							WeldCheckResultsGroup(weldStructData, weldCheckResults, resData.FatigueWelds);
						}
					}
				}
			}
		}

		/// <summary>
		/// Nominal-stress fatigue check on section lines across welds and work planes. It builds
		/// reference stress nodes for the first case, weld section lines (ordinary and uncoiled,
		/// merged into one map) and work-plane section lines. Then, for each later case, it
		/// computes actual stress nodes, applies the stress difference and checks weld sections
		/// before plane sections.
		/// </summary>
		public void SetCheckFatigue(CheckResultsData resData, IUnitConverterWrapper unitConverter)
		{
			if (AnalysisCheck != ConnectionHeaderData.AnalysisCheckType.eFatigue)
			{
				return;
			}
			FatigueHelper fatigueHelper = new FatigueHelper(conItemFEM, calcCasesFiltered);
			List<int> caseIds = calcCasesFiltered.Keys.ToList();
			if (caseIds.Count <= 0)
			{
				return;
			}
			IDictionary<int, FatigueStressPlate> referenceFatigueStressNodes = fatigueHelper.FatigueStressNodes(caseIds[0], connectionModel);
			// Both weld section line sets use the persisted setup's fatigue section offset, while
			// the work-plane lines use none.
			IDictionary<int, IList<FatigueSectionLine>> sectionLines = fatigueHelper.SectionLinesWelds(connectionModel, connItemPersitence.ConnectionAnalysisSetup.FatigueSectionOffset);
			IDictionary<int, IList<FatigueSectionLine>> sourceD = fatigueHelper.SectionLinesWeldsUncoiled(connectionModel, connItemPersitence.ConnectionAnalysisSetup.FatigueSectionOffset);
			IDictionary<int, IList<FatigueSectionLine>> planeSectionLines = fatigueHelper.SectionLinesPlanes(connectionModel);
			// Uncoiled weld lines are added into the same map. Add throws if an id already has
			// ordinary section lines.
			foreach (KeyValuePair<int, IList<FatigueSectionLine>> uncoiledLines in sourceD)
			{
				sectionLines.Add(uncoiledLines);
			}
			for (int i = 1; i < caseIds.Count; i++)
			{
				IDictionary<int, FatigueStressPlate> actualFatigueStressNodes = fatigueHelper.FatigueStressNodes(caseIds[i], connectionModel);
				// No return value is used. The checks below therefore work with whatever state
				// this call leaves in the actual and reference node maps.
				fatigueHelper.StressDifference(actualFatigueStressNodes, referenceFatigueStressNodes);
				FatigueCalculationData weldCalculationData = new FatigueCalculationData
				{
					FatigueHelper = fatigueHelper,
					ReferenceFatigueStressNodes = referenceFatigueStressNodes,
					ActualFatigueStressNodes = actualFatigueStressNodes,
					SectionLines = sectionLines
				};
				// Weld sections are written before plane sections because plane ids continue from
				// the largest id already in FatigueChecks.
				SetCheckFatigueWeldSections(resData.FatigueChecks, weldCalculationData, caseIds[i]);
				FatigueCalculationData planeCalculationData = new FatigueCalculationData
				{
					FatigueHelper = fatigueHelper,
					ReferenceFatigueStressNodes = referenceFatigueStressNodes,
					ActualFatigueStressNodes = actualFatigueStressNodes,
					SectionLines = planeSectionLines
				};
				SetCheckFatigueSections(resData.FatigueSectionsChecks, resData.FatigueChecks, planeCalculationData, caseIds[i]);
			}
		}

		/// <summary>
		/// For each work plane with section lines, each section gets nominal stresses, top and
		/// bottom tensors (plus second values), a point diagram and a summed length. The face with
		/// the larger absolute SigmaY governs. Per plate, only the section with the largest
		/// absolute normal stress is stored.
		/// </summary>
		private void SetCheckFatigueSections(IDictionary<int, FatigueCheckResData> fatigueChecks, IDictionary<int, FatigueCheckResData> fatigueChecksPrev, FatigueCalculationData fatigueCalculationData, int calcId)
		{
			// Ids continue after the fatigue weld checks. If those reach 12, plane ids start at
			// 13; with no weld checks they start at 0. An id is consumed for every section,
			// including ones later discarded, so stored ids can have gaps.
			int nextId = (fatigueChecksPrev.Any() ? (fatigueChecksPrev.Values.Max((FatigueCheckResData b) => b.Id) + 1) : 0);
			foreach (KeyValuePair<int, IWorkPlane> workPlane in connectionModel.WorkPlanes)
			{
				// The best-per-plate map is reset for each work plane, so one plate can contribute
				// one row per work plane.
				Dictionary<int, FatigueCheckResData> bestPerPlate = new Dictionary<int, FatigueCheckResData>();
				if (!fatigueCalculationData.SectionLines.TryGetValue(workPlane.Value.UniqueId, out IList<FatigueSectionLine> workPlaneSections))
				{
					continue;
				}
				foreach (FatigueSectionLine section in workPlaneSections)
				{
					// The plate for the row's name and yield strength is the one on the section's
					// first line.
					IPlate plate = connectionModel.AllPlates[section.SectionLines.FirstOrDefault().Item1];
					IDictionary<ISegment3D, FatigueStress> nominalStresses = fatigueCalculationData.FatigueHelper.NominalStress(fatigueCalculationData.ActualFatigueStressNodes, section.SectionLines, connectionModel);
					Tensor upTensor = fatigueCalculationData.FatigueHelper.NominalStressValueUp(nominalStresses);
					Tensor downTensor = fatigueCalculationData.FatigueHelper.NominalStressValueDn(nominalStresses);
					Tensor secondUpTensor = fatigueCalculationData.FatigueHelper.NominalStressValueUp2(nominalStresses);
					Tensor secondDownTensor = fatigueCalculationData.FatigueHelper.NominalStressValueDn2(nominalStresses);
					List<List<Point3D>> diagram = new List<List<Point3D>>();
					List<int> plateIds = new List<int>();
					double sectionLength = 0.0;
					foreach (Tuple<int, IPolyLine3D> sectionLine in section.SectionLines)
					{
						List<Point3D> sectionPoints = fatigueCalculationData.FatigueHelper.SectionLineToPoints(sectionLine.Item2);
						diagram.Add(sectionPoints);
						plateIds.Add(sectionLine.Item1);
						sectionLength += GeomOperation.GetLength(sectionLine.Item2);
					}
					FatigueCheckResData sectionCheck = new FatigueCheckResData
					{
						Id = nextId++,
						PlateUID = plateIds,
						LoadCaseId = calcId,
						LoadCase = calcCasesFiltered[calcId].Name,
						PlateName = ConModeler.ConnectionPlugIn.Service.Tools.ConnectionModelHelper.GetPlateName(plate, connectionModel),
						Length = sectionLength,
						Name = workPlane.Value.Name,
						SectionLine = diagram
					};
					double plateFyAnalysisModel = FatigueHelper.GetPlateFyAnalysisModel(plate, conItemFEM.AnalysisModel);
					// A tie in absolute SigmaY selects the bottom face.
					if (Math.Abs(upTensor.SigmaY) > Math.Abs(downTensor.SigmaY))
					{
						sectionCheck.NormalStress = upTensor.SigmaY;
						sectionCheck.ShearStress = upTensor.TauXY;
						fatigueCalculationData.FatigueHelper.NormalStressDiagramUpx(nominalStresses, sectionCheck.StressDiagram);
						fatigueCalculationData.FatigueHelper.ShearStressDiagramUpx(nominalStresses, sectionCheck.StressDiagramTau);
						sectionCheck.NormalStress2 = secondUpTensor.SigmaY;
						sectionCheck.ShearStress2 = secondUpTensor.TauXY;
						double upFaceEquivalentStress = VonMissesStressValue(upTensor);
						// The von Mises value of the chosen face is compared with the plate yield
						// strength from the analysis model; equality passes.
						sectionCheck.LimitCheckStatus = upFaceEquivalentStress <= plateFyAnalysisModel;
					}
					else
					{
						sectionCheck.NormalStress = downTensor.SigmaY;
						sectionCheck.ShearStress = downTensor.TauXY;
						fatigueCalculationData.FatigueHelper.NormalStressDiagramDnx(nominalStresses, sectionCheck.StressDiagram);
						fatigueCalculationData.FatigueHelper.ShearStressDiagramDnx(nominalStresses, sectionCheck.StressDiagramTau);
						sectionCheck.NormalStress2 = secondDownTensor.SigmaY;
						sectionCheck.ShearStress2 = secondDownTensor.TauXY;
						double downFaceEquivalentStress = VonMissesStressValue(downTensor);
						sectionCheck.LimitCheckStatus = downFaceEquivalentStress <= plateFyAnalysisModel;
					}
					// The lookup key is the first PlateUID entry, which is the plate id of the
					// section's first line. A stronger later section is copied into the stored
					// row.
					if (bestPerPlate.TryGetValue(sectionCheck.PlateUID.FirstOrDefault(), out var storedCheck))
					{
						if (Math.Abs(storedCheck.NormalStress) < Math.Abs(sectionCheck.NormalStress))
						{
							FatigueCheckResData.Copy(sectionCheck, storedCheck);
						}
					}
					else
					{
						bestPerPlate.Add(plate.UniqueId, sectionCheck);
					}
				}
				foreach (KeyValuePair<int, FatigueCheckResData> bestCheck in bestPerPlate)
				{
					// Rows are keyed by their Id, which is unique because nextId only increases.
					fatigueChecks.Add(bestCheck.Value.Id, bestCheck.Value);
				}
			}
		}

		/// <summary>
		/// Plane-stress equivalent stress sqrt(σx² − σx·σy + σy² + 3τ²). For example, σx = 100, σy
		/// = 0 and τ = 50 give sqrt(10000 + 7500) ≈ 132.3.
		/// </summary>
		private double VonMissesStressValue(Tensor sv)
		{
			return Math.Sqrt(Math.Pow(sv.SigmaX, 2.0) - sv.SigmaX * sv.SigmaY + Math.Pow(sv.SigmaY, 2.0) + 3.0 * Math.Pow(sv.TauXY, 2.0));
		}

		/// <summary>
		/// For each weld without the additional-weld flag that has section lines, a row is built
		/// per section exactly as for plates. Per referenced id, only the section with the largest
		/// absolute normal stress is kept. Ids start at 1 on an empty map, or at the largest
		/// existing key plus 1.
		/// </summary>
		private void SetCheckFatigueWeldSections(IDictionary<int, FatigueCheckResData> fatigueChecks, FatigueCalculationData fatigueCalculationData, int calcId)
		{
			int nextId = 1;
			if (fatigueChecks.Any())
			{
				nextId = fatigueChecks.Keys.Max() + 1;
			}
			foreach (KeyValuePair<int, IWeld> weld in connectionModel.Welds)
			{
				// HasFlag also skips weld types that combine the additional-weld flag with others,
				// unlike the exact equality used in CreateWeldStructData.
				if (weld.Value.WeldType.HasFlag(WeldTypeCode.eWS6AdditionalWeld))
				{
					continue;
				}
				Dictionary<int, FatigueCheckResData> bestPerReference = new Dictionary<int, FatigueCheckResData>();
				if (!fatigueCalculationData.SectionLines.TryGetValue(weld.Value.UniqueId, out IList<FatigueSectionLine> weldSections))
				{
					continue;
				}
				foreach (FatigueSectionLine section in weldSections)
				{
					IDictionary<ISegment3D, FatigueStress> nominalStresses = fatigueCalculationData.FatigueHelper.NominalStress(fatigueCalculationData.ActualFatigueStressNodes, section.SectionLines, connectionModel);
					Tensor upTensor = fatigueCalculationData.FatigueHelper.NominalStressValueUp(nominalStresses);
					Tensor downTensor = fatigueCalculationData.FatigueHelper.NominalStressValueDn(nominalStresses);
					Tensor secondUpTensor = fatigueCalculationData.FatigueHelper.NominalStressValueUp2(nominalStresses);
					Tensor secondDownTensor = fatigueCalculationData.FatigueHelper.NominalStressValueDn2(nominalStresses);
					List<List<Point3D>> diagram = new List<List<Point3D>>();
					List<int> plateIds = new List<int>();
					double sectionLength = 0.0;
					foreach (Tuple<int, IPolyLine3D> sectionLine in section.SectionLines)
					{
						List<Point3D> sectionPoints = fatigueCalculationData.FatigueHelper.SectionLineToPoints(sectionLine.Item2);
						diagram.Add(sectionPoints);
						plateIds.Add(sectionLine.Item1);
						sectionLength += GeomOperation.GetLength(sectionLine.Item2);
					}
					FatigueCheckResData sectionCheck = new FatigueCheckResData
					{
						Id = nextId++,
						PlateUID = plateIds,
						ReferencedUID = section.ReferencedUID,
						WeldType2 = weld.Value.WeldType,
						DesignedThickness = weld.Value.Size,
						LoadCaseId = calcId,
						LoadCase = calcCasesFiltered[calcId].Name,
						Length = sectionLength,
						PlateName = ((section.StructuralName != null) ? section.StructuralName : string.Empty),
						SectionLine = diagram,
						OriginId = weld.Value.UniqueId
					};
					SetPlateName(weld.Value, sectionCheck, weld.Value.WeldType == WeldTypeCode.eWS4PairAngle);
					// Yield strength comes from the plate on the section's first line, in the same
					// way as for work-plane sections.
					double plateFyAnalysisModel = FatigueHelper.GetPlateFyAnalysisModel(connectionModel.AllPlates[section.SectionLines.FirstOrDefault().Item1], conItemFEM.AnalysisModel);
					if (Math.Abs(upTensor.SigmaY) > Math.Abs(downTensor.SigmaY))
					{
						sectionCheck.NormalStress = upTensor.SigmaY;
						sectionCheck.ShearStress = upTensor.TauXY;
						fatigueCalculationData.FatigueHelper.NormalStressDiagramUpx(nominalStresses, sectionCheck.StressDiagram);
						fatigueCalculationData.FatigueHelper.ShearStressDiagramUpx(nominalStresses, sectionCheck.StressDiagramTau);
						sectionCheck.NormalStress2 = secondUpTensor.SigmaY;
						sectionCheck.ShearStress2 = secondUpTensor.TauXY;
						double upFaceEquivalentStress = VonMissesStressValue(upTensor);
						sectionCheck.LimitCheckStatus = upFaceEquivalentStress <= plateFyAnalysisModel;
					}
					else
					{
						sectionCheck.NormalStress = downTensor.SigmaY;
						sectionCheck.ShearStress = downTensor.TauXY;
						fatigueCalculationData.FatigueHelper.NormalStressDiagramDnx(nominalStresses, sectionCheck.StressDiagram);
						fatigueCalculationData.FatigueHelper.ShearStressDiagramDnx(nominalStresses, sectionCheck.StressDiagramTau);
						sectionCheck.NormalStress2 = secondDownTensor.SigmaY;
						sectionCheck.ShearStress2 = secondDownTensor.TauXY;
						double downFaceEquivalentStress = VonMissesStressValue(downTensor);
						sectionCheck.LimitCheckStatus = downFaceEquivalentStress <= plateFyAnalysisModel;
					}
					// Sections are grouped by their referenced id within one weld, so each weld
					// can yield several rows.
					if (bestPerReference.TryGetValue(sectionCheck.ReferencedUID, out var storedCheck))
					{
						if (Math.Abs(storedCheck.NormalStress) < Math.Abs(sectionCheck.NormalStress))
						{
							FatigueCheckResData.Copy(sectionCheck, storedCheck);
						}
					}
					else
					{
						bestPerReference.Add(sectionCheck.ReferencedUID, sectionCheck);
					}
				}
				foreach (KeyValuePair<int, FatigueCheckResData> bestCheck in bestPerReference)
				{
					fatigueChecks.Add(bestCheck.Value.Id, bestCheck.Value);
				}
			}
		}

		/// <summary>
		/// Builds the same bolt load data, grids and edge distances as SetCheckResultsBolts and
		/// returns the calculator's raw results without storing anything in checkData.
		/// </summary>
		public IDictionary<int, IDictionary<int, IBaseCheckResData>> SetCheckResultsBoltsTemp(ICheckCalculator connectionChecker, IUnitConverterWrapper unitConverter)
		{
			ConnectorLoadData connectorLoadData = CreateLoadData();
			// CreateLoadDataFondation builds its own bolt forces through CreateLoadData, so the
			// object used from here on carries both bolt and foundation data.
			connectorLoadData = CreateLoadDataFondation();
			connectorLoadData.FillerPlates = CheckDispatcher.GetPlateNotConnected(connectionModel);
			ConnectorData connectorData = new ConnectorData();
			connectorData.BoltsLCS = GetBoltsLCS(connectionModel, analysisModel);
			connectorData.Grids = CheckBoltHelper.BoltConnectorGrids(connectionModel);
			CalculateEdgeDistances(connectorData, connectorLoadData);
			return connectionChecker.CheckBoltsTemp(connectorData, connectorLoadData, connectionAnalysisSetup, unitConverter);
		}

		/// <summary>
		/// Runs three checks on one shared load data object, in order: ordinary bolts into
		/// checkData.Bolts, category-B preloaded bolts into PreBolts, and anchors split into
		/// BoltsAnchor and BoltsAnchorCompression. Edge distances are recomputed right before each
		/// check, because every calculation replaces connectorLoadData.EdgeDistances.
		/// </summary>
		public void SetCheckResultsBolts(ICheckCalculator connectionChecker, IUnitConverterWrapper unitConverter)
		{
			ConnectorLoadData connectorLoadData = CreateLoadData();
			connectorLoadData = CreateLoadDataFondation();
			connectorLoadData.FillerPlates = CheckDispatcher.GetPlateNotConnected(connectionModel);
			ConnectorData connectorData = new ConnectorData();
			connectorData.BoltsLCS = GetBoltsLCS(connectionModel, analysisModel);
			connectorData.Grids = CheckBoltHelper.BoltConnectorGrids(connectionModel);
			CalculateEdgeDistances(connectorData, connectorLoadData);
			IDictionary<int, IBaseCheckResData> boltCheckResults = connectionChecker.CheckBolts(connectorData, connectorLoadData, connectionAnalysisSetup, unitConverter);
			// Per-case forces are attached before copying, so ForcesAllLoadCases is carried into
			// checkData by the reflection copy.
			AddLoadData(boltCheckResults, connectorLoadData);
			CopyDataProperties(checkData.Bolts, boltCheckResults);
			ConnectorData preloadedConnectorData = new ConnectorData();
			preloadedConnectorData.Grids = PreloadedBoltConnectorGrids(connectionModel);
			// The preloaded bolts reuse the local systems already computed for all fasteners.
			preloadedConnectorData.BoltsLCS = connectorData.BoltsLCS;
			CalculateEdgeDistances(preloadedConnectorData, connectorLoadData);
			IDictionary<int, IBaseCheckResData> preloadedCheckResults = connectionChecker.CheckPreloadedBolts(preloadedConnectorData, connectorLoadData, connectionAnalysisSetup, unitConverter);
			AddLoadDataPreloaded(preloadedCheckResults, connectorLoadData);
			CopyDataProperties(checkData.PreBolts, preloadedCheckResults);
			ConnectorData anchorConnectorData = new ConnectorData();
			anchorConnectorData.BoltsLCS = GetBoltsLCS(connectionModel, analysisModel);
			anchorConnectorData.AnchorGrids = AnchorsConnectorGrids(connectionModel);
			// The anchor edge distances overwrite those computed for preloaded bolts, so the
			// anchor check sees only anchor distances.
			CalculateAnchorEdgeDistances(anchorConnectorData, connectorLoadData);
			IDictionary<int, IBaseCheckResData> anchorCheckResults = connectionChecker.CheckAnchors(anchorConnectorData, connectorLoadData, connectionAnalysisSetup, unitConverter);
			// Under EC3_EN, bearing and punching values from a separate EN anchor calculation are
			// merged into the anchor results before the load data and the split are applied.
			if (checkData.CodeType == CodeType.EC3_EN)
			{
				IDictionary<int, BoltCheckResData> eCEN_AnchorAdditionalCheckData = GetECEN_AnchorAdditionalCheckData();
				MapECEN_AnchorAdditionalCheckData(anchorCheckResults, eCEN_AnchorAdditionalCheckData);
			}
			AddLoadDataAnchor(anchorCheckResults, connectorLoadData);
			CopyDataProperties(checkData.BoltsAnchor, checkData.BoltsAnchorCompression, anchorCheckResults);
		}

		/// <summary>
		/// Runs a separate CheckDispatcher with the EN calculator and formulas over the same
		/// filtered cases. It fills and returns a map of EN anchor results keyed by anchor id. The
		/// as casts yield null when the steel setup is not an EN setup.
		/// </summary>
		private IDictionary<int, BoltCheckResData> GetECEN_AnchorAdditionalCheckData()
		{
			CheckDispatcher checkDispatcher = new CheckDispatcher(connectionAnalysisSetup, checkData, conItemChecks, conItemFEM);
			checkDispatcher.SetResultsProperty(conItemFEM.ResultsData, connItemPersitence.DataWs);
			checkDispatcher.ConnectionModel = conItemModel.ConnectionModel;
			Dictionary<int, BoltCheckResData> enAnchorResults = new Dictionary<int, BoltCheckResData>();
			ICalculator connectionCalculator = new CalculatorEN(connectionAnalysisSetup.SteelSetup as ISteelSetupECEN, connectionAnalysisSetup);
			ICalculatorFormulas calculatorFormulas = new CalculatorFormulasEN(connectionAnalysisSetup.SteelSetup as ISteelSetupECEN);
			checkDispatcher.SetCheckResultsAnchors(enAnchorResults, calcCasesFiltered, connectionCalculator, calculatorFormulas, connectionAnalysisSetup);
			return enAnchorResults;
		}

		/// <summary>
		/// Copies the bearing, punching and head diameter values onto each anchor result that has
		/// an EN counterpart with the same key. Every matched result must be an
		/// AnchorCheckResDataExt, otherwise the assignment through the null cast throws.
		/// </summary>
		private void MapECEN_AnchorAdditionalCheckData(IDictionary<int, IBaseCheckResData> anchorCheckResults, IDictionary<int, BoltCheckResData> ECEN_AnchorageAdditionalCheckData)
		{
			foreach (KeyValuePair<int, IBaseCheckResData> anchorCheckResult in anchorCheckResults)
			{
				if (ECEN_AnchorageAdditionalCheckData.TryGetValue(anchorCheckResult.Key, out var enAnchorData))
				{
					(anchorCheckResult.Value as AnchorCheckResDataExt).BearingResistance = enAnchorData.BoltBearingResistance;
					(anchorCheckResult.Value as AnchorCheckResDataExt).BearingCoeff_AlphaB0 = enAnchorData.BearingCoeff_AlphaB0;
					(anchorCheckResult.Value as AnchorCheckResDataExt).BearingCoeff_AlphaB1 = enAnchorData.BearingCoeff_AlphaB1;
					(anchorCheckResult.Value as AnchorCheckResDataExt).BearingCoeff_K1 = enAnchorData.BearingCoeff_K1;
					(anchorCheckResult.Value as AnchorCheckResDataExt).BearingPlateFu = enAnchorData.BearingPlateFu;
					(anchorCheckResult.Value as AnchorCheckResDataExt).BearingPlateThickness = enAnchorData.BearingPlateThickness;
					(anchorCheckResult.Value as AnchorCheckResDataExt).PunchingResistance = enAnchorData.BoltPunchingResistance;
					(anchorCheckResult.Value as AnchorCheckResDataExt).ConnectorHeadDiameter = enAnchorData.ConnectorHeadDiameter;
				}
			}
		}

		/// <summary>
		/// Replaces EdgeDistances with one entry per load case that has bolt forces, measured in
		/// the shear directions for the ordinary bolt grids.
		/// </summary>
		private void CalculateEdgeDistances(ConnectorData connectorData, ConnectorLoadData connectorLoadData)
		{
			connectorLoadData.EdgeDistances = new Dictionary<int, BoltBearingDistances>();
			foreach (KeyValuePair<int, string> loadCase in connectorLoadData.LoadCases)
			{
				if (connectorLoadData.BoltInternalForcesLoadCases.TryGetValue(loadCase.Key, out var boltForces))
				{
					BoltBearingDistances distances = CheckBoltHelper.EdgeDistancesInShearDirections(connectorData.Grids, boltForces, connectorData.BoltsLCS);
					connectorLoadData.EdgeDistances.Add(loadCase.Key, distances);
				}
			}
		}

		/// <summary>
		/// Same as CalculateEdgeDistances, but measured for the anchor grids.
		/// </summary>
		private void CalculateAnchorEdgeDistances(ConnectorData connectorData, ConnectorLoadData connectorLoadData)
		{
			connectorLoadData.EdgeDistances = new Dictionary<int, BoltBearingDistances>();
			foreach (KeyValuePair<int, string> loadCase in connectorLoadData.LoadCases)
			{
				if (connectorLoadData.BoltInternalForcesLoadCases.TryGetValue(loadCase.Key, out var boltForces))
				{
					BoltBearingDistances distances = CheckBoltHelper.AnchorEdgeDistancesInShearDirections(connectorData.AnchorGrids, boltForces, connectorData.BoltsLCS);
					connectorLoadData.EdgeDistances.Add(loadCase.Key, distances);
				}
			}
		}

		/// <summary>
		/// Rebuilds checkDataWelds from the weld results. Welds not grouped by beam each get one
		/// row per adapted id (two for two-sided welds). Beam groups then get one merged row per
		/// side, side 0 first and then side 1.
		/// </summary>
		private void WeldCheckResultsGroup(WeldStructData weldData, IDictionary<int, IBaseCheckResData> weldCheckResults, IDictionary<int, WeldCheckResData> checkDataWelds)
		{
			checkDataWelds.Clear();
			// The list is passed empty and read afterwards, so GetSortedWelds is what fills it
			// with the welds it did not group under a beam.
			IList<IWeld> unsortedWelds = new List<IWeld>();
			IDictionary<IConnectedBeam, IDictionary<int, IList<IWeld>>> sortedWelds = ConModeler.ConnectionPlugIn.Service.Tools.ConnectionModelHelper.GetSortedWelds(connectionModel, unsortedWelds);
			IDictionary<IWeld, IList<int>> adaptedIds = WeldAdaptedId(connectionModel.Welds);
			foreach (IWeld weld in unsortedWelds)
			{
				if (!adaptedIds.TryGetValue(weld, out IList<int> weldIds))
				{
					continue;
				}
				foreach (int weldId in weldIds)
				{
					if (weldCheckResults.TryGetValue(weldId, out var checkResult))
					{
						WeldCheckResData weldCheckResData = new WeldCheckResData();
						weldCheckResData.Items.Add(weld.UniqueId);
						CI.Common.ReflectionTools.CopyProperties(checkResult, weldCheckResData, throwErrorOnMissingFields: true, new string[1]
						{
							"Items"
						});
						SetPlateName(weld, weldCheckResData, weld.WeldType.HasFlag(WeldTypeCode.eWS4PairAngle));
						weldCheckResData.UnityCheckStress = weldCheckResData.MaxUnityCheck;
						// For the second id of a two-sided weld, the names are blanked so that the
						// second row does not repeat them.
						EmptyUselessNames(weldCheckResData, weld, weldIds, weldId);
						weldCheckResData.DesignedThickness = weld.Size;
						// Here the pair-angle test uses HasFlag, whereas SetSourceData uses exact
						// equality.
						weldCheckResData.LegSize = CheckDispatcher.LegSize(weld, weld.WeldType.HasFlag(WeldTypeCode.eWS4PairAngle));
						if (checkData.CodeType == CodeType.DIN18800)
						{
							// Under DIN18800, leg size is Thickness × 2/√2, which equals Thickness
							// × √2; a thickness of 5 gives about 7.07.
							weldCheckResData.LegSize = weldCheckResData.Thickness * 2.0 / Math.Sqrt(2.0);
						}
						checkDataWelds.Add(weldId, weldCheckResData);
					}
				}
			}
			// Side 1 only produces rows for groups whose first weld has a second id, which means
			// two-sided welds.
			GroupSortedItems(sortedWelds, adaptedIds, weldCheckResults, checkDataWelds, 0);
			GroupSortedItems(sortedWelds, adaptedIds, weldCheckResults, checkDataWelds, 1);
		}

		/// <summary>
		/// Blanks both names only for a two-sided weld when uid is its last adapted id, which is
		/// side 1 in WeldAdaptedId's order.
		/// </summary>
		private void EmptyUselessNames(WeldCheckResData trg, IWeld unsortedWeld, IList<int> ids, int uid)
		{
			if (unsortedWeld.WeldType.HasFlag(WeldTypeCode.eWS2TwoSides) && uid == ids.Last())
			{
				trg.Name = string.Empty;
				trg.JoinedItemName = string.Empty;
			}
		}

		/// <summary>
		/// Takes Name from the first connected part and JoinedItemName from the second, each only
		/// when it is a plate. When opposite is set and the weld is two-sided, both are blanked.
		/// ConnectedParts must hold at least two entries.
		/// </summary>
		private void SetPlateName(IWeld weldData, WeldCheckResData weldCheckDataTemp, bool opposite)
		{
			IPlate firstPlate = weldData.ConnectedParts[0] as IPlate;
			IPlate secondPlate = weldData.ConnectedParts[1] as IPlate;
			if (firstPlate != null)
			{
				weldCheckDataTemp.Name = ConModeler.ConnectionPlugIn.Service.Tools.ConnectionModelHelper.GetPlateName(firstPlate, connectionModel);
			}
			if (secondPlate != null)
			{
				weldCheckDataTemp.JoinedItemName = ConModeler.ConnectionPlugIn.Service.Tools.ConnectionModelHelper.GetPlateName(secondPlate, connectionModel);
				if (opposite && weldData.WeldType.HasFlag(WeldTypeCode.eWS2TwoSides))
				{
					weldCheckDataTemp.Name = string.Empty;
					weldCheckDataTemp.JoinedItemName = string.Empty;
				}
			}
		}

		/// <summary>
		/// Same naming rule as the overload above, applied to fatigue rows.
		/// </summary>
		private void SetPlateName(IWeld weldData, FatigueCheckResData checkDataTemp, bool opposite)
		{
			IPlate firstPlate = weldData.ConnectedParts[0] as IPlate;
			IPlate secondPlate = weldData.ConnectedParts[1] as IPlate;
			if (firstPlate != null)
			{
				checkDataTemp.Name = ConModeler.ConnectionPlugIn.Service.Tools.ConnectionModelHelper.GetPlateName(firstPlate, connectionModel);
			}
			if (secondPlate != null)
			{
				checkDataTemp.JoinedItemName = ConModeler.ConnectionPlugIn.Service.Tools.ConnectionModelHelper.GetPlateName(secondPlate, connectionModel);
				if (opposite && weldData.WeldType.HasFlag(WeldTypeCode.eWS2TwoSides))
				{
					checkDataTemp.Name = string.Empty;
					checkDataTemp.JoinedItemName = string.Empty;
				}
			}
		}

		/// <summary>
		/// Builds one merged row per beam group for the given side. Items lists every weld in the
		/// group, StructItems lists the ids present for this side, and Length accumulates over the
		/// group. The governing result is copied from the weld with the highest unity check, or the
		/// highest equivalent stress in fatigue. The row is stored under the first weld's id for
		/// this side.
		/// </summary>
		private void GroupSortedItems(IDictionary<IConnectedBeam, IDictionary<int, IList<IWeld>>> sortedBeamWelds, IDictionary<IWeld, IList<int>> weldAdaptedId, IDictionary<int, IBaseCheckResData> weldCheckResults, IDictionary<int, WeldCheckResData> checkDataWelds, int side)
		{
			foreach (KeyValuePair<IConnectedBeam, IDictionary<int, IList<IWeld>>> sortedBeamWeld in sortedBeamWelds)
			{
				foreach (KeyValuePair<int, IList<IWeld>> group in sortedBeamWeld.Value)
				{
					WeldCheckResData weldCheckResData = new WeldCheckResData();
					foreach (IWeld weld in group.Value)
					{
						weldCheckResData.Items.Add(weld.UniqueId);
						// The weld is added to Items before the side check, so welds lacking this
						// side still appear in Items even though they contribute nothing else.
						if (!weldAdaptedId.TryGetValue(weld, out IList<int> weldIds) || side >= weldIds.Count)
						{
							continue;
						}
						weldCheckResData.StructItems.Add(weldIds[side]);
						if (!weldCheckResults.TryGetValue(weldIds[side], out var checkResult))
						{
							continue;
						}
						if (AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eFatigue)
						{
							if (checkResult is WeldCheckResData fatigueWeldResult)
							{
								// In fatigue, the source data follows the largest equivalent
								// stress. Tauxwf and Sigmawf follow the largest absolute Tauxwf on
								// their own. LimitCheckStatus becomes false once any weld in the
								// group fails.
								if (weldCheckResData.MaxEquivalentStress < fatigueWeldResult.MaxEquivalentStress)
								{
									SetSourceData(weldCheckResData, checkResult, weld, weldIds, side, sortedBeamWeld.Key.Name);
								}
								if (Math.Abs(weldCheckResData.Tauxwf) < Math.Abs(fatigueWeldResult.Tauxwf))
								{
									weldCheckResData.Tauxwf = fatigueWeldResult.Tauxwf;
									weldCheckResData.Sigmawf = fatigueWeldResult.Sigmawf;
								}
								if (!fatigueWeldResult.LimitCheckStatus)
								{
									weldCheckResData.LimitCheckStatus = false;
								}
							}
						}
						else if (weldCheckResData.MaxUnityCheck < checkResult.MaxUnityCheck)
						{
							SetSourceData(weldCheckResData, checkResult, weld, weldIds, side, sortedBeamWeld.Key.Name);
						}
						object obj = checkResult;
						// Length is read dynamically, so any result type exposing Length at
						// runtime works. The group total grows with each weld, for example 120 +
						// 80 = 200.
						weldCheckResData.Length += (double)(((dynamic)obj).Length);
						// A closed weld replaces the running total with its own length; welds
						// later in the group still add to it.
						if (obj is IWeldCheckResData weldResultData && weldResultData.IsClosedWeld)
						{
							weldCheckResData.Length = weldResultData.Length;
						}
					}
					if (weldCheckResData.Items.Any())
					{
						IWeld firstWeld = group.Value.FirstOrDefault();
						// If the group's first weld lacks an id for this side, the merged row is
						// dropped even when other welds had one.
						if (weldAdaptedId.TryGetValue(firstWeld, out IList<int> firstWeldIds) && side < firstWeldIds.Count)
						{
							checkDataWelds.Add(firstWeldIds[side], weldCheckResData);
						}
					}
				}
			}
		}

		/// <summary>
		/// Copies every property except Items, Length and JoinedItemName, so the group's
		/// accumulated list and length survive. It then recomputes the derived sizes and names.
		/// JoinedItemName is set to the beam name after SetPlateName, and EmptyUselessNames can
		/// still blank it on side 1 of a two-sided weld.
		/// </summary>
		private void SetSourceData(WeldCheckResData trg, IBaseCheckResData src, IWeld weld, IList<int> ids, int side, string name)
		{
			CI.Common.ReflectionTools.CopyProperties(src, trg, throwErrorOnMissingFields: true, new string[3]
			{
				"Items",
				"Length",
				"JoinedItemName"
			});
			trg.UnityCheckStress = trg.MaxUnityCheck;
			trg.DesignedThickness = weld.Size;
			trg.LegSize = CheckDispatcher.LegSize(weld, weld.WeldType == WeldTypeCode.eWS4PairAngle);
			if (checkData.CodeType == CodeType.DIN18800)
			{
				trg.LegSize = trg.Thickness * 2.0 / Math.Sqrt(2.0);
			}
			SetPlateName(weld, trg, weld.WeldType == WeldTypeCode.eWS4PairAngle);
			trg.JoinedItemName = name;
			EmptyUselessNames(trg, weld, ids, ids[side]);
		}

		/// <summary>
		/// Maps each weld to its result ids. A two-sided weld gets [second-plate id, first-plate
		/// id], so side 0 is the second plate. Any other weld gets one id, resolved through the
		/// first plate only for pair-angle welds.
		/// </summary>
		private IDictionary<IWeld, IList<int>> WeldAdaptedId(IDictionary<int, IWeld> welds)
		{
			IDictionary<IWeld, IList<int>> adaptedIds = new Dictionary<IWeld, IList<int>>();
			foreach (KeyValuePair<int, IWeld> weld in welds)
			{
				IList<int> ids = new List<int>();
				if (weld.Value.WeldType.HasFlag(WeldTypeCode.eWS2TwoSides))
				{
					int secondPlateId = AnalysisModelCreatorOperations.GetProperWeldPlateId(weld.Value, firstPlate: false);
					int firstPlateId = AnalysisModelCreatorOperations.GetProperWeldPlateId(weld.Value, firstPlate: true);
					ids.Add(secondPlateId);
					ids.Add(firstPlateId);
				}
				else
				{
					int plateId = AnalysisModelCreatorOperations.GetProperWeldPlateId(weld.Value, weld.Value.WeldType.HasFlag(WeldTypeCode.eWS4PairAngle));
					ids.Add(plateId);
				}
				adaptedIds.Add(weld.Value, ids);
			}
			return adaptedIds;
		}

		/// <summary>
		/// For each load case, attaches the first shear plane's N, Qy and Qz as floats to every
		/// bolt result with the same Id. For example, N = 12.5, Qy = 3 and Qz = −1 give [12.5, 3,
		/// −1]. Results of other types are skipped, and the per-case map is created on first use.
		/// </summary>
		private void AddLoadData(IDictionary<int, IBaseCheckResData> boltCheckResults, ConnectorLoadData connectorLoadData)
		{
			foreach (KeyValuePair<int, BoltInternalForces> loadCase in connectorLoadData.BoltInternalForcesLoadCases)
			{
				int caseId = loadCase.Key;
				BoltInternalForces caseForces = loadCase.Value;
				foreach (KeyValuePair<int, IBaseCheckResData> boltCheckResult in boltCheckResults)
				{
					if (!(boltCheckResult.Value is IBoltCheckResData boltCheckResData))
					{
						continue;
					}
					if (boltCheckResData.ForcesAllLoadCases == null)
					{
						boltCheckResData.ForcesAllLoadCases = new Dictionary<int, float[]>();
					}
					if (caseForces.BoltsForces.TryGetValue(boltCheckResult.Value.Id, out BoltInternalForcesShearPlanes shearPlaneForces))
					{
						// Only shear plane index 0 is recorded; forces on further shear planes are
						// not kept here.
						float[] forces = new float[3]
						{
							(float)shearPlaneForces[0].N,
							(float)shearPlaneForces[0].Qy,
							(float)shearPlaneForces[0].Qz
						};
						boltCheckResData.ForcesAllLoadCases.Add(caseId, forces);
					}
				}
			}
		}

		/// <summary>
		/// Same per-case force attachment as AddLoadData, applied to anchor results.
		/// </summary>
		private void AddLoadDataAnchor(IDictionary<int, IBaseCheckResData> boltCheckResults, ConnectorLoadData connectorLoadData)
		{
			foreach (KeyValuePair<int, BoltInternalForces> loadCase in connectorLoadData.BoltInternalForcesLoadCases)
			{
				int caseId = loadCase.Key;
				BoltInternalForces caseForces = loadCase.Value;
				foreach (KeyValuePair<int, IBaseCheckResData> boltCheckResult in boltCheckResults)
				{
					if (!(boltCheckResult.Value is IAnchorCheckResData anchorCheckResData))
					{
						continue;
					}
					if (anchorCheckResData.ForcesAllLoadCases == null)
					{
						anchorCheckResData.ForcesAllLoadCases = new Dictionary<int, float[]>();
					}
					if (caseForces.BoltsForces.TryGetValue(boltCheckResult.Value.Id, out BoltInternalForcesShearPlanes shearPlaneForces))
					{
						float[] forces = new float[3]
						{
							(float)shearPlaneForces[0].N,
							(float)shearPlaneForces[0].Qy,
							(float)shearPlaneForces[0].Qz
						};
						anchorCheckResData.ForcesAllLoadCases.Add(caseId, forces);
					}
				}
			}
		}

		/// <summary>
		/// Same per-case force attachment as AddLoadData, applied to preloaded bolt results.
		/// </summary>
		private void AddLoadDataPreloaded(IDictionary<int, IBaseCheckResData> boltCheckResults, ConnectorLoadData connectorLoadData)
		{
			foreach (KeyValuePair<int, BoltInternalForces> loadCase in connectorLoadData.BoltInternalForcesLoadCases)
			{
				int caseId = loadCase.Key;
				BoltInternalForces caseForces = loadCase.Value;
				foreach (KeyValuePair<int, IBaseCheckResData> boltCheckResult in boltCheckResults)
				{
					if (!(boltCheckResult.Value is IPreloadedBoltCheckResData preloadedBoltCheckResData))
					{
						continue;
					}
					if (preloadedBoltCheckResData.ForcesAllLoadCases == null)
					{
						preloadedBoltCheckResData.ForcesAllLoadCases = new Dictionary<int, float[]>();
					}
					if (caseForces.BoltsForces.TryGetValue(boltCheckResult.Value.Id, out BoltInternalForcesShearPlanes shearPlaneForces))
					{
						float[] forces = new float[3]
						{
							(float)shearPlaneForces[0].N,
							(float)shearPlaneForces[0].Qy,
							(float)shearPlaneForces[0].Qz
						};
						preloadedBoltCheckResData.ForcesAllLoadCases.Add(caseId, forces);
					}
				}
			}
		}

		/// <summary>
		/// Splits anchor results by axial force sign. Zero and tension go to anchor; negative
		/// values go to anchorCompression. Both maps are cleared first.
		/// </summary>
		private void CopyDataProperties(Dictionary<int, BoltCheckResData> anchor, Dictionary<int, BoltCheckResData> anchorCompression, IDictionary<int, IBaseCheckResData> source)
		{
			anchor.Clear();
			anchorCompression.Clear();
			foreach (KeyValuePair<int, IBaseCheckResData> result in source)
			{
				BoltCheckResData boltCheckResData = new BoltCheckResData();
				CI.Common.ReflectionTools.CopyProperties(result.Value, boltCheckResData, throwErrorOnMissingFields: true, null);
				foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(boltCheckResData))
				{
					// Equals is used because it returns true for NaN, where == would not, so every
					// NaN double property is reset to zero.
					if (property.PropertyType.Equals(typeof(double)) && ((double)property.GetValue(boltCheckResData)).Equals(double.NaN))
					{
						property.SetValue(boltCheckResData, 0);
					}
				}
				// The tension value is passed through GetAxialForce before the sign test, so the
				// split below uses the converted value.
				boltCheckResData.BoltTensionForce = AnchorageTypeFactory.GetAxialForce(boltCheckResData.BoltTensionForce);
				if (result.Value is IAnchorCheckResData anchorCheckResData)
				{
					// Anchor results keep bearing resistance under a different property, so it is
					// copied across by hand after the reflection copy.
					boltCheckResData.BoltBearingResistance = anchorCheckResData.BearingResistance;
				}
				if (boltCheckResData.BoltTensionForce >= 0.0)
				{
					anchor.Add(result.Key, boltCheckResData);
				}
				else
				{
					anchorCompression.Add(result.Key, boltCheckResData);
				}
			}
		}

		/// <summary>
		/// Replaces the target's contents with reflection copies of each source result, keeping the
		/// same keys.
		/// </summary>
		private void CopyDataProperties(Dictionary<int, BoltCheckResData> target, IDictionary<int, IBaseCheckResData> source)
		{
			target.Clear();
			foreach (KeyValuePair<int, IBaseCheckResData> item in source)
			{
				BoltCheckResData boltCheckResData = new BoltCheckResData();
				CI.Common.ReflectionTools.CopyProperties(item.Value, boltCheckResData, throwErrorOnMissingFields: true, null);
				target.Add(item.Key, boltCheckResData);
			}
		}

		private void CopyDataProperties(Dictionary<int, ConcreteBlockCheckResData> target, IDictionary<int, IBaseCheckResData> source)
		{
			target.Clear();
			foreach (KeyValuePair<int, IBaseCheckResData> item in source)
			{
				ConcreteBlockCheckResData concreteBlockCheckResData = new ConcreteBlockCheckResData();
				CI.Common.ReflectionTools.CopyProperties(item.Value, concreteBlockCheckResData, throwErrorOnMissingFields: true, null);
				target.Add(item.Key, concreteBlockCheckResData);
			}
		}

		private void CopyDataProperties(Dictionary<int, BasePlateShearCheckResData> target, IDictionary<int, IBaseCheckResData> source)
		{
			target.Clear();
			foreach (KeyValuePair<int, IBaseCheckResData> item in source)
			{
				BasePlateShearCheckResData basePlateShearCheckResData = new BasePlateShearCheckResData();
				CI.Common.ReflectionTools.CopyProperties(item.Value, basePlateShearCheckResData, throwErrorOnMissingFields: true, null);
				target.Add(item.Key, basePlateShearCheckResData);
			}
		}

		/// <summary>
		/// For each case with a path and a valid solver status, reads the weld stresses and
		/// criteria and converts them into WeldResultValues. Only those cases are listed in
		/// LoadCases, so both maps share the same keys.
		/// </summary>
		private WeldLoadData CreateWeldLoadData()
		{
			WeldLoadData weldLoadData = new WeldLoadData();
			weldLoadData.WeldResultValuesLoadCases = new Dictionary<int, WeldResultValues>();
			weldLoadData.LoadCases = new Dictionary<int, string>();
			foreach (KeyValuePair<int, ConnectionCalcCase> calcCasesFilter in calcCasesFiltered)
			{
				string name = calcCasesFilter.Value.Name;
				int caseId = calcCasesFilter.Key;
				string fileName = string.Empty;
				if (nasPaths.TryGetValue(caseId, out fileName))
				{
					analysisModel.Directory = Path.GetDirectoryName(fileName);
					if (analysisModel.SolverStatus(out ISolverStatus _))
					{
						WeldResultValues resultValues = new WeldResultValues();
						IDictionary<int, IDictionary<int, float[]>> weldStresses = ReadWeldStresses(analysisModel, connectionModel);
						IDictionary<int, IDictionary<int, float[]>> weldCriterias = ReadWeldCriteria(analysisModel, connectionModel);
						SetWeldValues(resultValues, weldStresses, weldCriterias, analysisModel);
						weldLoadData.WeldResultValuesLoadCases.Add(caseId, resultValues);
						weldLoadData.LoadCases.Add(caseId, name);
					}
				}
			}
			return weldLoadData;
		}

		/// <summary>
		/// Registers each weld under the plate id or ids that its results use. Additional welds
		/// (exact type match) and welds shorter than 0.0001 are skipped. A two-sided weld is stored
		/// under both plate ids, mirroring the choice of ids in WeldAdaptedId.
		/// </summary>
		private WeldStructData CreateWeldStructData()
		{
			IEnumerable<IOpenWeld> welds = OpenWelds(connectionModel);
			WeldStructData weldStructData = new WeldStructData();
			weldStructData.ConnectionWelds = new Dictionary<int, IOpenWeld>();
			foreach (IOpenWeld weld in welds)
			{
				if (weld.WeldType == WeldTypeCode.eWS6AdditionalWeld)
				{
					continue;
				}
				if (!(GeomOperation.GetLength(weld.Geometry.Line1) < 0.0001))
				{
					if (weld.WeldType.HasFlag(WeldTypeCode.eWS2TwoSides))
					{
						int secondPlateId = AnalysisModelCreatorOperations.GetProperWeldPlateId(weld.UniqueId, firstPlate: false);
						int firstPlateId = AnalysisModelCreatorOperations.GetProperWeldPlateId(weld.UniqueId, firstPlate: true);
						weldStructData.ConnectionWelds.Add(secondPlateId, weld);
						weldStructData.ConnectionWelds.Add(firstPlateId, weld);
					}
					else
					{
						bool firstPlate = weld.WeldType.HasFlag(WeldTypeCode.eWS4PairAngle);
						int plateId = AnalysisModelCreatorOperations.GetProperWeldPlateId(weld.UniqueId, firstPlate);
						weldStructData.ConnectionWelds.Add(plateId, weld);
					}
				}
			}
			return weldStructData;
		}

		/// <summary>
		/// Lazy sequence, so welds are converted again each time it is enumerated.
		/// </summary>
		private IEnumerable<IOpenWeld> OpenWelds(IConnectionModel connectionModel)
		{
			foreach (KeyValuePair<int, IWeld> weld in connectionModel.Welds)
			{
				IOpenWeld openWeld = weld.Value.ToOpenWeld();
				yield return openWeld;
			}
		}

		/// <summary>
		/// Converts the raw weld arrays: stress index 1 is the perpendicular stress, 2 is Taux, 7
		/// is Tauy; criteria index 0 is equivalent strain and 1 is equivalent stress. Elements
		/// missing from the model are skipped, but their weld still gets an entry, which may be
		/// empty. The model must be an AnalysisModelK2, or the cast throws.
		/// </summary>
		private void SetWeldValues(WeldResultValues weldResultsValues, IDictionary<int, IDictionary<int, float[]>> weldStresses, IDictionary<int, IDictionary<int, float[]>> weldCriterias, IAnalysisModel analysisModel)
		{
			Dictionary<int, IFemElement2D> elements = analysisModel.FemElements2D.ToDictionary((IFemElement2D c) => c.ID, (IFemElement2D c) => c);
			Dictionary<int, Pshell> shells = ((AnalysisModelK2)analysisModel).Pshells.ToDictionary((Pshell c) => c.ID, (Pshell c) => c);
			weldResultsValues.WeldStresses = new Dictionary<int, WeldStressValuesElements>();
			foreach (KeyValuePair<int, IDictionary<int, float[]>> weldStress in weldStresses)
			{
				int weldId = weldStress.Key;
				WeldStressValuesElements weldStressValuesElements = new WeldStressValuesElements();
				weldResultsValues.WeldStresses.Add(weldId, weldStressValuesElements);
				foreach (KeyValuePair<int, float[]> elementStress in weldStress.Value)
				{
					float[] stresses = elementStress.Value;
					int elementId = elementStress.Key;
					if (elements.TryGetValue(elementId, out var element))
					{
						WeldStressValuesElement weldStressValuesElement = new WeldStressValuesElement();
						weldStressValuesElement.SigmaPerpendicular = stresses[1];
						weldStressValuesElement.Taux = stresses[2];
						weldStressValuesElement.Tauy = stresses[7];
						weldStressValuesElement.ElementArea = element.Area;
						// When the element's shell is found, the area becomes the distance from
						// node 0 to node 1 times the shell thickness. For example, nodes 10 apart
						// with thickness 6 give 60.
						if (shells.TryGetValue(element.IdPshell, out var shell))
						{
							IPoint3D node0 = analysisModel.MapedNodes[element.IdNode0];
							IPoint3D node1 = analysisModel.MapedNodes[element.IdNode1];
							double length = node0.Distance(node1);
							weldStressValuesElement.ElementArea = length * shell.Thickness;
						}
						weldStressValuesElements.Add(elementId, weldStressValuesElement);
					}
				}
			}
			weldResultsValues.WeldCriteria = new Dictionary<int, WeldCriteriaValuesElements>();
			foreach (KeyValuePair<int, IDictionary<int, float[]>> weldCriteria in weldCriterias)
			{
				int criteriaWeldId = weldCriteria.Key;
				WeldCriteriaValuesElements weldCriteriaValuesElements = new WeldCriteriaValuesElements();
				weldResultsValues.WeldCriteria.Add(criteriaWeldId, weldCriteriaValuesElements);
				foreach (KeyValuePair<int, float[]> elementCriteria in weldCriteria.Value)
				{
					float[] criteria = elementCriteria.Value;
					int criteriaElementId = elementCriteria.Key;
					if (elements.TryGetValue(criteriaElementId, out var criteriaElement))
					{
						WeldCriteriaValuesElement weldCriteriaValuesElement = new WeldCriteriaValuesElement();
						weldCriteriaValuesElement.EquivalentStrain = criteria[0];
						weldCriteriaValuesElement.EquivalentStress = criteria[1];
						weldCriteriaValuesElements.Add(criteriaElementId, weldCriteriaValuesElement);
					}
				}
			}
		}

		/// <summary>
		/// Starts from the bolt load data and adds two per-case sets for each anchoring block. The
		/// first is contact stress data: compressed area A1, compression centre, supporting area
		/// and summed normal force. The second is base-plate shear from X and Y base shear forces.
		/// LoadCases is rebuilt with the same path and status test, and stress files are opened and
		/// closed around each case's blocks.
		/// </summary>
		private ConnectorLoadData CreateLoadDataFondation()
		{
			IDictionary<IConcreteBlock, IList<IAnchorGrid>> blockAnchorGrids = ConModeler.ConnectionPlugIn.Service.Tools.ConnectionModelHelper.AnchoringBlocks(connectionModel);
			// Tolerance used when finding the contact stress border on the base plates.
			double tolerance = 0.001;
			ConnectorLoadData connectorLoadData = CreateLoadData();
			// Replaces the bolt load case names with those that pass the foundation loop below.
			connectorLoadData.LoadCases = new Dictionary<int, string>();
			connectorLoadData.ConcreteBlocksStressDataLoadCases = new Dictionary<int, ConcreteBlocksStressData>();
			foreach (KeyValuePair<int, ConnectionCalcCase> calcCasesFilter in calcCasesFiltered)
			{
				string name = calcCasesFilter.Value.Name;
				int caseId = calcCasesFilter.Key;
				string fileName = string.Empty;
				if (nasPaths.TryGetValue(caseId, out fileName))
				{
					analysisModel.Directory = Path.GetDirectoryName(fileName);
					if (analysisModel.SolverStatus(out ISolverStatus _))
					{
						SolverK2Files solverK2Files = new SolverK2Files();

						solverK2Files.OpenFondationStressFiles(conItemFEM.AnalysisModel);
						ConcreteBlocksStressData concreteBlocksStressData = new ConcreteBlocksStressData();
						foreach (KeyValuePair<IConcreteBlock, IList<IAnchorGrid>> block in blockAnchorGrids)
						{
							IList<IPlate> basePlates = ConModeler.ConnectionPlugIn.Service.Tools.ConnectionModelHelper.BasePlates(block.Value);
							IDictionary<int, IList<IRegion2D>> contactRegions = CheckDispatcher.GetContactStressBorder(solverK2Files, conItemFEM.AnalysisModel, block.Key.UniqueId, basePlates, tolerance);
							IDictionary<int, IList<CI.GiCL2D.Path2D>> contactPaths = new Dictionary<int, IList<CI.GiCL2D.Path2D>>();
							double sourceA1_ = 0.0;
							// A1 is the total compressed area, with the contact paths collected in
							// contactPaths.
							CheckDispatcher.CalculateA1(contactRegions, out sourceA1_, contactPaths);
							Point3D crtCompressionCenter = CheckDispatcher.GetCrtCompressionCenter(basePlates, block.Key.LCS, analysisModel);
							CrtBlockSupportAreasCalculationWrapper crtBlockSupportAreasCalculationWrapper = new CrtBlockSupportAreasCalculationWrapper(conItemChecks.SupportingAreaCalculator());
							CrtBlockSupportAreaResults crtBlockSupportAreaResults = crtBlockSupportAreasCalculationWrapper.Calculate(contactRegions, block.Key, crtCompressionCenter, basePlates.FirstOrDefault(), connectionModel, connectionAnalysisSetup);
							IList<int> basePlateIds = basePlates.Select((IPlate g) => g.UniqueId).ToList();
							double normalForce = solverK2Files.GetSummaForceFoundation(conItemFEM.AnalysisModel, basePlateIds, block.Key.UniqueId);
							ConcreteBlockStressData blockStress = new ConcreteBlockStressData
							{
								NormalForceResultant = normalForce,
								StressArea = sourceA1_,
								SupportingArea = crtBlockSupportAreaResults.SupportingArea,
								SupportingRegions = crtBlockSupportAreaResults.SupportingRegions,
								CompressionCenter = crtCompressionCenter
							};
							concreteBlocksStressData.Add(block.Key.UniqueId, blockStress);
						}
						connectorLoadData.ConcreteBlocksStressDataLoadCases.Add(caseId, concreteBlocksStressData);
						connectorLoadData.LoadCases.Add(caseId, name);
						// Closed only after every block of this case is processed, before the next
						// case opens its own files.
						solverK2Files.CloseFondationStressFiles();
					}
				}
			}
			connectorLoadData.BasePlateShearDataLoadCases = new Dictionary<int, BasePlateShearData>();
			// Second pass over the cases; Directory is set again for each one because the first
			// loop left it at the last case.
			foreach (KeyValuePair<int, ConnectionCalcCase> shearCalcCase in calcCasesFiltered)
			{
				int shearCaseId = shearCalcCase.Key;
				string shearFileName = string.Empty;
				if (nasPaths.TryGetValue(shearCaseId, out shearFileName))
				{
					analysisModel.Directory = Path.GetDirectoryName(shearFileName);
					if (analysisModel.SolverStatus(out ISolverStatus _))
					{
						BasePlateShearData basePlateShearData = new BasePlateShearData();
						foreach (KeyValuePair<IConcreteBlock, IList<IAnchorGrid>> shearBlock in blockAnchorGrids)
						{
							IPlate basePlate = CheckDispatcher.BasePlateBlock(shearBlock.Key, shearBlock.Value);
							if (basePlate != null)
							{
								// The reader fills six values, and only the first two are used as
								// the in-plane X and Y shear components.
								float[] baseShearForces = GetBaseShearForces(conItemFEM.AnalysisModel, basePlate.UniqueId);
								Vector3D shearForce = new Vector3D
								{
									DirectionX = baseShearForces[0],
									DirectionY = baseShearForces[1]
								};
								basePlateShearData.Add(shearBlock.Key.UniqueId, shearForce);
							}
						}
						connectorLoadData.BasePlateShearDataLoadCases.Add(shearCaseId, basePlateShearData);
					}
				}
			}
			return connectorLoadData;
		}

		/// <summary>
		/// Gets a mesh-results reader from the FEM item's result manager, applies the shared
		/// settings, and fills a six-value array for the given plate.
		/// </summary>
		private float[] GetBaseShearForces(IAnalysisModel analysisModel, int shearPlateId)
		{
			float[] baseShearForces = new float[6];
			IGeneralResultsReader reader = conItemFEM.ResultManagerFEM.GetReader(TypeResults.eFemMesh);
			reader.ResultSettings = resultData.ResultsSettings;
			reader.GetBaseShearForces(analysisModel, shearPlateId, ref baseShearForces);
			return baseShearForces;
		}

		/// <summary>
		/// For each case with a path and a valid solver status, reads bolt member forces. LoadCases
		/// holds the names of exactly those cases.
		/// </summary>
		private ConnectorLoadData CreateLoadData()
		{
			ConnectorLoadData connectorLoadData = new ConnectorLoadData();
			connectorLoadData.BoltInternalForcesLoadCases = new Dictionary<int, BoltInternalForces>();
			connectorLoadData.LoadCases = new Dictionary<int, string>();
			foreach (KeyValuePair<int, ConnectionCalcCase> calcCasesFilter in calcCasesFiltered)
			{
				string name = calcCasesFilter.Value.Name;
				int key = calcCasesFilter.Key;
				string fileName = string.Empty;
				if (nasPaths.TryGetValue(key, out fileName))
				{
					analysisModel.Directory = Path.GetDirectoryName(fileName);
					if (analysisModel.SolverStatus(out ISolverStatus _))
					{
						BoltInternalForces boltMemberForces = GetBoltMemberForces(analysisModel);
						connectorLoadData.BoltInternalForcesLoadCases.Add(key, boltMemberForces);
						connectorLoadData.LoadCases.Add(key, name);
					}
				}
			}
			return connectorLoadData;
		}

		/// <summary>
		/// Gives every fastener in every grid, bolts and anchors alike, a local system at its
		/// location. BoltLocations must contain each fastener id, or the indexer throws.
		/// </summary>
		private IDictionary<int, IMatrix44> GetBoltsLCS(IConnectionModel connectionModel, IAnalysisModel analysisModel)
		{
			IDictionary<int, IPoint3D> source = CheckDispatcher.BoltLocations(connectionModel.ConnectorGrids);
			IDictionary<int, IMatrix44> boltSystems = new Dictionary<int, IMatrix44>();
			foreach (IFastenerGrid grid in connectionModel.ConnectorGrids.Values)
			{
				foreach (IConnector fastener in grid.Fasteners)
				{
					int uniqueId = fastener.UniqueId;
					IPoint3D origin = source[uniqueId];
					IMatrix44 boltLCS = BoltLCSSystem(uniqueId, analysisModel, origin);
					boltSystems.Add(uniqueId, boltLCS);
				}
			}
			return boltSystems;
		}

		/// <summary>
		/// Uses the first 1D element mapped to the fastener: z runs from its begin node to its end
		/// node and x is the element's direction vector. Only when there is no element, or either
		/// node is missing, does it return a system at the origin point alone.
		/// </summary>
		private IMatrix44 BoltLCSSystem(int partUniqueId, IAnalysisModel analysisModel, IPoint3D origin)
		{
			if (analysisModel.MapStructuralElem1D.TryGetValue(partUniqueId, out IList<IFemElement1D> elements))
			{
				IFemElement1D femElement1D = elements[0];
				if (analysisModel.MapedNodes.TryGetValue(femElement1D.IdBeginNode, out IPoint3D beginNode) && analysisModel.MapedNodes.TryGetValue(femElement1D.IdEndNode, out IPoint3D endNode))
				{
					Vector3D zVec = endNode.Subtract(beginNode).Normalize;
					Vector3D xVec = new Vector3D(femElement1D.DirectionX, femElement1D.DirectionY, femElement1D.DirectionZ);
					return new Matrix44(origin, zVec, xVec);
				}
			}
			return new Matrix44(origin);
		}

		/// <summary>
		/// Selects every member built from the analysis model, reads mesh results from the current
		/// Directory, computes member end forces and turns each row into an InternalForce for one
		/// shear plane. When no result provider exists, it returns an empty BoltInternalForces.
		/// </summary>
		internal BoltInternalForces GetBoltMemberForces(IAnalysisModel analysisModel)
		{
			double tolerance = -1.0;
			BoltInternalForces boltInternalForces = new BoltInternalForces();
			// The selection lives in the shared resultData, so it is cleared and rebuilt for each
			// read rather than added to.
			resultData.ResultsSettings.SelectionItemList.ClearUI(true);
			IDictionary<int, IMember1D> members = AnalysisModelCreatorOperations.CreateMembersFromAm(analysisModel);
			foreach (KeyValuePair<int, IMember1D> member in members)
			{
				resultData.ResultsSettings.SelectionItemList.AddItemToSelectionUI(member.Value);
			}
			resultData.ResultsSettings.TypeResults = TypeResults.eFemMesh;
			IFemResultsProvider resultProvider = newSolverManager.GetResultProvider(null, TypeResults.eFemMesh);
			// Values are cleared so that results from the previous case are not mixed into this
			// read.
			resultData.ClearValues();
			if (resultProvider != null)
			{
				resultProvider.ResultsSettings = resultData.ResultsSettings;
				resultProvider.ClearTemporaryResultsInProvider();
				resultProvider.ReadResultsConnection(resultData.ResultsSettings, analysisModel, newSolverManager);
				resultData.PrepareExtremes();
				IDictionary<int, IList<float[]>> endForces = new Dictionary<int, IList<float[]>>();
				ResultsBeamDataCreator.BeamEndForces(analysisModel, members, resultData, resultProvider, endForces);
				foreach (KeyValuePair<int, IList<float[]>> memberForces in endForces)
				{
					IList<float[]> planeForces = memberForces.Value;
					BoltInternalForcesShearPlanes boltInternalForcesShearPlanes = new BoltInternalForcesShearPlanes();
					for (int i = 0; i < planeForces.Count; i++)
					{
						float[] forces = planeForces[i];
						// Small compressive N between −1 and 0, both exclusive, is set to zero in
						// place. For example, −0.4 becomes 0, while −1.0 and −2 stay unchanged.
						if (tolerance < forces[0] && forces[0] < 0.0)
						{
							forces[0] = 0f;
						}
						// The six components are taken in array order: N, Qy and Qz first, then
						// the remaining three.
						InternalForce internalForce = new InternalForce(forces[0], forces[1], forces[2], forces[3], forces[4], forces[5]);
						boltInternalForcesShearPlanes.Add(internalForce);
					}
					boltInternalForces.BoltsForces.Add(memberForces.Key, boltInternalForcesShearPlanes);
				}
			}
			return boltInternalForces;
		}

		/// <summary>
		/// Only bolt grids using the category-B slip interaction are treated as preloaded.
		/// </summary>
		private IEnumerable<IOpenConnectorGrid> PreloadedBoltConnectorGrids(IConnectionModel connectionModel)
		{
			return from g in connectionModel.ConnectorGrids.Values.OfType<IBoltGrid>()
				where g.ApplyInteractionBolt == BoltShearType.ETwoBearingOneSlipCategoryB
				select g.ToSimpleConnectorGrid();
		}

		private IEnumerable<IOpenAnchorGrid> AnchorsConnectorGrids(IConnectionModel connectionModel)
		{
			return from g in connectionModel.ConnectorGrids.Values.OfType<IAnchorGrid>()
				select g.ToSimpleConnectorGrid();
		}

		/// <summary>
		/// Reads weld stress arrays for the current Directory, keyed by weld id and then by element
		/// id, using the shared result settings.
		/// </summary>
		private IDictionary<int, IDictionary<int, float[]>> ReadWeldStresses(IAnalysisModel analysisModel, IConnectionModel ConnectionModel)
		{
			IGeneralResultsReader reader = newSolverManager.GetReader(TypeResults.eAnalysisModelWeldResultValueStresses);
			reader.ResultSettings = resultData.ResultsSettings;
			IDictionary<int, IDictionary<int, float[]>> stresses = new Dictionary<int, IDictionary<int, float[]>>();
			reader.GetWeldValueStressElements(analysisModel, stresses);
			return stresses;
		}

		/// <summary>
		/// Reads weld criteria arrays for the current Directory, in the same weld-then-element
		/// layout as the stresses.
		/// </summary>
		private IDictionary<int, IDictionary<int, float[]>> ReadWeldCriteria(IAnalysisModel analysisModel, IConnectionModel ConnectionModel)
		{
			IGeneralResultsReader reader = newSolverManager.GetReader(TypeResults.eAnalysisModelWeldResultValueCriterions);
			reader.ResultSettings = resultData.ResultsSettings;
			IDictionary<int, IDictionary<int, float[]>> criteria = new Dictionary<int, IDictionary<int, float[]>>();
			reader.GetWeldValueCriteriaElements(analysisModel, criteria);
			return criteria;
		}
	}
}

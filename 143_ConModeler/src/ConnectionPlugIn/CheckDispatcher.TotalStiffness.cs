/*
 * Builds the resistance, total-capacity and joint-stiffness results for a connection check from
 * its fastener grids and from finite-element results stored per load case. CalculateResistances
 * fills a dictionary keyed by fastener id, and a fastener that already has a record keeps it.
 * SetCheckResultTotal and SetCheckResultStifffness read solver results for each filtered load
 * case. They first point the shared analysis model's Directory at the folder of that case's result
 * file, so each query depends on the Directory set just before it. In SetCheckResultStifffness,
 * reference-node deformations from the main and stiffness models are combined into N, Mx, My and
 * Mz records. GetStiffness then interpolates these records along their capacity curves.
 */
using AnalysisModel;
using AnalysisModelCreatorConnection;
using GALVENO;
using CI.Geometry3D;
using CI.GiCL2D;
using GALVENO.Results;
using ConModeler.ConnectionPlugIn.Data;
using ConModeler.ConnectionPlugIn.FEM;
using ConModeler.ConnectionPlugIn.Service.MPRL;
using ConModeler.ConnectionPlugIn.Service.Tools;
using SyneLin.ConnectionBuilder;
using SyneLin.ConnectionCalculator;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;
using SyneLin.WsWcfService;
using PrideZa.BimApi;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionChecks.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ConModeler.ConnectionPlugIn
{
    public partial class CheckDispatcher
    {
		/// <summary>
		/// Adds one record to boltCheckDatas for each fastener in each grid that SelectedItem
		/// accepts; a fastener id already present is skipped, so a later call with other flags only
		/// adds the missing records. The load case name and id written into every new record come
		/// from the first entry of calcCasesFiltered, or are an empty string and 0 when no case is
		/// given.
		/// </summary>
		private void CalculateResistances(bool anchor, BoltShearType boltShearType, Dictionary<int, BoltCheckResData> boltCheckDatas,
			IDictionary<int, ConnectionCalcCase> calcCasesFiltered, ICalculator connectionCalculator, ICalculatorFormulas connectionCalculatorFormulas, IConnectionSetup connectionSetup)
		{

			string boltTension = string.Empty;
			int cid = 0;
			if (calcCasesFiltered.Any())
			{
				var first = calcCasesFiltered.FirstOrDefault();
				boltTension = first.Value.Name;
				cid = first.Value.Id;
			}
			// Computed once here and passed unchanged to every CreateBoltData call in the loop
			// below.
			var PlateNotConnected = GetPlateNotConnected(ConnectionModel);
			int selectedGrids = 0;
			foreach (var cng in ConnectionModel.ConnectorGrids.Values)
			{
				// Timber bolt grids get no record at all.
				if (AnalysisModelCreatorOperations.IsTimberGrid(cng as IBoltGrid))
					continue;
				string prefix = ConnectionBasicConstants.BoltLabel;
				IPlate baseplate = null;
				// For an anchor grid the label prefix changes and its base plate is looked up;
				// isbp is true only when a base plate is found, so an anchor grid without one is
				// handled as a bolt grid by SelectedItem and by the punching branch.
				IAnchorGrid agrid = cng as IAnchorGrid;
				if (agrid != null)
				{
					baseplate = AnalysisModelCreatorOperations.AnchorBasePlate(agrid);
					prefix = ConnectionBasicConstants.AnchorLabel;
				}
				bool isbp = baseplate != null;

				if (SelectedItem(anchor, boltShearType, isbp, cng))
				{
					selectedGrids++;
					foreach (var bolt in cng.Fasteners)
					{
						BoltData boltData = CreateBoltData(bolt.Properties, cng, isbp,
							connectionSetup.ApplyBetapInfluence, PlateNotConnected);
						boltData.DecreaseFtrd = connectionSetup.DecreasingFtrd;

						BoltCheckResData boltCheckData;
						// Resistances are computed only when the fastener has no record yet, so
						// the first grid or call that reaches a fastener fixes its values.
						if (!boltCheckDatas.TryGetValue(bolt.UniqueId, out boltCheckData))
						{
							boltCheckData = new BoltCheckResData();
							boltCheckData.Name = string.Format("{0}{1}", prefix, ConnectionModelTools.MaskNodeId(bolt.UniqueId));
							boltCheckData.BoltAssemblyName = bolt.Properties.BoltAssemblyName;
							boltCheckData.LoadCase = boltTension;
							boltCheckData.BoltTensionForceLoadcase = boltTension;
							boltCheckData.BoltShearForceLoadcase = boltTension;
							boltCheckData.BoltInteractionLoadcase = boltTension;
							boltCheckData.BoltTensionForceLoadcaseId = cid;
							boltCheckData.BoltShearForceLoadcaseId = cid;
							boltCheckData.BoltInteractionLoadcaseId = cid;
							boltCheckData.Id = bolt.UniqueId;
							boltCheckData.BoltTensionResistance = connectionCalculator.BoltTensionResistance(boltData);
							boltCheckData.BoltShearResistance = connectionCalculator.BotlShearResistance(boltData);
							boltCheckData.ConcretePryOutfailure = true;
							boltCheckData.ConcreteEdgefailure = true;
							boltCheckData.Detailing = true;
							boltCheckData.DetailingMsg = "OK";
							boltCheckData.Anchor = isbp;
							boltCheckData.CrossThread = boltData.CrossThread;
							if (isbp)
							{
								// The anchor stiffness is gross area × modulus / length, with
								// length = diameter × AnchorLengthForStiffness; for example, an
								// area of 0.0003, a diameter of 0.02 and a factor of 8 give a
								// length of 0.16 and a stiffness of 0.0003 × 2.1E11 / 0.16 =
								// 3.9375E8.
								const double elasticModulus = 2.1E5 * 1E6;
								double length = bolt.Properties.Diameter * connectionSetup.AnchorLengthForStiffness;
								boltCheckData.AnchorStiffness = boltData.GrossArea * elasticModulus / length;
							}
							// BP
							if (!isbp)
							{
								// Bolt punching is checked against the first and the last
								// connected plate, and the smaller value is kept; for example,
								// res1 = 120 and res2 = 95 keep 95 and take the formulas from the
								// last plate, which also wins a tie. ConnectedParts must not be
								// empty here.
								var first = cng.ConnectedParts[0];
								IPlate platefirst = first.Plate;
								double fu1 = AnalysisModelCreatorOperations.GetMaterialFu(platefirst.Material, platefirst.Thickness);
								double res1 = connectionCalculator.PunchingShearResistance(boltData, fu1, platefirst.Thickness);
								var last = cng.ConnectedParts[cng.ConnectedParts.Count - 1];
								IPlate plateLast = last.Plate;
								double fu2 = AnalysisModelCreatorOperations.GetMaterialFu(plateLast.Material, plateLast.Thickness); ;
								double res2 = connectionCalculator.PunchingShearResistance(boltData, fu2, plateLast.Thickness);
								var res = Math.Min(res1, res2);
								// A stored value of at most 0.001 counts as not yet calculated, so
								// the new result replaces it; otherwise only a smaller resistance
								// replaces it.
								if (boltCheckData.BoltPunchingResistance > res ||
									boltCheckData.BoltPunchingResistance <= 0.001)
								{
									boltCheckData.BoltPunchingResistance = res;
									if (res1 < res2)
										connectionCalculatorFormulas.SetFormulasDataPunching(boltCheckData, fu1, platefirst.Thickness, boltData.HeadDiameter);
									else
										connectionCalculatorFormulas.SetFormulasDataPunching(boltCheckData, fu2, plateLast.Thickness, boltData.HeadDiameter);
								}
							}
							else  // AB
							{
								var plate = baseplate;
								double fu = AnalysisModelCreatorOperations.GetMaterialFu(plate.Material, plate.Thickness);
								var res = connectionCalculator.PunchingShearResistance(boltData, fu, plate.Thickness);
								if (boltCheckData.BoltPunchingResistance > res ||
									boltCheckData.BoltPunchingResistance <= 0.001) // not calculated
								{
									boltCheckData.BoltPunchingResistance = res;
									connectionCalculatorFormulas.SetFormulasDataPunching(boltCheckData, fu, plate.Thickness, boltData.HeadDiameter);
								}
								// N0rkc depends on the anchor grid's concrete block, the fastener
								// length and the cracked-concrete setting.
								boltCheckData.N0rkc = connectionCalculator.CalculateN0rkc(agrid.ConcreteBlock, bolt.Length, connectionSetup.CrackedConcrete);
							}
							connectionCalculatorFormulas.SetFormulasBoltTensionShear(boltCheckData, boltData);
							boltCheckData.GammaInstN = connectionSetup.GammaInst;
							// Starts empty; per-load-case forces are added elsewhere under the
							// case id.
							boltCheckData.ForcesAllLoadCases = new Dictionary<int, float[]>();
							boltCheckDatas.Add(bolt.UniqueId, boltCheckData);

						}
					}
				}
			}
		}

		/// <summary>
		/// In anchor mode only grids with a base plate pass. In bolt mode, base-plate grids are
		/// rejected and bolt grids are filtered by ApplyInteractionBolt: a Tension request rejects
		/// grids set to Interaction or Shear, and any other request rejects grids set to Tension.
		/// Grids that are not bolt grids pass unfiltered in bolt mode.
		/// </summary>
		private bool SelectedItem(bool anchor, BoltShearType boltShearType, bool isbp, IFastenerGrid grid)
		{
			if (anchor)
			{
				if (!isbp)
					return false;
			}
			else
			{
				if (isbp)
					return false;
				// bolt
				if (grid is IBoltGrid bolt)
				{
					switch (boltShearType)
					{
						case BoltShearType.Tension:
							{
								if (bolt.ApplyInteractionBolt == BoltShearType.Interaction || 
									bolt.ApplyInteractionBolt == BoltShearType.Shear)
									return false;
								break;
							}
						default:
							{
								if (bolt.ApplyInteractionBolt == BoltShearType.Tension)
									return false;
								break;
							}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// The last argument is true only for the AISC_C360_16_LRFD subcode; all other inputs are
		/// passed through as given.
		/// </summary>
		private BoltData CreateBoltData(IConnectorProperties boltProperties, IFastenerGrid cng, bool isbp, bool applyBetapInfluence, IList<int> plateNotConnected)
		{
			return AnalysisModelCreatorOperations.CreateBoltData(boltProperties, cng, isbp, applyBetapInfluence, plateNotConnected, DesignSubcode == AmericanSubcode.AISC_C360_16_LRFD);
		}

		internal static IList<int> GetPlateNotConnected(IConnectionModel connectionModel)
		{
			return AnalysisModelCreatorOperations.GetPlateNotConnected(connectionModel);
		}

		/// <summary>
		/// Creates one AnalysisCheckResData per filtered case, keyed by the case key. A case
		/// without a total result path keeps the default values of a new record; a case whose
		/// solver status fails gets 0 applied load, a failed status and the solver's message.
		/// </summary>
		public void SetCheckResultTotal(CheckResultsData checkData, IConnectionSetup connectionSetup, IDictionary<int, ConnectionCalcCase> calcCasesFiltered,
		IConItemFEM connItemFEM, IConItemChecks connItemChecks)
		{
			IDictionary<int, string> nasPathsTotal = ConnectionEditorAnalysis.GetNasPathTotal(nasPaths, conItemFEM.AnalysisModel.FileNameNoExt);
			checkData.TotalCapacity = new Dictionary<int, AnalysisCheckResData>();
			foreach (var calcCase in calcCasesFiltered)
			{
				var loadCaseName = calcCase.Value.Name;
				var loadCaseId = calcCase.Key;
				AnalysisCheckResData analysisCheckResData = new AnalysisCheckResData();
				analysisCheckResData.LoadCase = loadCaseName;
				analysisCheckResData.Name = loadCaseName;
				analysisCheckResData.LoadCaseId = loadCaseId;
				checkData.TotalCapacity.Add(loadCaseId, analysisCheckResData);
				string nasPath = string.Empty;
				if (nasPathsTotal.TryGetValue(loadCaseId, out nasPath))
				{
					// Directory is switched so that SolverStatus and GetLoadFactors read this
					// case's results; it is restored after the block so later code sees the
					// original folder.
					string currentDir = connItemFEM.AnalysisModel.Directory;
					connItemFEM.AnalysisModel.Directory = Path.GetDirectoryName(nasPath);
					if (connItemFEM.AnalysisModel.SolverStatus(out ISolverStatus status))
					{
						analysisCheckResData.AppliedLoadPercentage = 1.0;
						analysisCheckResData.CriticalLoadCoeff = 0.0;
						analysisCheckResData.CheckStatus = true;
						analysisCheckResData.Message = string.Empty;
						var factors = connItemChecks.GetLoadFactors(connItemFEM.AnalysisModel);
						if (factors.Any())
						{
							// The last load factor is the fraction of the load that was reached;
							// for example, factors [0.25, 0.6, 0.85] give 0.85, and the case fails
							// because this is below 1.0.
							analysisCheckResData.AppliedLoadPercentage = factors[factors.Count - 1];
							if (analysisCheckResData.AppliedLoadPercentage < 1.0)
								analysisCheckResData.CheckStatus = false;
							SetTotalDataPoints(analysisCheckResData.Points, connItemFEM.AnalysisModel, factors, out double maxPlateEps, out double maxWeldEps);
							analysisCheckResData.MaxPlateEps = maxPlateEps;
							analysisCheckResData.MaxWeldEps = maxWeldEps;
						}
					}
					else
					{
						analysisCheckResData.AppliedLoadPercentage = 0.0;
						analysisCheckResData.CheckStatus = false;
						analysisCheckResData.Message = status.Message;
					}
					connItemFEM.AnalysisModel.Directory = currentDir;
				}
			}
		}

		/// <summary>
		/// Builds a curve that starts at the origin and adds one point per load step, with x =
		/// eps[i] and y = factor[i]; eps must end up with at least factors.Count values. The
		/// criteria files are opened before the reads and closed after the points are built.
		/// </summary>
		private void SetTotalDataPoints(IList<Point2D> points, IAnalysisModel analysisModel, IList<double> factors, out double maxPlateEps, out double maxWeldEps)
		{
			IList<double> eps = new List<double>(factors.Count);
			var solverK2Files = new SolverK2Files();
			solverK2Files.OpenCriteriaFilesTotal(analysisModel, factors.Count);
			solverK2Files.GetMaxCriteriaValuesAllLCS(analysisModel, eps, factors.Count);
			solverK2Files.GetMaxCriteriaValuesLastLCS(analysisModel, factors.Count, out maxPlateEps, out maxWeldEps);
			Point2D point2D = new Point2D(0.0, 0.0);
			points.Add(point2D);
			for (int i = 0; i < factors.Count; ++i)
			{
				double y = factors[i];
				Point2D p = new Point2D(eps[i], y);
				points.Add(p);
			}
			solverK2Files.CloseCriteriaFiles();
		}

		/// <summary>
		/// Only the analysed beam is processed, and only when it lies at the start or end of its
		/// reference line (0 or 1 within 0.001) and has IBeamProperties and supported edges. The
		/// counter i is shared by Stiffnesess and StiffnesessAxial, so keys start at 1 and are
		/// unique across both dictionaries.
		/// </summary>
		public void SetCheckResultStifffness(CheckResultsData checkData, IConnectionSetup connectionSetup, IDictionary<int, ConnectionCalcCase> calcCasesFiltered)
		{
			var nasPathsLimit15 = ConnectionEditorAnalysis.GetNasPathCapacity(nasPaths, conItemFEM.AnalysisModel.FileNameNoExt, ConnectionEditorAnalysis.CapacityLimit.Capacity15);
			var nasPathsLimit05 = ConnectionEditorAnalysis.GetNasPathCapacity(nasPaths, conItemFEM.AnalysisModel.FileNameNoExt, ConnectionEditorAnalysis.CapacityLimit.Capacity05);
			int i = 1;
			checkData.Stiffnesess = new Dictionary<int, StiffnessChekData>();
			checkData.StiffnesessAxial = new Dictionary<int, StiffnessChekData>();

			var nasPathsStiffness = ConnectionEditorAnalysis.GetNasPathStiffness(nasPaths, conItemFEM.AnalysisModel.FileNameNoExt);
			double LimitDegree25 = 0.0;
			double LimitDegree05 = 0.0;
			SetStiffnesLimits(out LimitDegree25, out LimitDegree05);
			IConnectedBeam analysedBeam = AnalysisModelCreatorOperations.GetAnalysedBeam(ConnectionModel);
			foreach (var beam in ConnectionModel.Beams)
			{
				if (beam.Value != analysedBeam)
					continue;
				if (!(beam.Value.PositionOnRefLine.IsEqual(0.0, 0.001) || beam.Value.PositionOnRefLine.IsEqual(1.0, 0.001)))
					continue;
				var beamProperties = beam.Value.Parameters as IBeamProperties;
				if (beamProperties == null || beam.Value.SupportedEdges == null || 0 == beam.Value.SupportedEdges.Count)
					continue;
				// In eStiffness mode the beam is skipped unless GetBearingAnalysed returns true;
				// in eStressStrain and eMaxCapacity mode it is skipped when it returns true. Old
				// base-plate data with a single beam overrides both flags, so no mode skips it.
				bool flagNotBearing = GetBearingAnalysed(beam.Value);
				bool bearingCheck = flagNotBearing;
				if (ConnectionModelHelper.GetIsDataBp(ConnectionModel) && 1 == ConnectionModel.Beams.Count) // old BP
				{
					flagNotBearing = true;
					bearingCheck = false;
				}
				if (AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eStiffness && !flagNotBearing)
					continue;
				if ((AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eStressStrain ||
					AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eMaxCapacity) && bearingCheck)
					continue;
				double l1 = beamProperties.TheoreticalLengthY;
				double l2 = beamProperties.TheoreticalLengthZ;
				bool MycAdded = false;
				bool NcAdded = false;
				IList<StiffnessChekData> mzStiff = new List<StiffnessChekData>();
				foreach (var loadCase in calcCasesFiltered)
				{
					var calcCase = loadCase.Value;
					var loadCaseName = loadCase.Value.Name;
					double[] beamLoad = null;
					// GetBeamLoad leaves beamLoad null when the beam has no load in this case, and
					// the case is then skipped.
					GetBeamLoad(beam.Value, calcCase, ref beamLoad);
					if (beamLoad == null)
						continue;
					int loadCaseId = loadCase.Key;
					var connectedBeam = beam.Value;
					// The three load values are scaled by the same factor k from LoadInteaction,
					// and the plastic moment halves are then adapted to the scaled moments. k is
					// used again below to divide the load proportion.
					double Mypl = 0.5 * AnalysisModelCreatorOperations.Mpl(connectedBeam, 4); // load y 
					double Mzpl = 0.5 * AnalysisModelCreatorOperations.Mpl(connectedBeam, 5);// load z 
					double nx = beamLoad[0];
					double myz = beamLoad[4];
					double mzy = beamLoad[5];
					double mxx = beamLoad[3];
					double nxOrg = nx;
					double k = AnalysisModelCreatorOperations.LoadInteaction(nx, myz, mzy, nxOrg, Mypl, Mzpl);
					nx *= k;
					myz *= k;
					mzy *= k;
					Mypl = AnalysisModelCreatorOperations.AdaptLoadVal(myz, Mypl);
					Mzpl = AnalysisModelCreatorOperations.AdaptLoadVal(mzy, Mzpl);
					// nodeDeformation stays all zeros unless stiffness-model results exist; in
					// that case it receives an unscaled copy of the frame deformation and is
					// passed to SetDataCapacity.
					float[] nodeDeformation = new float[6];
					float[] nodeDeformationFrame = new float[6];
					float[] nodeDeformation1 = null;
					// The main-model deformation is corrected by subtracting the stiffness-model
					// deformation scaled by lastFactor / k; for example, a last factor of 0.8 and
					// k = 2 give 0.4, so a frame value of 0.01 becomes 0.004 and a total of 0.012
					// becomes 0.008. Missing load factors give a proportion of 1 before the
					// division.
					if (GetRefNodeDeformation(beam.Value, loadCaseId, nasPaths, conItemFEM.AnalysisModel, ref nodeDeformation1))
					{
						if (GetRefNodeDeformation(beam.Value, loadCaseId, nasPathsStiffness, conItemFEM.AnalysisModelStiffness, ref nodeDeformationFrame))
						{
							LinearDeformation(nodeDeformation, nodeDeformationFrame);
							var factors = GetLoadFactors(loadCaseId, nasPaths, conItemFEM.AnalysisModel);
							float prop = GetPropValue(factors);
							prop /= (float)k;
							InerpolationDeformation(prop, nodeDeformationFrame);
							for (int p = 0; p < 6; p++)
								SubtractDeformation(nodeDeformation1, nodeDeformationFrame, p);
						}
						// The first three and the last three deformation components are
						// transformed separately into the beam's local system; Dx comes from the
						// first group, and the values for Mx, My and Mz come from the second.
						Vector3D pL1 = ((ICompoundConnectionPart)beam.Value).LCS.TransformToLCS(new Vector3D(nodeDeformation1[0], nodeDeformation1[1], nodeDeformation1[2]));
						Vector3D pL2 = ((ICompoundConnectionPart)beam.Value).LCS.TransformToLCS(new Vector3D(nodeDeformation1[3], nodeDeformation1[4], nodeDeformation1[5]));
						double lv1 = pL2.DirectionX;
						double rad1 = pL2.DirectionY;
						double rad2 = pL2.DirectionZ;
						double dx = pL1.DirectionX;
						//oAxial
						if (!beamLoad[0].IsEqual(0.0, 0.001))
						{
							var stiff = new StiffnessChekData();
							if (!NcAdded)
							{
								stiff.Name = beam.Value.Name;
								stiff.Component = "N";
								NcAdded = true;
							}
							stiff.ComponentId = StiffnessChekData.LoadComponent.Nx;
							stiff.LoadCase = loadCaseName;
							stiff.LoadCaseId = loadCaseId;
							stiff.NxStart = nx;
							stiff.Nx = beamLoad[0];

							stiff.Dx = Math.Abs(dx);
							// Kx uses the scaled force; with DeformationCapacity on, Dx is
							// replaced by the magnitude of the rotation value that GetStiffness
							// interpolates at the unscaled Nx.
							stiff.Kx = CalcStiffness(0.0, dx, nx);
							if (connectionSetup.DeformationCapacity)
							{
								SetDataCapacity(beam.Value, stiff, loadCaseId, nasPathsLimit15, conItemFEM.AnalysisModel, nodeDeformation);
								SetDataCapacityRd(beam.Value, stiff, loadCaseId, nasPathsLimit05, conItemFEM.AnalysisModel);
								if (GetStiffness(stiff, stiff.Nx, out double sj, out double rj))
								{
									stiff.Dx = Math.Abs(rj);
								}
							}
							checkData.StiffnesessAxial.Add(i++, stiff);
						}
						if (!beamLoad[3].IsEqual(0.0, 0.001))
						{
							var stiff = new StiffnessChekData();
							if (!MycAdded)
							{
								stiff.Name = beam.Value.Name;
								MycAdded = true;
							}
							stiff.Component = "Mx";
							stiff.ComponentId = StiffnessChekData.LoadComponent.Mx;
							stiff.LoadCase = loadCaseName;
							stiff.LoadCaseId = loadCaseId;
							stiff.TheoreticalLength = l1;
							stiff.MxStart = mxx;
							stiff.Myz = beamLoad[3]; // moment

							stiff.Ryz = lv1;
							// Mx gets fixed limits of a large rigid value and 0 for pinned; with
							// DeformationCapacity on, both become NaN and the classification is
							// left empty.
							stiff.KyzLimitRigid = 100000000000;
							stiff.KyzLimitPinned = 0.0;
							if (connectionSetup.DeformationCapacity)
							{
								SetDataCapacity(beam.Value, stiff, loadCaseId, nasPathsLimit15, conItemFEM.AnalysisModel, nodeDeformation);
								SetDataCapacityRd(beam.Value, stiff, loadCaseId, nasPathsLimit05, conItemFEM.AnalysisModel);
								SetStiffnessInitial(stiff);
								SetStiffnessSecant(stiff);
								SetRotationalCapacity(stiff);
								stiff.KyzClassification = string.Empty;
								stiff.KyzLimitRigid = double.NaN;
								stiff.KyzLimitPinned = double.NaN;
							}
							checkData.Stiffnesess.Add(i++, stiff);
						}
						if (!beamLoad[4].IsEqual(0.0, 0.001))
						{
							var stiff = new StiffnessChekData();
							if (!MycAdded)
							{
								stiff.Name = beam.Value.Name;
								MycAdded = true;
							}
							stiff.Component = "My";
							stiff.ComponentId = StiffnessChekData.LoadComponent.My;
							stiff.LoadCase = loadCaseName;
							stiff.LoadCaseId = loadCaseId;
							stiff.TheoreticalLength = l1;
							stiff.MyStart = Mypl;
							stiff.Myz = beamLoad[4]; // moment

							stiff.Ryz = rad1;
							// My limits come from the degree limits in SetStiffnesLimits and
							// length l1; Mz uses CalcLimitZ with l2.
							stiff.KyzLimitRigid = CalcLimitY(LimitDegree25, beam.Value.CrossSection, l1);
							stiff.KyzLimitPinned = CalcLimitY(LimitDegree05, beam.Value.CrossSection, l1);
							if (connectionSetup.DeformationCapacity)
							{
								SetDataCapacity(beam.Value, stiff, loadCaseId, nasPathsLimit15, conItemFEM.AnalysisModel, nodeDeformation);
								SetDataCapacityRd(beam.Value, stiff, loadCaseId, nasPathsLimit05, conItemFEM.AnalysisModel);
								// SetStiffnessInitial and GetClassification read NMjrd and the
								// curve points, so they must run after the two capacity calls; the
								// classification must follow SetStiffnessInitial because it
								// compares Sjini.
								SetStiffnessInitial(stiff);
								SetStiffnessSecant(stiff);
								stiff.KyzClassification = GetClassification(stiff.Sjini, stiff.KyzLimitRigid, stiff.KyzLimitPinned);
								SetRotationalCapacity(stiff);
								if (GetStiffness(stiff, stiff.NMjrd, out double sj, out double rj))
								{
									stiff.RyzCapacity = rj;
								}
							}
							checkData.Stiffnesess.Add(i++, stiff);
						}
						if (!beamLoad[5].IsEqual(0.0, 0.001))
						{
							var stiff = new StiffnessChekData();
							if (!MycAdded)
							{
								stiff.Name = beam.Value.Name;
								MycAdded = true;
							}
							stiff.Component = "Mz";
							stiff.ComponentId = StiffnessChekData.LoadComponent.Mz;
							stiff.LoadCase = loadCaseName;
							stiff.LoadCaseId = loadCaseId;
							stiff.TheoreticalLength = l2;
							stiff.MzStart = Mzpl;
							stiff.Myz = beamLoad[5]; // moment

							stiff.Ryz = rad2;
							stiff.KyzLimitRigid = CalcLimitZ(LimitDegree25, beam.Value.CrossSection, l2);
							stiff.KyzLimitPinned = CalcLimitZ(LimitDegree05, beam.Value.CrossSection, l2);
							if (connectionSetup.DeformationCapacity)
							{
								SetDataCapacity(beam.Value, stiff, loadCaseId, nasPathsLimit15, conItemFEM.AnalysisModel, nodeDeformation);
								SetDataCapacityRd(beam.Value, stiff, loadCaseId, nasPathsLimit05, conItemFEM.AnalysisModel);
								SetStiffnessInitial(stiff);
								SetStiffnessSecant(stiff);
								stiff.KyzClassification = GetClassification(stiff.Sjini, stiff.KyzLimitRigid, stiff.KyzLimitPinned);
								SetRotationalCapacity(stiff);
								if (GetStiffness(stiff, stiff.NMjrd, out double sj, out double rj))
								{
									stiff.RyzCapacity = rj;
								}
							}
							// Mz records are held back and added after all load cases, so their
							// keys follow every N, Mx and My record of this beam.
							mzStiff.Add(stiff);
						}
					}
				}
				foreach (var stiffD in mzStiff)
					checkData.Stiffnesess.Add(i++, stiffD);
			}
		}

		/// <summary>
		/// Points the model's Directory at the case's result folder and leaves it there. Returns
		/// null when the case has no path or the solver status fails; GetPropValue then uses 1.
		/// </summary>
		private IList<double> GetLoadFactors(int loadCaseId, IDictionary<int, string> nasPaths, IAnalysisModel analysisModel)
		{
			string nasPath = string.Empty;
			if (nasPaths.TryGetValue(loadCaseId, out nasPath))
			{
				analysisModel.Directory = Path.GetDirectoryName(nasPath);
				if (analysisModel.SolverStatus(out ISolverStatus status))
				{
					return GetLoadFactors(analysisModel);
				}
			}
			return null;
		}

		/// <summary>
		/// Copies element by element; trg must be at least as long as src.
		/// </summary>
		private void LinearDeformation(float[] trg, float[] src)
		{
			for (int i = 0; i < src.Length; ++i)
			{
				trg[i] = src[i];
			}
		}

		/// <summary>
		/// Scales the array in place, so the caller's array is changed.
		/// </summary>
		private void InerpolationDeformation(float prop, float[] nodeDeformationFrame)
		{
			for (int i = 0; i < nodeDeformationFrame.Length; ++i)
			{
				nodeDeformationFrame[i] *= prop;
			}
		}

		private float GetPropValue(IList<double> factors)
		{
			if (factors != null && factors.Any())
				return (float)factors.Last();
			return 1.0f;
		}

		/// <summary>
		/// The rotation capacity is the x value of the last curve point; the field is left
		/// unchanged when there are no points.
		/// </summary>
		private void SetRotationalCapacity(StiffnessChekData stiff)
		{
			// Rd
			if (stiff.Points.Any())
			{
				Point2D point = stiff.Points.LastOrDefault();
				stiff.RyzCapacity = point.X;
			}
		}

		private void SetStiffnesLimits(out double braced, out double pinned)
		{
			// Limits are in degrees: 20 for rigid and 2 for pinned regardless of bracing; the Euro,
			// Dutch and NBN codes use 8 braced or 25 unbraced for rigid, 0.5 for pinned.
			double braced1 = 20.0; //deg
			double pinned1 = 2.0;//deg
			switch (DesignCode)
			{
				case CodeType.EuroCode:
				case CodeType.DutchCode:
				case CodeType.NbnCode:
					{
						braced1 = connectionSetup.StiffnessFrameBraced ? 8.0 : 25.0;
						pinned1 = 0.5;
					}; break;
			}
			braced = braced1; pinned = pinned1;
		}

		/// <summary>
		/// When the frame part is larger in magnitude than the total, the result is clamped to
		/// ±1E-9 with the sign of the total (+ when the total is 0), so the sign never flips; for
		/// example, nd = -0.002 and fr = 0.005 give -1E-9.
		/// </summary>
		private void SubtractDeformation(float[] nodeDeformation, float[] nodeDeformationFrame, int p)
		{
			float nd = nodeDeformation[p];
			float fr = nodeDeformationFrame[p];

			if (Math.Abs(fr) > Math.Abs(nd))
			{
				if (nd < 0)
					nodeDeformation[p] = -1.0E-9f;
				else
					nodeDeformation[p] = 1.0E-9f;
			}
			else
				nodeDeformation[p] = nd - fr;
		}

		/// <summary>
		/// Secant stiffness is taken at the applied moment Myz. A value above 10 × the rigid limit
		/// is treated as infinite; for example, a limit of 5000 turns Kyz = 60000 into infinity.
		/// </summary>
		private void SetStiffnessSecant(StiffnessChekData stiff)
		{
			double value = stiff.Myz;
			if (GetStiffness(stiff, value, out double sj, out double rj))
			{
				stiff.Kyz = sj;
				stiff.Ryz = rj;
			}
			if ((stiff.KyzLimitRigid * 10.0) < stiff.Kyz)
			{
				stiff.Kyz = double.PositiveInfinity;
			}
		}

		private void SetStiffnessInitial(StiffnessChekData stiff)
		{
			// Initial stiffness is read at two thirds of NMjrd; for example, NMjrd = 90 gives 60.
			// The same 10× rigid-limit cap as the secant applies.
			double value = stiff.NMjrd * 2.0 / 3.0;
			if (GetStiffness(stiff, value, out double sj, out double rj))
				stiff.Sjini = sj;
			if ((stiff.KyzLimitRigid * 10.0) < stiff.Sjini)
				stiff.Sjini = double.PositiveInfinity;
		}

		/// <summary>
		/// Turns each curve point into a secant Y/X; a point with X of 0 uses the next point's
		/// ratio, and the last such point keeps 0. It then finds the first segment whose Y range
		/// contains value and interpolates the secant. For example, points (0,0), (0.001,50),
		/// (0.004,100) give secants 50000, 50000, 25000; value 60 gives 45000, so rj = 60/45000 ≈
		/// 0.00133. Returns false when no segment brackets value.
		/// </summary>
		private bool GetStiffness(StiffnessChekData stiff, double value, out double sj, out double rj)
		{
			sj = 0.0;
			rj = 0.0;
			IList<Point3D> sjs = new List<Point3D>(stiff.Points.Count);
			for (int i = 0; i < stiff.Points.Count; ++i)
			{
				double myz = stiff.Points[i].Y;
				double theta = stiff.Points[i].X;
				double svv = 0.0;
				if (!theta.IsEqual(0.0, 1E-10))
					svv = myz / theta;
				else if (i < (stiff.Points.Count - 1))
				{
					// next
					double myz2 = stiff.Points[i + 1].Y;
					double theta2 = stiff.Points[i + 1].X;
					svv = myz2 / theta2;
				}
				Point3D ptA = new Point3D(svv, myz, 0.0);
				sjs.Add(ptA);
			}
			for (int i = 0; i < sjs.Count - 1; ++i)
			{
				double myz1 = sjs[i].Y;
				double myz2 = sjs[i + 1].Y;
				double theta1 = sjs[i].X;
				double theta2 = sjs[i + 1].X;
				if (myz1 < myz2)
				{
					if (myz1 <= value && value <= myz2)
					{
						double fi = 0.0;
						if (LinearInterpolation(value, myz1, myz2, theta1, theta2, out fi))
						{
							sj = Math.Abs(fi);
							rj = value / fi;
							return true;
						}
					}
				}
				else
				{
					if (myz2 <= value && value <= myz1)
					{
						double fi = 0.0;
						if (LinearInterpolation(value, myz2, myz1, theta2, theta1, out fi))
						{
							sj = Math.Abs(fi);
							rj = value / fi;
							return true;
						}
					}
				}
			}
			return false;
		}

		private bool LinearInterpolation(double value, double y0, double y1, double x0, double x1, out double fi)
		{
			fi = 0.0;
			double dx = x1 - x0;
			double dy = y1 - y0;
			double da = value - y0;

			if (!dy.IsEqual(0.0, 1E-10))
			{
				// Solves for x on the line through (x0,y0) and (x1,y1) at y = value; a flat
				// segment (dy within 1E-10 of 0) gives false, and the segment search continues.
				double kval = (da * dx) / dy;
				fi = x0 + kval;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Reads load factors from the Capacity05 results of the case and passes them to
		/// SetCapacityLimits. Nothing is set when the path is missing or the solver status fails,
		/// and Directory is left pointing at that folder.
		/// </summary>
		private void SetDataCapacityRd(IConnectedBeam connectedBeam, StiffnessChekData stiff,
			int loadCaseId, IDictionary<int, string> nasPathsCapacity, IAnalysisModel analysisModel)
		{
			string nasPath = string.Empty;
			if (nasPathsCapacity.TryGetValue(loadCaseId, out nasPath))
			{
				analysisModel.Directory = Path.GetDirectoryName(nasPath);
				if (analysisModel.SolverStatus(out ISolverStatus status))
				{
					var factors = GetLoadFactors(analysisModel);
					SetCapacityLimits(connectedBeam, stiff, factors);
				}
			}
		}
	}
}

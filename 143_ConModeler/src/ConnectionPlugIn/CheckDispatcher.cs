/*
 * Runs connection design checks on finite-element solver results, one load case at a time, and
 * keeps the governing result for each anchor or base plate. For each filtered calculation case,
 * the shared analysis model is pointed at that case's result folder. Member forces for each anchor
 * are then read, turned into resultants and divided by resistances from the calculator. A new
 * result replaces the stored one only when it is at least as severe (anchors) or strictly more
 * severe (base-plate shear), so the dictionaries end up holding the worst case per element. Other
 * methods build shared bolt-info records, transfer loads into vectors, run detailing checks and
 * set anchor element axes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using Acadp = AnalysisModelCreatorConnection.AnalysisModelCreatorOperations;

namespace ConModeler.ConnectionPlugIn
{
	public partial class CheckDispatcher
	{
		/// <summary>
		/// Check results held by this part of the class; the public methods below take their own
		/// checkData argument instead.
		/// </summary>
		private CheckResultsData checkData;
		
		/// <summary>
		/// Maps each calculation case id to a solver file path; only the directory of that path is
		/// used, to repoint the analysis model before its results are read. Cases with no entry are
		/// skipped.
		/// </summary>
		private IDictionary<int, string> nasPaths;

		private IConnectionSetup connectionSetup;
		private GALVENO.Results.Presenter.IResultsData resultData;
		
		private ConnectionDataContract connectionWsData;
		private IConItemChecks conItemChecks;

		/// <summary>
		/// Its AnalysisModel is shared, mutable state: each loop sets its Directory before calling
		/// SolverStatus and reading forces, so those calls must stay in that order.
		/// </summary>
		private IConItemFEM conItemFEM;

		/// <summary>
		/// Fills anchorCheckDatas with one governing result per anchor id for every anchor grid,
		/// whatever its base-plate contact type. Per load case it reads bolt member forces,
		/// computes bending, shear, compression, interaction and bearing utilizations, and merges
		/// them into the dictionary by MaxUnityCheck.
		/// </summary>
		public void SetCheckResultsAnchors(Dictionary<int, BoltCheckResData> anchorCheckDatas, IDictionary<int, SyneLin.Connections.Model.ConnectionCalcCase> calcCasesFiltered, SyneLin.ConnectionCalculator.ICalculator connectionCalculator, ICalculatorFormulas connectionCalculatorFormulas, IConnectionSetup connectionSetup)
		{
			foreach (var cc in calcCasesFiltered)
			{
				var calcCase = cc.Value;
				var lcName = cc.Value.Name;
				var lcId = cc.Key;

				string nasPath = string.Empty;
				// Load cases without a stored solver path produce no results and leave existing
				// entries untouched.
				if (nasPaths.TryGetValue(lcId, out nasPath))
				{
					conItemFEM.AnalysisModel.Directory = Path.GetDirectoryName(nasPath);
					AnalysisModel.ISolverStatus status;
					// Forces are read only when the solver reports a usable status for this
					// directory; otherwise the load case is skipped silently.
					if (conItemFEM.AnalysisModel.SolverStatus(out status))
					{
						// Keyed by connector UniqueId; each value is a list of six-component force
						// rows, one per element along the anchor. The dictionary is rebuilt per
						// load case, so the RemoveAt below only changes this case's copy of the
						// lists.
						IDictionary<int, IList<float[]>> boltMemberForces = GetBoltMemberForces(conItemFEM.AnalysisModel);
						// Bearing alpha_b coefficients per connector, later consumed by
						// BearingResistance; they depend on the ApplyBearingCheck setting.
						IDictionary<int, IList<double[]>> alfaBNoAL = CalculateBearingAlfab(connectionSetup.ApplyBearingCheck, ConnectionModel.ConnectorGrids, boltMemberForces, conItemFEM.AnalysisModel);

						// Only grids that are anchor grids are checked here; other connector grids
						// are ignored by OfType.
						var anchorBlocks = ConnectionModel.ConnectorGrids.Values.OfType<SyneLin.Connections.Model.IAnchorGrid>();
						foreach (var anchorBlock in anchorBlocks)
						{
							foreach (var connector in anchorBlock.Fasteners)
							{
								IList<float[]> elementForces;
								if (boltMemberForces.TryGetValue(connector.UniqueId, out elementForces))
								{
									// With more than one row, the last row is dropped before use.
									// Example: rows A, B, C become A, B; B is the evaluated force
									// and A is compared for bending below. A single row is kept
									// and used as is.
									if (elementForces.Count > 1)
									{
										elementForces.RemoveAt(elementForces.Count - 1);
									}
									
									var elementForce = elementForces.Last();

									double Fx = elementForce[0];
									double Fz1 = elementForce[1];
									double Fz2 = elementForce[2];
									
									double Mx = elementForce[3];
									double My2 = elementForce[4];
									double My3 = elementForce[5];
									
									// Resultant bending moment from components 4 and 5. Example:
									// My2 = 3, My3 = 4 gives 5.
									double Mx2 = Math.Sqrt(My2 * My2 + My3 * My3);
									// Resultant shear from components 1 and 2, used for both the
									// shear and the bearing utilization. Example: 6 and 8 give 10.
									double Fz2Fz2 = Math.Sqrt(Fz1 * Fz1 + Fz2 * Fz2);

									// Count is taken after the removal above, so this needs at
									// least two remaining rows. Only the bending resultant of the
									// first row is compared; the larger of first and last governs.
									if (elementForces.Count > 1)
									{
										var elementForceFirst = elementForces.First();

										double FxFirst = elementForceFirst[0];
										double FzFirst = elementForceFirst[1];
										double Fz2First = elementForceFirst[2];
											
										double MxFirst = elementForceFirst[3];
										double My2First = elementForceFirst[4];
										double My3First = elementForceFirst[5];

										double My2First2 = Math.Sqrt(My2First * My2First + My3First * My3First);
										
										Mx2 = Math.Max(Mx2, My2First2);
									}

									BoltCheckResData anchorCheckData = new BoltCheckResData();
									anchorCheckData.Detailing = true;

									anchorCheckData.BoltTensionForce = Fx;
									// Placeholder value; it is overwritten by the maximum of the
									// four utilizations further down.
									anchorCheckData.MaxUnityCheck = 1.0;
									anchorCheckData.Name = string.Format("{0}{1}", PrideZa.ConnectionBasicTypes.ConnectionBasicConstants.AnchorLabel, connector.UniqueId);
									anchorCheckData.BoltAssemblyName = connector.Properties.BoltAssemblyName;
									anchorCheckData.LoadCase = lcName;
									anchorCheckData.LoadCaseId = lcId;
									anchorCheckData.Id = connector.UniqueId;
									// Only this load case's force row is stored, so GetLoadBolts
									// can later find the anchor by this case id.
									anchorCheckData.ForcesAllLoadCases = new Dictionary<int, float[]>();
									anchorCheckData.ForcesAllLoadCases.Add(lcId, elementForce);

									// Number of rows left after the removal above, passed with the
									// rows to the shear-plane setters.
									anchorCheckData.NumberShearPlate = elementForces.Count;
									SetDataShearPlanes(anchorCheckData, elementForces);
									
									SetMaxShearPlanes(anchorCheckData, elementForces);
									
									// The boolean arguments are passed as true and false for
									// anchors; the same call is used in the compression-only
									// method.
									var boltData = CreateBoltData(connector.Properties, anchorBlock, true, false, null);
									
									anchorCheckData.CompressionResistance = connectionCalculator.CompressionResistance(boltData);
									// Absolute value is used, so tension and compression of the
									// same size give the same ratio. A zero resistance makes the
									// double division return Infinity or NaN instead of throwing.
									anchorCheckData.UnityCheckCompression = Math.Abs(Fx) / anchorCheckData.CompressionResistance;

									anchorCheckData.BoltTensionResistance = connectionCalculator.BoltTensionResistance(boltData);

									// Punching resistance and head diameter are set only when the
									// anchor grid has a base plate; otherwise they keep their
									// defaults.
									var anchorBasePlate = Acadp.AnchorBasePlate(anchorBlock);
									if (anchorBasePlate != null)
									{
										double Fu = Acadp.GetMaterialFu(anchorBasePlate.Material, anchorBasePlate.Thickness);
										anchorCheckData.BoltPunchingResistance = connectionCalculator.PunchingShearResistance(boltData, Fu, anchorBasePlate.Thickness);
										anchorCheckData.ConnectorHeadDiameter = boltData.HeadDiameter;
									}
									
									anchorCheckData.MomentResistance = connectionCalculator.MomentResistance(boltData);
									
									// The bending utilization uses the resultant moment, which may
									// come from the first row when two or more rows remain.
									anchorCheckData.UnityCheckBending = Math.Abs(Mx2) / anchorCheckData.MomentResistance;
									anchorCheckData.BoltMomentForce = Mx2;
									
									anchorCheckData.BoltShearResistance = connectionCalculator.CompBotlShearResistance(boltData);
									anchorCheckData.UnityCheckShear = Math.Abs(Fz2Fz2) / anchorCheckData.BoltShearResistance;

									// Linear interaction of axial and bending ratios. Example: Fx
									// = -50, Nrd = 100, Mx2 = 2, Mrd = 8 gives 0.5 + 0.25 = 0.75.
									anchorCheckData.InteractionTensionShear = InteractionAnchorComp(Fx, anchorCheckData.CompressionResistance, Mx2, anchorCheckData.MomentResistance);

									BearingData bearingData = null;
									// BearingResistance must assign bearingData through the ref
									// argument, because its fields are read right after the call.
									anchorCheckData.BoltBearingResistance = BearingResistance(connectionCalculator, connector.UniqueId, alfaBNoAL, anchorBlock, connector, ref bearingData);
									anchorCheckData.BearingForce = bearingData.BearingForce;
									anchorCheckData.BearingCoeff_AlphaB0 = bearingData.Alpha_b;
									anchorCheckData.BearingCoeff_AlphaB1 = bearingData.Alpha_b1;
									anchorCheckData.BearingCoeff_K1 = bearingData.K1;
									anchorCheckData.BearingPlateFu = bearingData.Fu;
									anchorCheckData.BearingPlateThickness = bearingData.Th_fbrd;
									
									connectionCalculatorFormulas.SetFormulasDataBearing(anchorCheckData, bearingData);
									
									// Bearing utilization from the same shear resultant. Example:
									// shear 10 with bearing resistance 40 gives 0.25, which is
									// compared with the shear ratio on the next lines.
									double uc = Math.Abs(Fz2Fz2) / anchorCheckData.BoltBearingResistance;
									
									// The larger of the shear and bearing utilizations is kept as
									// the shear result.
									anchorCheckData.UnityCheckShear = Math.Max(anchorCheckData.UnityCheckShear, uc);
									// The governing value is the largest of interaction, shear,
									// bending and compression. Example: 0.75, 0.4, 0.25 and 0.5
									// give 0.75.
									anchorCheckData.MaxUnityCheck = Math.Max(Math.Max(Math.Max(anchorCheckData.InteractionTensionShear, anchorCheckData.UnityCheckShear), anchorCheckData.UnityCheckBending), anchorCheckData.UnityCheckCompression);
									// Report formula text is built from the same three force
									// values used in the checks.
									anchorCheckData.Form = connectionCalculator.AnchorCompressionFormulas(boltData, Fx, Fz2Fz2, Mx2); 

									BoltCheckResData anchorCheckDataForLC;
									// Merge by anchor id across load cases: an equal or higher
									// MaxUnityCheck overwrites the stored object's contents
									// through Copy, so the reference held in the dictionary stays
									// the same. A lower value is discarded and its CheckStatus is
									// never set.
									if (anchorCheckDatas.TryGetValue(connector.UniqueId, out anchorCheckDataForLC))
									{
										if (anchorCheckDataForLC.MaxUnityCheck <= anchorCheckData.MaxUnityCheck)
										{
											anchorCheckData.CheckStatus = anchorCheckData.MaxUnityCheck <= 1.0;
											BoltCheckResData.Copy(anchorCheckData, anchorCheckDataForLC);
										}
									}
									else
									{
										// The first load case seen for an anchor is always stored,
										// whatever its utilization.
										anchorCheckData.CheckStatus = anchorCheckData.MaxUnityCheck <= 1.0;
										anchorCheckDatas.Add(connector.UniqueId, anchorCheckData);
									}
								}

							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Only Beton čeleď
		/// </summary>
		private void SetCheckResultsAnchorsCompression(Dictionary<int, BoltCheckResData> anchorCheckDatas, IDictionary<int, SyneLin.Connections.Model.ConnectionCalcCase> calcCasesFiltered, SyneLin.ConnectionCalculator.ICalculator connectionCalculator, ICalculatorFormulas connectionCalculatorFormulas, IConnectionSetup connectionSetup)
		{
			// Same flow as SetCheckResultsAnchors, with two extra filters: only grids with
			// concrete base-plate contact, and only anchors whose axial force is below the fixed
			// threshold tested before building the result. Unlike the first method, bearing values
			// go only into the formula data, and ConnectorHeadDiameter is not set.
			foreach (var cc in calcCasesFiltered)
			{
				var calcCase = cc.Value;
				var lcName = cc.Value.Name;
				var lcId = cc.Key;

				string nasPath = string.Empty;
				if (nasPaths.TryGetValue(lcId, out nasPath))
				{
					conItemFEM.AnalysisModel.Directory = Path.GetDirectoryName(nasPath);
					AnalysisModel.ISolverStatus status;
					if (conItemFEM.AnalysisModel.SolverStatus(out status))
					{
						IDictionary<int, IList<float[]>> boltMemberForces = GetBoltMemberForces(conItemFEM.AnalysisModel);
						IDictionary<int, IList<double[]>> alfaBNoAL = CalculateBearingAlfab(connectionSetup.ApplyBearingCheck, ConnectionModel.ConnectorGrids, boltMemberForces, conItemFEM.AnalysisModel);

						var anchorBlocks = ConnectionModel.ConnectorGrids.Values.OfType<SyneLin.Connections.Model.IAnchorGrid>();
						foreach (var anchorBlock in anchorBlocks)
						{
							// A null BasePlateContact excludes the grid, the same as any
							// non-concrete contact type.
							if (anchorBlock.BasePlateContact != null && anchorBlock.BasePlateContact.Type == SyneLin.Connections.Data.BasePlateContactType.CONCRETE)
							{
								foreach (var connector in anchorBlock.Fasteners)
								{
									IList<float[]> elementForces;
									if (boltMemberForces.TryGetValue(connector.UniqueId, out elementForces))
									{
										// Rows are trimmed exactly as in SetCheckResultsAnchors,
										// so the force used is the second-to-last element row
										// whenever there were two or more rows.
										if (elementForces.Count > 1)
										{
											elementForces.RemoveAt(elementForces.Count - 1);
										}
										
										var elementForce = elementForces.Last();

										double Fx = elementForce[0];
										double Fz1 = elementForce[1];
										double Fz2 = elementForce[2];

										double Mx = elementForce[3];
										double My2 = elementForce[4];
										double My3 = elementForce[5];

										double Mx2 = Math.Sqrt(My2 * My2 + My3 * My3);
										double Fz2Fz2 = Math.Sqrt(Fz1 * Fz1 + Fz2 * Fz2);

										if (elementForces.Count > 1)
										{
											var elementForceFirst = elementForces.First();

											double FxFirst = elementForceFirst[0];
											double FzFirst = elementForceFirst[1];
											double Fz2First = elementForceFirst[2];
											
											double MxFirst = elementForceFirst[3];
											double My2First = elementForceFirst[4];
											double My3First = elementForceFirst[5];

											double My2First2 = Math.Sqrt(My2First * My2First + My3First * My3First);
											double Fz2FirstFz2First = Math.Sqrt(FzFirst * FzFirst + Fz2First * Fz2First);

									
											Mx2 = Math.Max(Mx2, My2First2);
										}

										// compression only 
										if (Fx < -100.0)
										{
											// Built only when the axial filter above passes;
											// anchors in tension or under small compression get no
											// entry for this load case.
											BoltCheckResData anchorCheckData = new BoltCheckResData();
											anchorCheckData.Detailing = true;

											anchorCheckData.BoltTensionForce = Fx;
											anchorCheckData.MaxUnityCheck = 1.0;
											anchorCheckData.Name = string.Format("{0}{1}", PrideZa.ConnectionBasicTypes.ConnectionBasicConstants.AnchorLabel, connector.UniqueId);
											anchorCheckData.BoltAssemblyName = connector.Properties.BoltAssemblyName;
											anchorCheckData.LoadCase = lcName;
											anchorCheckData.LoadCaseId = lcId;
											anchorCheckData.Id = connector.UniqueId;
											anchorCheckData.ForcesAllLoadCases = new Dictionary<int, float[]>();
											anchorCheckData.ForcesAllLoadCases.Add(lcId, elementForce);

											anchorCheckData.NumberShearPlate = elementForces.Count;
											SetDataShearPlanes(anchorCheckData, elementForces);
											
											SetMaxShearPlanes(anchorCheckData, elementForces);
											
											var boltData = CreateBoltData(connector.Properties, anchorBlock, true, false, null);

											anchorCheckData.CompressionResistance = connectionCalculator.CompressionResistance(boltData);
											anchorCheckData.UnityCheckCompression = Math.Abs(Fx) / anchorCheckData.CompressionResistance;

											anchorCheckData.BoltTensionResistance = connectionCalculator.BoltTensionResistance(boltData);

											var basePlate = Acadp.AnchorBasePlate(anchorBlock);
											if (basePlate != null)
											{
												double Fu = Acadp.GetMaterialFu(basePlate.Material, basePlate.Thickness);
												anchorCheckData.BoltPunchingResistance = connectionCalculator.PunchingShearResistance(boltData, Fu, basePlate.Thickness);
											}

											anchorCheckData.MomentResistance = connectionCalculator.MomentResistance(boltData);

											anchorCheckData.UnityCheckBending = Math.Abs(Mx2) / anchorCheckData.MomentResistance;
											anchorCheckData.BoltMomentForce = Mx2;
											
											anchorCheckData.BoltShearResistance = connectionCalculator.CompBotlShearResistance(boltData);
											anchorCheckData.UnityCheckShear = Math.Abs(Fz2Fz2) / anchorCheckData.BoltShearResistance;

											anchorCheckData.InteractionTensionShear = InteractionAnchorComp(Fx, anchorCheckData.CompressionResistance, Mx2, anchorCheckData.MomentResistance);

											BearingData bearingData = null;
											anchorCheckData.BoltBearingResistance = BearingResistance(connectionCalculator, connector.UniqueId, alfaBNoAL, anchorBlock, connector, ref bearingData);
											// The bearing coefficients are passed only to the
											// formula data here and are not copied into the result
											// fields.
											connectionCalculatorFormulas.SetFormulasDataBearing(anchorCheckData, bearingData);
											
											double uc = Math.Abs(Fz2Fz2) / anchorCheckData.BoltBearingResistance;
											anchorCheckData.UnityCheckShear = Math.Max(anchorCheckData.UnityCheckShear, uc);
											// Same governing rule as the general method: the
											// largest of interaction, shear, bending and
											// compression.
											anchorCheckData.MaxUnityCheck = Math.Max(Math.Max(Math.Max(anchorCheckData.InteractionTensionShear, anchorCheckData.UnityCheckShear), anchorCheckData.UnityCheckBending), anchorCheckData.UnityCheckCompression);
											anchorCheckData.Form = connectionCalculator.AnchorCompressionFormulas(boltData, Fx, Fz2Fz2, Mx2); 

											BoltCheckResData anchorCheckDataForLC;
											// Same merge rule across load cases: equal or higher
											// utilization overwrites the stored entry.
											if (anchorCheckDatas.TryGetValue(connector.UniqueId, out anchorCheckDataForLC))
											{
												if (anchorCheckDataForLC.MaxUnityCheck <= anchorCheckData.MaxUnityCheck)
												{
													anchorCheckData.CheckStatus = anchorCheckData.MaxUnityCheck <= 1.0;
													BoltCheckResData.Copy(anchorCheckData, anchorCheckDataForLC);
												}
											}
											else
											{
												anchorCheckData.CheckStatus = anchorCheckData.MaxUnityCheck <= 1.0;
												anchorCheckDatas.Add(connector.UniqueId, anchorCheckData);
											}
										}

									}

								}
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Sum of absolute ratios, so the signs of the forces do not matter. Example: ned = -30,
		/// nrd = 60, med = 1, mrd = 4 gives 0.5 + 0.25 = 0.75.
		/// </summary>
		private double InteractionAnchorComp(double ned, double nrd, double med, double mrd)
		{
			return Math.Abs(ned / nrd) + Math.Abs(med / mrd);
		}
		
		/// <summary>
		/// Builds a vector from force components 0 to 2 for each bolt that has stored forces for
		/// loadCaseId. Bolts without that case, or with a null force map, are left out of the
		/// result.
		/// </summary>
		public static IDictionary<int, CI.Geometry3D.Vector3D> GetLoadBolts(Dictionary<int, BoltCheckResData> boltCheckDatas, int loadCaseId)
		{
			IDictionary<int, CI.Geometry3D.Vector3D> boltLoad = new Dictionary<int, CI.Geometry3D.Vector3D>();
			foreach (var boltCheckData in boltCheckDatas)
			{
				float[] forces;
				// ForcesAllLoadCases is checked for null before lookup; TryGetValue keeps missing
				// cases from throwing.
				if (boltCheckData.Value.ForcesAllLoadCases != null && boltCheckData.Value.ForcesAllLoadCases.TryGetValue(loadCaseId, out forces))
				{
					var forceVector = new CI.Geometry3D.Vector3D(forces[0], forces[1], forces[2]);
					boltLoad.Add(boltCheckData.Key, forceVector);
				}
			}

			return boltLoad;
		}
		
		/// <summary>
		/// Timber overload with the same output, but it calls TryGetValue without a null check, so
		/// every entry needs a non-null ForcesAllLoadCases.
		/// </summary>
		public static IDictionary<int, CI.Geometry3D.Vector3D> GetLoadBolts(Dictionary<int, BoltCheckResDataTimber> boltCheckDatas, int loadCaseId)
		{
			IDictionary<int, CI.Geometry3D.Vector3D> boltLoad = new Dictionary<int, CI.Geometry3D.Vector3D>();
			foreach (var boltCheckData in boltCheckDatas)
			{
				float[] forces;
				// Only the first three force components go into the vector; moments are not used.
				if (boltCheckData.Value.ForcesAllLoadCases.TryGetValue(loadCaseId, out forces))
				{
					var forceVector = new CI.Geometry3D.Vector3D(forces[0], forces[1], forces[2]);
					boltLoad.Add(boltCheckData.Key, forceVector);
				}
			}

			return boltLoad;
		}
		
		/// <summary>
		/// Runs the detailing table check on plain bolts, preloaded bolts, anchors and compression
		/// anchors, in that order. Nothing happens when CheckDetailing is off.
		/// </summary>
		public void SetCheckResultsDetailing(CheckResultsData checkData, IConnectionSetup connectionSetup, SyneLin.ConnectionCalculator.ICalculator connectionCalculator)
		{
			if (connectionSetup.CheckDetailing)
			{
				ConModeler.ConnectionPlugIn.Service.Tools.ConnectionModelChecker.CheckConnectionGridsForTable(ConnectionModel, connectionSetup, connectionCalculator, checkData.Bolts);
				ConModeler.ConnectionPlugIn.Service.Tools.ConnectionModelChecker.CheckConnectionGridsForTable(ConnectionModel, connectionSetup, connectionCalculator, checkData.PreBolts);
				ConModeler.ConnectionPlugIn.Service.Tools.ConnectionModelChecker.CheckConnectionGridsForTable(ConnectionModel, connectionSetup, connectionCalculator, checkData.BoltsAnchor);
				ConModeler.ConnectionPlugIn.Service.Tools.ConnectionModelChecker.CheckConnectionGridsForTable(ConnectionModel, connectionSetup, connectionCalculator, checkData.BoltsAnchorCompression);
			}
		}
		
		/// <summary>
		/// Determines the results of the shear check of the base plate
		/// </summary>
		public void SetCheckResultBasePlateShear(CheckResultsData checkData, IDictionary<int, SyneLin.Connections.Model.ConnectionCalcCase> calcCasesFiltered, SyneLin.ConnectionCalculator.ICalculator connectionCalculator, IConnectionSetup connectionSetup, IDictionary<int, IDictionary<int, double>> nsdSumaForcesBls)
		{
			// Anchoring blocks grouped by block; each key's UniqueId is used to find its
			// compression sums in nsdSumaForcesBls.
			var anchoringBlocks = ConModeler.ConnectionPlugIn.Service.Tools.ConnectionModelHelper.AnchoringBlocks(ConnectionModel);
			
			// The dictionary is replaced on every call, so results from an earlier call are
			// dropped.
			checkData.BasePlateShear = new Dictionary<int, BasePlateShearCheckResData>();
			foreach (var block in anchoringBlocks)
			{
				foreach (SyneLin.Connections.Model.IAnchorGrid anchorGrid in block.Value)
				{
					// Iron transfer is checked only when a shear iron exists; normal transfer
					// relies on friction alone. Other transfer methods are skipped.
					if ((anchorGrid.ShearForceTransfer == SyneLin.Connections.Data.ShearForceTransferMethods.IRON && anchorGrid.ShearIron != null) ||
					    (anchorGrid.ShearForceTransfer == SyneLin.Connections.Data.ShearForceTransferMethods.NORMAL))
					{
						AnalysisModel.ISolverStatus status;
	
						foreach (var cc in calcCasesFiltered)
						{
							// Grids without a base plate produce no shear result.
							if (anchorGrid.BasePlate != null)
							{
								// The indexer throws KeyNotFoundException if the block id is
								// missing, so callers must provide an entry for every anchoring
								// block.
								var forceCompDict = nsdSumaForcesBls[block.Key.UniqueId];
								var lcName = cc.Value.Name;
								int lcId = cc.Key;

								BasePlateShearCheckResData basePlateShearCheckData = new BasePlateShearCheckResData();
								basePlateShearCheckData.Name = anchorGrid.BasePlate.Name;
								basePlateShearCheckData.CheckStatus = true;
								// True only for the ASD design subcode; any other subcode leaves
								// it false.
								basePlateShearCheckData.Asd = (DesignSubcode == SyneLin.WsLibCssService.AmericanSubcode.AISC_SECTION_J_7_ASD);
								
								string nasPath = string.Empty;
								// Without a solver path for this case, no result is stored for the
								// case.
								if (nasPaths.TryGetValue(lcId, out nasPath))
								{
									conItemFEM.AnalysisModel.Directory = Path.GetDirectoryName(nasPath);
									// If the solver status fails, the forces stay unread but the
									// resistance and utilization steps below still run with the
									// record's current shear values.
									if (conItemFEM.AnalysisModel.SolverStatus(out status))
									{
										float[] baseForces = GetBaseShearForces(conItemFEM.AnalysisModel, anchorGrid.BasePlate.UniqueId);
										
										basePlateShearCheckData.LoadCase = cc.Value.Name;
										basePlateShearCheckData.LoadCaseId = lcId;

										// Each component is kept by larger magnitude with its
										// sign. The record is created new for every load case, so
										// the comparison is against its starting value.
										if (Math.Abs(basePlateShearCheckData.Vx) < Math.Abs(baseForces[0]))
										{
											basePlateShearCheckData.Vx = baseForces[0];
										}

										if (Math.Abs(basePlateShearCheckData.Vy) < Math.Abs(baseForces[1]))
										{
											basePlateShearCheckData.Vy = baseForces[1];
										}

										// Resultant shear. Example: Vx = 3, Vy = 4 gives V = 5.
										basePlateShearCheckData.V = Math.Sqrt(basePlateShearCheckData.Vx * basePlateShearCheckData.Vx + basePlateShearCheckData.Vy * basePlateShearCheckData.Vy);
									}

									double unityCheck = 0.0;
									
									double Nsd_value = 0.0;
									double frictionCoefficient = connectionSetup.FrictionCoefficient;
									basePlateShearCheckData.ShearForceTransfer = (int)anchorGrid.ShearForceTransfer;

									// Friction resistance and its formula are set only when a
									// compression force exists for this case; otherwise Vrdf keeps
									// its default.
									if (forceCompDict.TryGetValue(lcId, out Nsd_value))
									{
										basePlateShearCheckData.Vrdf = connectionCalculator.ShearFrictionResistance(Nsd_value, frictionCoefficient);
										basePlateShearCheckData.Nsd = Nsd_value;
										basePlateShearCheckData.FrictionCoefficient = frictionCoefficient;

										basePlateShearCheckData.Form = connectionCalculator.ShearFrictionResistanceForm(basePlateShearCheckData.Vrdf, Nsd_value, frictionCoefficient);
									}

									// Stored again outside the branch above, so the coefficient is
									// reported even when no compression value was found.
									basePlateShearCheckData.FrictionCoefficient = frictionCoefficient;
									if (anchorGrid.ShearForceTransfer == SyneLin.Connections.Data.ShearForceTransferMethods.IRON)
									{
										double Avx = 0.0;
										double Avy = 0.0;
										double fy = 0.0;
										double Vrdx = 0.0;
										double Vrdy = 0.0;

										// Component resistances of the shear iron cross-section;
										// the data call below fills the shear areas and yield
										// strength for the report.
										connectionCalculator.ShearIronResistance(anchorGrid.ShearIron.CrossSection, ref Vrdx, ref Vrdy);
										connectionCalculator.ShearIronData(anchorGrid.ShearIron.CrossSection, ref Avx, ref Avy, ref fy);
										
										basePlateShearCheckData.Vrdx = Vrdx;
										basePlateShearCheckData.Vrdy = Vrdy;
										basePlateShearCheckData.ShearIronCss = anchorGrid.ShearIron.CrossSection.Name;
										basePlateShearCheckData.Avx = Avx;
										basePlateShearCheckData.Avy = Avy;
										basePlateShearCheckData.Fy = fy;
										// GammM0 and PhiOmega both take the same safety factor
										// value from the calculator.
										basePlateShearCheckData.GammM0 = connectionCalculator.SafetyFactorFy();
										basePlateShearCheckData.PhiOmega = connectionCalculator.SafetyFactorFy();

										var form = connectionCalculator.ShearIronResistanceForm(anchorGrid.ShearIron.CrossSection, basePlateShearCheckData.Vrdx, basePlateShearCheckData.Vrdy);

										// Contact layer thickness counts only for concrete or
										// grout contact; any other type, or a null contact, leaves
										// it at zero.
										double thcp = 0.0;
										if (anchorGrid.BasePlateContact != null)
										{
											if (   anchorGrid.BasePlateContact.Type == SyneLin.Connections.Data.BasePlateContactType.CONCRETE
												|| anchorGrid.BasePlateContact.Type == SyneLin.Connections.Data.BasePlateContactType.GROUT)
											{
												thcp = anchorGrid.BasePlateContact.Thickness;
											}
										}

										var cplate = Acadp.AnchorBasePlate(anchorGrid);
										string formatOut = string.Empty;

										// Bearing resistance also returns its own utilization
										// through unityCheck and its formula text through
										// formatOut; both are used below.
										basePlateShearCheckData.BearingResistance = connectionCalculator.ShearBearingResistance(basePlateShearCheckData.Vx, basePlateShearCheckData.Vy, anchorGrid.ShearIron, thcp, anchorGrid.ConcreteBlock.Material, cplate.LCS, ref formatOut, ref unityCheck);

										// The iron resistance formula and the bearing formula are
										// joined into a single HTML text.
										PrideZa.ReportTools.TexGenerator texS = new PrideZa.ReportTools.TexGenerator();
										texS.AddCalculationDescription(form);
										texS.AddCalculationDescription(formatOut);

										basePlateShearCheckData.Form = texS.GetHtmlContent();

										double unityCheckX = UnityCheckCalculated(basePlateShearCheckData.Vx, basePlateShearCheckData.Vrdx);
										double unityCheckY = UnityCheckCalculated(basePlateShearCheckData.Vy, basePlateShearCheckData.Vrdy);
										// Governing value for iron transfer: the largest of
										// bearing, x-shear and y-shear utilizations.
										basePlateShearCheckData.UnityCheck = Math.Max(unityCheck, Math.Max(unityCheckX, unityCheckY));
									}
									else
									{
										// With friction only, both directions take the same
										// friction resistance.
										basePlateShearCheckData.Vrdx = basePlateShearCheckData.Vrdf;
										basePlateShearCheckData.Vrdy = basePlateShearCheckData.Vrdf;

										// The resultant V is compared with Vrdf in both
										// directions, so both ratios are equal. Example: V = 5,
										// Vrdf = 10 gives 0.5.
										double unityCheckX = UnityCheckCalculated(basePlateShearCheckData.V, basePlateShearCheckData.Vrdx);
										double unityCheckY = UnityCheckCalculated(basePlateShearCheckData.V, basePlateShearCheckData.Vrdy);
										basePlateShearCheckData.UnityCheck = Math.Max(unityCheck, Math.Max(unityCheckX, unityCheckY));
									}

									// CheckStatus starts true and is cleared only when the
									// utilization goes above 1.0; exactly 1.0 passes.
									if (basePlateShearCheckData.UnityCheck > 1.0)
									{
										basePlateShearCheckData.CheckStatus = false;
									}

									BasePlateShearCheckResData existCheck;
									// One entry per base-plate id across load cases and grids. It
									// is replaced only by a strictly higher utilization, so on a
									// tie the first one stays.
									if (checkData.BasePlateShear.TryGetValue(anchorGrid.BasePlate.UniqueId, out existCheck))
									{
										if (existCheck.UnityCheck < basePlateShearCheckData.UnityCheck)
										{
											checkData.BasePlateShear[anchorGrid.BasePlate.UniqueId] = basePlateShearCheckData;
										}
									}
									else
									{
										checkData.BasePlateShear.Add(anchorGrid.BasePlate.UniqueId, basePlateShearCheckData);
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Utilization |vv| / rr. For resistances below 1.0 it avoids the division: it returns 0.0
		/// when IsEqual matches |vv| to zero with tolerance argument 10.0, and 5.0 otherwise.
		/// </summary>
		private double UnityCheckCalculated(double vv, double rr)
		{
			var abs = Math.Abs(vv);
			if (rr < 1.0)
			{
				if (GALVENO.Extension.IsEqual(abs, 0.0, 10.0))
				{
					return 0.0;
				}
				else
				{
					return 5.0;
				}
			}

			// Example: vv = -30, rr = 60 gives 0.5.
			return abs / rr;
		}

		/// <summary>
		/// Groups bolts by resistance data: each bolt gets an info record, and bolts whose records
		/// are equal share one name. The bolt's BoltAssemblyName is overwritten with that shared
		/// name, so this changes the check results passed in.
		/// </summary>
		public void SetCheckResultsBoltsInfo(Dictionary<int, BoltCheckResData> boltCheckDatas, Dictionary<int, BoltCheckResDataInfo> boltCheckInfoDatas)
		{
			BoltCheckResDataInfo boltCheckResDataInfoOut = null;
			foreach (var boltCheckData in boltCheckDatas)
			{
				BoltCheckResDataInfo boltCheckInfoData = new BoltCheckResDataInfo();

				boltCheckInfoData.BoltTensionResistance = boltCheckData.Value.BoltTensionResistance;
				boltCheckInfoData.CompressionResistance = boltCheckData.Value.CompressionResistance;
				boltCheckInfoData.MomentResistance = boltCheckData.Value.MomentResistance;
				boltCheckInfoData.BoltPunchingResistance = boltCheckData.Value.BoltPunchingResistance;
				boltCheckInfoData.AnchorStiffness = boltCheckData.Value.AnchorStiffness;
				boltCheckInfoData.StandOffGap = boltCheckData.Value.StandOffGap;
				boltCheckInfoData.BoltShearResistanceAnchor = boltCheckData.Value.BoltShearResistanceAnchor;
				
				// Anchors report their anchor shear resistance as the general shear resistance;
				// other bolts use their plain bolt value.
				if (boltCheckData.Value.Anchor)
				{
					boltCheckInfoData.BoltShearResistance = boltCheckData.Value.BoltShearResistanceAnchor;
				}
				else
				{
					boltCheckInfoData.BoltShearResistance = boltCheckData.Value.BoltShearResistance;
				}

				boltCheckInfoData.BoltShearResistanceTension = boltCheckData.Value.BoltShearResistanceTension;
				
				// Match by the Equals of BoltCheckResDataInfo, not by key; a match reuses the
				// existing record's name, and no new record is added.
				if (TryGetValue(boltCheckInfoDatas,boltCheckInfoData, out boltCheckResDataInfoOut))
				{
					boltCheckData.Value.BoltAssemblyName = boltCheckResDataInfoOut.Name;
				}
				else
				{
					// A new record is added only if the bolt's key is free; the name gets a
					// running suffix from addid, which is also advanced by the preloaded-bolt
					// method.
					if (!boltCheckInfoDatas.ContainsKey(boltCheckData.Key))
					{
						// Example: assembly "M16" with addid at 3 gives "M16 - 3", and addid
						// becomes 4.
						boltCheckInfoData.Name = boltCheckData.Value.BoltAssemblyName + string.Format(" - {0}", addid++);
						boltCheckInfoDatas.Add(boltCheckData.Key, boltCheckInfoData);
					}

					boltCheckData.Value.BoltAssemblyName = boltCheckInfoData.Name;
				}
			}
		}
		
		/// <summary>
		/// Check if the boltCheckResDataInfo exists in the dictionary
		/// </summary>
		private bool TryGetValue(Dictionary<int, BoltCheckResDataInfo> boltCheckInfoDatas, BoltCheckResDataInfo boltCheckResDataInfo, out BoltCheckResDataInfo boltCheckResDataInfoOut)
		{
			// Linear search in enumeration order; the first equal record wins.
			foreach (var boltCheckInfoData in boltCheckInfoDatas)
			{
				if (boltCheckInfoData.Value.Equals(boltCheckResDataInfo))
				{
					boltCheckResDataInfoOut = boltCheckInfoData.Value;
					return true;
				}
			}

			boltCheckResDataInfoOut = null;
			return false;
		}

		/// <summary>
		/// Same grouping as SetCheckResultsBoltsInfo, but with preload and slip values in the
		/// record.
		/// </summary>
		public void SetCheckResultsPreBoltsInfo(Dictionary<int, BoltCheckResData> boltCheckDatas, Dictionary<int, BoltCheckResDataInfo> boltCheckInfoDatas)
		{
			BoltCheckResDataInfo boltCheckResDataInfoOut = null;
			foreach (var boltCheckData in boltCheckDatas)
			{
				BoltCheckResDataInfo preBoltCheckInfoData = new BoltCheckResDataInfo();

				preBoltCheckInfoData.BoltTensionResistance = boltCheckData.Value.BoltTensionResistance;
				preBoltCheckInfoData.BoltShearResistance = boltCheckData.Value.BoltShearResistance;
				preBoltCheckInfoData.BoltShearResistanceTension = boltCheckData.Value.BoltShearResistanceTension;
				preBoltCheckInfoData.BoltPunchingResistance = boltCheckData.Value.BoltPunchingResistance;
				preBoltCheckInfoData.AnchorStiffness = boltCheckData.Value.AnchorStiffness;
				preBoltCheckInfoData.SlipResistanceCoeff = boltCheckData.Value.SlipResistanceCoeff;
				preBoltCheckInfoData.BoltPreloadedForce = boltCheckData.Value.BoltPreloadedForce;
				
				// Equal records share the first matching name, so identical preloaded bolts show
				// one assembly entry.
				if (TryGetValue(boltCheckInfoDatas,preBoltCheckInfoData, out boltCheckResDataInfoOut))
				{
					boltCheckData.Value.BoltAssemblyName = boltCheckResDataInfoOut.Name;
				}
				else
				{
					// Dictionary.Add throws ArgumentException if the bolt key is already present,
					// so keys must not repeat across calls that share this dictionary.
					preBoltCheckInfoData.Name = boltCheckData.Value.BoltAssemblyName + string.Format(" - {0}", addid++);
					boltCheckInfoDatas.Add(boltCheckData.Key, preBoltCheckInfoData);
					boltCheckData.Value.BoltAssemblyName = preBoltCheckInfoData.Name;
				}
			}
		}

		/// <summary>
		/// Runs plain bolts first and then preloaded bolts, each into its own collection of
		/// checkData.
		/// </summary>
		public void SetCheckResultsBolts(CheckResultsData checkData, IDictionary<int, IDictionary<int, PrideZa.ConnectionBasicTypes.IBaseCheckResData>> tempBoltData, IDictionary<int, SyneLin.Connections.Model.ConnectionCalcCase> calcCasesFiltered, SyneLin.ConnectionCalculator.ICalculator connectionCalculator, ICalculatorFormulas connectionCalculatorFormulas, IConnectionSetup connectionSetup)
		{
			// Called for its effect on the connection model before any bolt check runs.
			ConModeler.ConnectionPlugIn.Service.Tools.ConnectionModelHelper.GetIsDataBp(ConnectionModel);
			SetCheckResultsBolts(checkData.Bolts, tempBoltData, calcCasesFiltered, connectionCalculator, connectionCalculatorFormulas, connectionSetup);
			SetCheckResultsPreBolts(checkData.PreBolts, calcCasesFiltered, connectionCalculator, connectionCalculatorFormulas, connectionSetup);
		}
		
		/// <summary>
		/// Stores each anchor element's local Y and Z axes in its check result, for anchor ids that
		/// already exist in anchors. Grids with null Fasteners are skipped.
		/// </summary>
		public static void SetAnchorSystem(Dictionary<int, BoltCheckResData> anchors, SyneLin.Connections.Model.IConnectionModel connectionModel, AnalysisModel.IAnalysisModel analysisModel)
		{
				var anchoringGrids = connectionModel.ConnectorGrids.Values.OfType<SyneLin.Connections.Model.IAnchorGrid>();
				foreach (var anchoringGrid in anchoringGrids)
				{
					if (anchoringGrid.Fasteners != null)
					{
						foreach (var anchor in anchoringGrid.Fasteners)
						{
							// The grid position is 2D; it is placed at z = 0 in the grid's local
							// system before transforming to global coordinates.
							Point pp = anchor.PositionInGrid;
							CI.Geometry3D.Point3D position = new CI.Geometry3D.Point3D(pp.X, pp.Y, 0f);

							// The global point, together with the anchor id, selects the element
							// system used for the axes below.
							CI.Geometry3D.IPoint3D positionGcs = anchoringGrid.LCS.TransformToGCS(position);
							CI.Geometry3D.IMatrix44 ss = BoltCBushSystem(anchor.UniqueId, analysisModel, positionGcs);

							BoltCheckResData boltCheckData;
							// Anchors without an existing result are skipped; no new entries are
							// created.
							if (anchors.TryGetValue(anchor.UniqueId, out boltCheckData))
							{
								boltCheckData.ElementAxisY = new System.Windows.Media.Media3D.Vector3D(ss.AxisY.DirectionX, ss.AxisY.DirectionY, ss.AxisY.DirectionZ);
								boltCheckData.ElementAxisZ = new System.Windows.Media.Media3D.Vector3D(ss.AxisZ.DirectionX, ss.AxisZ.DirectionY, ss.AxisZ.DirectionZ);
							}
						}
					}
				}
		}
	}
}

/*
 * Runs the AISC design checks on a connection's anchors, bolts, preloaded bolts, welds, concrete
 * blocks and base plate shear, and returns the results keyed by element id. Most check methods
 * follow one pattern. They first build id-keyed lookups from the connector or weld data, then loop
 * over the load cases. For each element that has forces in a case, they create a fresh result
 * object and hand it to an AISC calculator, which fills it through Initialize and then
 * ExecuteChecks. Detailing results are added when the setup asks for them, and the result is
 * merged into the output through CalculatorUtil.UpdateCheckResults. In base plate shear, the
 * choice between ASD and LRFD comes from the static CheckDispatcherExternal.AiscSubcode rather
 * than from the arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GALVENO.Analysis;
using GALVENO.Services.Setup.Steel.American;
using PrideZa.ConnectionCheck.CodeSpecificCalculations;
using PrideZa.ConnectionCheck.Detailing;
using PrideZa.ConnectionCheck.GeometricCalculations.ConeBreakoutAreas;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionCheck;

using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using GALVENO.Services.Setup.Steel;
using SyneLin.WsLibCssService;
using ConModeler.ConnectionPlugIn;

using PrideZa.ConnectionCheckAISC;
using PrideZa.ConnectionCheckAISC.Calculators_Refactored.BasePlateShear;
using PrideZa.ConnectionCheckAISC.Calculators_Refactored.Anchor;
using PrideZa.ConnectionCheckAISC.Calculators_Refactored.SlipResistantBolt;

namespace PrideZa.ConnectionCheckAISC
{
	/// <summary>
	/// Has no fields, so each call depends only on its arguments and on the static AISC subcode.
	/// </summary>
	public class CheckCalculatorAISC : ICheckCalculator
	{
		/// <summary>
		/// Merges per-load-case anchor results into one dictionary keyed by anchor UniqueId. It
		/// throws ArgumentException when a load case has no edge distances, and it skips load cases
		/// that have no bolt forces.
		/// </summary>
		public IDictionary<int, IBaseCheckResData> CheckAnchors(ConnectorData connectorData, ConnectorLoadData connectorLoadData, IConnectionSetup connectionAnalysisSetup, IUnitConverterWrapper unitConverterWrapper)
		{
			Dictionary<int, IBaseCheckResData> anchorResults = new Dictionary<int, IBaseCheckResData>();

			// ToDictionary throws if two fasteners in any of the anchor grids share a UniqueId, so
			// anchor ids must be unique across all grids.
			Dictionary<int, IConnector> connectors = connectorData.AnchorGrids.SelectMany((IOpenAnchorGrid g) => g.Fasteners).ToDictionary((IConnector c) => c.UniqueId, (IConnector c) => c);
			// With no anchors it returns the empty dictionary before building the lookups or
			// running the cone breakout calculation.
			if (!connectors.Any())
			{
				return anchorResults;
			}
			IDictionary<int, IList<IOpenConnectorGridPart>> basePlatesByAnchor = CalculatorUtil.ConnectedBasePlates(connectorData);
			IDictionary<int, IOpenAnchorGrid> connectorsAnchorGrids = CalculatorUtil.AnchorGrids(connectorData.AnchorGrids);
			IDictionary<int, CI.Geometry3D.IMatrix44> anchorsLCS = CalculatorUtil.AnchorsGridsLCS(connectorData.AnchorGrids);
			IDictionary<int, IConcreteBlock> concreteBlocksByAnchor = CalculatorUtil.AnchorConcreteBlocks(connectorData.AnchorGrids);
			bool areBasePlatesAnchorsOfSameType = CalculatorUtil.AreBasePlatesAnchorsOfSameType(connectorData.AnchorGrids);
			// Cone breakout geometry is computed once for all grids and load cases before the
			// loop. GetAnchorGeometryData later reads it per anchor and load case key, so
			// ExecuteCalculations must run first.
			ConeBreakoutAreasCalculatorWrapper coneBreakoutAreaCalculator = new ConeBreakoutAreasCalculatorWrapper(connectorData.AnchorGrids.ToList(), connectorLoadData, connectorData.BoltsLCS, CodeType.AmericanAisc);
			coneBreakoutAreaCalculator.ExecuteCalculations();
			// Forces are gathered only for the anchor ids collected above and are looked up per
			// load case below.
			IDictionary<int, IInternalForce> connectorsIntegralForce = CalculatorUtil.GetConnectorsIntegralForce(connectorLoadData.BoltInternalForcesLoadCases, connectors.Keys.ToList());
			foreach (KeyValuePair<int, string> loadCase in connectorLoadData.LoadCases)
			{
				// The lookup result is ignored, so a load case without an entry passes
				// internalForces on as its default value.
				connectorsIntegralForce.TryGetValue(loadCase.Key, out var internalForces);
				if (!connectorLoadData.EdgeDistances.TryGetValue(loadCase.Key, out var edgeDistances))
				{
					throw new ArgumentException();
				}
				// A load case without bolt forces gets no results.
				if (!connectorLoadData.BoltInternalForcesLoadCases.TryGetValue(loadCase.Key, out var loadCaseForces))
				{
					continue;
				}
				// The bearing-distance calculator is created anew for each load case and turns
				// that case's edge distances into AISC bearing distances for each anchor.
				IBoltBearingDistancesCalculator codeSpecificObject = CodeSpecificFactory.CreateCodeSpecificObject<IBoltBearingDistancesCalculator>(CodeType.AmericanAisc);
				foreach (KeyValuePair<int, IConnector> connector in connectors)
				{
					IConnector anchorConnector = connector.Value;
					// These indexers assume every anchor id is a key in the grid, concrete block
					// and base plate maps, and they throw KeyNotFoundException otherwise.
					IOpenAnchorGrid anchorGrid = connectorsAnchorGrids[anchorConnector.UniqueId];
					IConcreteBlock concreteBlock = concreteBlocksByAnchor[anchorConnector.UniqueId];
					AnchorType crtAnchorType = connectorsAnchorGrids[anchorConnector.UniqueId].AnchorTypeData;
					double boltSize = connectorsAnchorGrids[anchorConnector.UniqueId].AnchorTypeDataSize;
					// Only anchors that have a force entry for this load case are checked; anchors
					// without one get no result for that case.
					if (loadCaseForces.BoltsForces.TryGetValue(anchorConnector.UniqueId, out var anchorForces))
					{

						// The calculator writes into the result object passed to its constructor,
						// so later steps use resData rather than anything the calculator returns.
						IBaseCheckResData resData = new AnchorCheckResDataExt();
						AnchorCalculatorAISC anchorCalculatorAsd = new AnchorCalculatorAISC(resData as AnchorCheckResDataExt);
						// Every AISC input is handed over together here. Among them are the cone
						// breakout geometry for this anchor and load case, its base plates, the
						// code-specific bearing distances and all the bolt coordinate systems.
						anchorCalculatorAsd.Initialize(anchorConnector, loadCase, anchorForces, concreteBlock, coneBreakoutAreaCalculator.GetAnchorGeometryData(anchorConnector, loadCase.Key), 
							crtAnchorType, boltSize,
							internalForces, connectionAnalysisSetup, anchorGrid, areBasePlatesAnchorsOfSameType, basePlatesByAnchor[anchorConnector.UniqueId], 
							codeSpecificObject.GetCodeSpecificBoltBearingDistances(edgeDistances, anchorConnector), connectorData.BoltsLCS);
						anchorCalculatorAsd.ExecuteChecks();
						// Anchor detailing uses DistanceDiameterBetweenBP, while the bolt checks
						// below use DistanceDiameterBetween.
						if (connectionAnalysisSetup.CheckDetailing)
						{
							// The detailing check compares this anchor against the other
							// connectors that share its connected plates, for example to test
							// spacing.
							IList<IConnector> connectorsWithCommonConnectedPlates = CalculatorUtil.GetConnectorsWithCommonConnectedPlates(anchorConnector, connectorData.AnchorGrids);
							BoltDetailingCalculator boltDetailingCalculator = new BoltDetailingCalculator(anchorConnector, connectorsWithCommonConnectedPlates, basePlatesByAnchor[anchorConnector.UniqueId], anchorsLCS, CodeType.AmericanAisc, connectionAnalysisSetup, connectionAnalysisSetup.DistanceDiameterBetweenBP);
							boltDetailingCalculator.ExecuteChecks();
							(resData as IAnchorCheckResData).Detailing = boltDetailingCalculator.HasDetailingCheckPassed();
							(resData as IAnchorFormulasContext).DetailingErrorsInfo = boltDetailingCalculator.GetDetailingErrorsInfo();
						}
						// Called once per anchor and load case that has forces. How results for
						// the same id combine across load cases is decided by CalculatorUtil.
						CalculatorUtil.UpdateCheckResults(anchorResults, resData, anchorConnector.UniqueId);
					}
				}
			}
			return anchorResults;
		}

		/// <summary>
		/// Unlike CheckAnchors, a load case missing either bolt forces or edge distances throws
		/// ArgumentException instead of being skipped.
		/// </summary>
		public IDictionary<int, IBaseCheckResData> CheckBolts(ConnectorData connectorData, ConnectorLoadData connectorLoadData, IConnectionSetup connectionAnalysisSetup, IUnitConverterWrapper unitConverterWrapper)
		{
			Dictionary<int, IBaseCheckResData> boltResults = new Dictionary<int, IBaseCheckResData>();
			Dictionary<int, IConnector> connectors = connectorData.Grids.SelectMany((IOpenConnectorGrid g) => g.Fasteners).ToDictionary((IConnector c) => c.UniqueId, (IConnector c) => c);
			IDictionary<int, IList<IOpenConnectorGridPart>> platesByBolt = CalculatorUtil.ConnectedPlates(connectorData);
			IDictionary<int, IOpenConnectorGrid> connectorsGrids = CalculatorUtil.ConnectorsGrids(connectorData.Grids);
			IDictionary<int, CI.Geometry3D.IMatrix44> connectorsGridsLCS = CalculatorUtil.ConnectorsGridsLCS(connectorData.Grids);
			foreach (KeyValuePair<int, string> loadCase in connectorLoadData.LoadCases)
			{
				if (!connectorLoadData.BoltInternalForcesLoadCases.TryGetValue(loadCase.Key, out var loadCaseForces))
				{
					throw new ArgumentException();
				}
				if (!connectorLoadData.EdgeDistances.TryGetValue(loadCase.Key, out var edgeDistances))
				{
					throw new ArgumentException();
				}
				IBoltBearingDistancesCalculator codeSpecificObject = CodeSpecificFactory.CreateCodeSpecificObject<IBoltBearingDistancesCalculator>(CodeType.AmericanAisc);
				foreach (KeyValuePair<int, IConnector> connector in connectors)
				{
					IConnector boltConnector = connector.Value;

					// Every bolt must have a local coordinate system in BoltsLCS, otherwise
					// ArgumentNullException is thrown before that bolt is checked.
					if (!connectorData.BoltsLCS.TryGetValue(boltConnector.UniqueId, out var boltLCS))
					{
						throw new ArgumentNullException();
					}
					// A bolt is checked only when it has connected plates and a force entry for
					// this load case. Bolts lacking either get no result for that case.
					if (platesByBolt.TryGetValue(boltConnector.UniqueId, out var connectedPlates) && loadCaseForces.BoltsForces.TryGetValue(boltConnector.UniqueId, out var boltForces))
					{
						IBaseCheckResData resData = new BoltCheckResDataExt();
						BoltCalculatorAISC boltCalculatorAISC = new BoltCalculatorAISC(resData as BoltCheckResDataExt);
						// Bolt checks receive only the AISC steel setup, while the anchor and
						// preloaded bolt checks receive the whole connection setup.
						boltCalculatorAISC.Initialize(boltConnector, connectedPlates, loadCase, boltForces, connectorsGrids[boltConnector.UniqueId], codeSpecificObject.GetCodeSpecificBoltBearingDistances(edgeDistances, boltConnector), connectionAnalysisSetup.SteelSetup as ISteelSetupAISC);
						boltCalculatorAISC.ExecuteChecks();
						if (connectionAnalysisSetup.CheckDetailing)
						{
							IList<IConnector> connectorsWithCommonConnectedPlates = CalculatorUtil.GetConnectorsWithCommonConnectedPlates(boltConnector, connectorData.Grids);
							BoltDetailingCalculator boltDetailingCalculator = new BoltDetailingCalculator(boltConnector, connectorsWithCommonConnectedPlates, platesByBolt[boltConnector.UniqueId], connectorsGridsLCS, CodeType.AmericanAisc, connectionAnalysisSetup, connectionAnalysisSetup.DistanceDiameterBetween);
							boltDetailingCalculator.ExecuteChecks();
							(resData as IBoltCheckResData).Detailing = boltDetailingCalculator.HasDetailingCheckPassed();
							(resData as IBoltFormulasContext).DetailingErrorsInfo = boltDetailingCalculator.GetDetailingErrorsInfo();
						}
						CalculatorUtil.UpdateCheckResults(boltResults, resData, boltConnector.UniqueId);
					}
				}
			}
			return boltResults;
		}

		public IDictionary<int, IDictionary<int, IBaseCheckResData>> CheckBoltsTemp(ConnectorData connectorData, ConnectorLoadData connectorLoadData, IConnectionSetup connectionAnalysisSetup, IUnitConverterWrapper unitConverterWrapper)
		{
			return new Dictionary<int, IDictionary<int, IBaseCheckResData>>();
		}

		/// <summary>
		/// Slip-resistant checks for preloaded bolts. Unlike CheckBolts, this method needs no edge
		/// distances or bolt coordinate systems, and it passes the load data's filler plates to the
		/// calculator.
		/// </summary>
		public IDictionary<int, IBaseCheckResData> CheckPreloadedBolts(ConnectorData connectorData, ConnectorLoadData connectorLoadData, IConnectionSetup connectionAnalysisSetup, IUnitConverterWrapper unitConverterWrapper)
		{
			Dictionary<int, IBaseCheckResData> boltResults = new Dictionary<int, IBaseCheckResData>();
			Dictionary<int, IConnector> connectors = connectorData.Grids.SelectMany((IOpenConnectorGrid g) => g.Fasteners).ToDictionary((IConnector c) => c.UniqueId, (IConnector c) => c);
			IDictionary<int, IList<IOpenConnectorGridPart>> platesByBolt = CalculatorUtil.ConnectedPlates(connectorData);
			IDictionary<int, IOpenConnectorGrid> connectorsGrids = CalculatorUtil.ConnectorsGrids(connectorData.Grids);
			IDictionary<int, CI.Geometry3D.IMatrix44> connectorsGridsLCS = CalculatorUtil.ConnectorsGridsLCS(connectorData.Grids);
			foreach (KeyValuePair<int, string> loadCase in connectorLoadData.LoadCases)
			{
				// The lookup result is not checked, so a load case missing from the bolt forces
				// leaves loadCaseForces null, and it is dereferenced in the loop below.
				connectorLoadData.BoltInternalForcesLoadCases.TryGetValue(loadCase.Key, out var loadCaseForces);
				foreach (KeyValuePair<int, IConnector> connector in connectors)
				{
					IConnector boltConnector = connector.Value;

					// Bolts without connected plates, or without forces in this load case, are
					// skipped.
					if (platesByBolt.TryGetValue(boltConnector.UniqueId, out var connectedPlates) && loadCaseForces.BoltsForces.TryGetValue(boltConnector.UniqueId, out var boltForces))
					{
						IBaseCheckResData resData = new PreloadedBoltCheckResDataExt();
						SlipResistantBoltCalculatorAISC slipResistantBoltCalculator = new SlipResistantBoltCalculatorAISC(resData as PreloadedBoltCheckResDataExt);

						// Filler plates come from the load data and are the same for every bolt
						// and load case.
						slipResistantBoltCalculator.Initialize(boltConnector, connectedPlates, loadCase, boltForces, connectorsGrids[boltConnector.UniqueId], connectionAnalysisSetup, connectorLoadData.FillerPlates);
						slipResistantBoltCalculator.ExecuteChecks();
						if (connectionAnalysisSetup.CheckDetailing)
						{
							IList<IConnector> connectorsWithCommonConnectedPlates = CalculatorUtil.GetConnectorsWithCommonConnectedPlates(boltConnector, connectorData.Grids);
							// Preloaded bolt detailing uses the same neighbour list and spacing
							// setting as ordinary bolts.
							BoltDetailingCalculator boltDetailingCalculator = new BoltDetailingCalculator(boltConnector, connectorsWithCommonConnectedPlates, platesByBolt[boltConnector.UniqueId], connectorsGridsLCS, CodeType.AmericanAisc, connectionAnalysisSetup, connectionAnalysisSetup.DistanceDiameterBetween);
							boltDetailingCalculator.ExecuteChecks();
							(resData as IPreloadedBoltCheckResData).Detailing = boltDetailingCalculator.HasDetailingCheckPassed();
							(resData as IPreBoltFormulasContext).DetailingErrorsInfo = boltDetailingCalculator.GetDetailingErrorsInfo();
						}
						CalculatorUtil.UpdateCheckResults(boltResults, resData, boltConnector.UniqueId);
					}
				}
			}
			return boltResults;
		}

		/// <summary>
		/// Adds detailing verdicts to weld results that already exist, changing them in place and
		/// returning nothing. It does nothing when detailing is off, and results whose key has no
		/// matching connection weld are left unchanged.
		/// </summary>
		public void CheckWeldsDetailing(WeldStructData weldStructData, IDictionary<int, IBaseCheckResData> weldResData, IConnectionSetup connectionAnalysisSetup, IUnitConverterWrapper unitConverterWrapper)
		{
			if (!connectionAnalysisSetup.CheckDetailing)
			{
				return;
			}
			foreach (KeyValuePair<int, IBaseCheckResData> weldResDatum in weldResData)
			{
				if (weldStructData.ConnectionWelds.TryGetValue(weldResDatum.Key, out var connectionWeld))
				{
					// The weld length comes from the existing result, so this must run after
					// CheckWelds has filled the results.
					WeldDetailingCalculator weldDetailingCalculator = new WeldDetailingCalculator(connectionWeld, CodeType.AmericanAisc, (weldResDatum.Value as IWeldCheckResData).Length, null);
					weldDetailingCalculator.ExecuteChecks();
					(weldResDatum.Value as IWeldCheckResData).Detailing = weldDetailingCalculator.HasDetailingCheckPassed();
					(weldResDatum.Value as IWeldFormulasContext).DetailingErrorsInfo = weldDetailingCalculator.GetDetailingErrorsInfo();
				}
			}
		}

		/// <summary>
		/// Results are keyed by weld id. Load cases without weld stress values are skipped, and
		/// stresses for ids not found in ConnectionWelds are ignored.
		/// </summary>
		public IDictionary<int, IBaseCheckResData> CheckWelds(WeldStructData weldStructData, WeldLoadData weldLoadData, IConnectionSetup connectionAnalysisSetup, IUnitConverterWrapper unitConverterWrapper)
		{
			IDictionary<int, IBaseCheckResData> weldResults = new Dictionary<int, IBaseCheckResData>();
			// Butt welds are written into weldResults before the loop, so later load-case
			// results for the same key go through UpdateCheckResults.
			CalculatorUtil.SetButtWelds(weldStructData, weldLoadData, weldResults);
			foreach (KeyValuePair<int, string> loadCase in weldLoadData.LoadCases)
			{
				if (!weldLoadData.WeldResultValuesLoadCases.TryGetValue(loadCase.Key, out var loadCaseWeldResults))
				{
					continue;
				}
				foreach (KeyValuePair<int, WeldStressValuesElements> weldStress in loadCaseWeldResults.WeldStresses)
				{
					int key = weldStress.Key;
					// Only welds in ConnectionWelds are checked, so butt welds entered earlier are
					// not recalculated unless they also appear here.
					if (weldStructData.ConnectionWelds.TryGetValue(weldStress.Key, out var connectionWeld))
					{
						IBaseCheckResData resData = new WeldCheckResDataExt();
						WeldCalculatorAISC weldCalculatorAsd = new WeldCalculatorAISC(resData as WeldCheckResDataExt);
						// Base metal capacity comes from the connection setup and is passed with
						// the AISC steel setup for each weld and load case.
						weldCalculatorAsd.Initialize(connectionWeld, weldStress.Value, loadCase, connectionAnalysisSetup.BaseMetalCapacity, connectionAnalysisSetup.SteelSetup as ISteelSetupAISC);
						weldCalculatorAsd.ExecuteChecks();
						CalculatorUtil.UpdateCheckResults(weldResults, resData, key);
					}
				}
			}
			return weldResults;
		}

		public IDictionary<int, IBaseCheckResData> CheckConcreteBlocks(ConnectorData connectorData, ConnectorLoadData connectorLoadData, IConnectionSetup connectionAnalysisSetup, IUnitConverterWrapper unitConverterWrapper)
		{
			IDictionary<int, IBaseCheckResData> blockResults = new Dictionary<int, IBaseCheckResData>();
			// The concrete blocks are gathered once from the anchor grids and keyed by block id,
			// the same key used by the stress data below.
			IDictionary<int, IConcreteBlock> concreteBlocks = CalculatorUtil.ConcreteBlocks(connectorData.AnchorGrids);
			foreach (KeyValuePair<int, string> loadCase in connectorLoadData.LoadCases)
			{
				// Both indexers throw KeyNotFoundException when a load case is missing. Reading
				// the base plate shear data into a discard makes that entry required here as well.
				ConcreteBlocksStressData concreteBlocksStressData = connectorLoadData.ConcreteBlocksStressDataLoadCases[loadCase.Key];
				_ = connectorLoadData.BasePlateShearDataLoadCases[loadCase.Key];


				// Stress entries for blocks not found among the anchor grids' concrete blocks are
				// skipped.
				foreach (KeyValuePair<int, ConcreteBlockStressData> blockStress in concreteBlocksStressData)
				{
					if (!concreteBlocks.TryGetValue(blockStress.Key, out var concreteBlock))
					{
						continue;
					}
					IBaseCheckResData resData = new ConcreteBlockCheckResDataExt();

					ConcreteBlockCalculatorAISC concreteBlockCalculatorAsd = new ConcreteBlockCalculatorAISC(resData as ConcreteBlockCheckResDataExt);
					concreteBlockCalculatorAsd.Initialize(concreteBlock, blockStress.Value, loadCase, connectionAnalysisSetup.SteelSetup as ISteelSetupAISC);
					concreteBlockCalculatorAsd.ExecuteChecks();
					// Block results are merged by concrete block id across load cases.
					CalculatorUtil.UpdateCheckResults(blockResults, resData, blockStress.Key);
				}
			}
			return blockResults;
		}

		/// <summary>
		/// Results are keyed by base plate UniqueId, even though the loop runs over concrete block
		/// stress entries.
		/// </summary>
		public IDictionary<int, IBaseCheckResData> CheckBasePlateShear(ConnectorData connectorData, ConnectorLoadData connectorLoadData, IConnectionSetup connectionAnalysisSetup, IUnitConverterWrapper unitConverterWrapper)
		{
			IDictionary<int, IBaseCheckResData> shearResults = new Dictionary<int, IBaseCheckResData>();
			IDictionary<int, IConcreteBlock> concreteBlocks = CalculatorUtil.ConcreteBlocks(connectorData.AnchorGrids);
			foreach (KeyValuePair<int, string> loadCase in connectorLoadData.LoadCases)
			{
				ConcreteBlocksStressData concreteBlocksStressData = connectorLoadData.ConcreteBlocksStressDataLoadCases[loadCase.Key];
				BasePlateShearData basePlateShearData = connectorLoadData.BasePlateShearDataLoadCases[loadCase.Key];
				foreach (KeyValuePair<int, ConcreteBlockStressData> crtStressData in concreteBlocksStressData)
				{
					// Find returns the first anchor grid whose concrete block id matches. If
					// several grids share a block, only the first one's base plate and shear iron
					// are checked.
					IOpenAnchorGrid openAnchorGrid = connectorData.AnchorGrids.ToList().Find((IOpenAnchorGrid a) => a.ConcreteBlock.UniqueId == crtStressData.Key);
					if (openAnchorGrid == null)
					{
						continue;
					}
					bool anchorHasShearIron = openAnchorGrid.ShearIron != null;
					// A block is checked only if its base plate shear is nonzero or it has shear
					// iron. For example, Magnitude 0.0 with no shear iron gives no result. The
					// indexer throws if the block id has no shear entry.
					if ((basePlateShearData[crtStressData.Key].Magnitude != 0.0 || anchorHasShearIron) && concreteBlocks.TryGetValue(crtStressData.Key, out var concreteBlock) ) 
					{

						BasePlateShearCheckResDataExt resData = new BasePlateShearCheckResDataExt();
						// The ASD flag is set before the calculator runs, so both prestress
						// variants are treated the same as their plain subcodes.
						resData.Asd = CheckDispatcherExternal.AiscSubcode == AmericanSubcode.Asd || CheckDispatcherExternal.AiscSubcode == AmericanSubcode.AsdPrestress;

						resData.ShearIronApplied = openAnchorGrid.ShearIron != null;

						BasePlateShearCalculatorAISC basePlateShearCalculator = new BasePlateShearCalculatorAISC(resData);

						basePlateShearCalculator.Initialize(openAnchorGrid.BasePlate, crtStressData.Value, basePlateShearData[crtStressData.Key], connectionAnalysisSetup, loadCase);

						basePlateShearCalculator.ExecuteChecks();
						// The extra shear lug check runs only under LRFD subcodes. Under ASD,
						// ShearIronApplied is still recorded, but no shear iron calculation is
						// added.
						if (CheckDispatcherExternal.AiscSubcode == AmericanSubcode.LRFD || CheckDispatcherExternal.AiscSubcode == AmericanSubcode.LRFDPrestress)
						{
							if (openAnchorGrid.ShearIron != null)
							{
								// The breakout areas are computed from the shear iron, the grid
								// and the concrete block, and its segment projection areas are
								// passed to the decorator below.
								ShearLugShearBreakoutAreaCalculator shearLugShearBreakoutAreaCalculator = new ShearLugShearBreakoutAreaCalculator(openAnchorGrid.ShearIron, openAnchorGrid, concreteBlock);
								// The lookup result is not checked; if the load case is missing,
								// loadCaseForces is null and loadCaseForces.BoltsForces below is dereferenced
								// anyway.
								connectorLoadData.BoltInternalForcesLoadCases.TryGetValue(loadCase.Key, out var loadCaseForces);
								// The decorator writes into the same resData after the base plate
								// calculator has run, adding the shear iron results to the base
								// plate ones.
								ShearIronCalculationDecoratorLRFD shearIronCalculationDecoratorLRFD = new ShearIronCalculationDecoratorLRFD(resData);

								shearIronCalculationDecoratorLRFD.Initialize(
									openAnchorGrid.ShearIron, basePlateShearData[crtStressData.Key], openAnchorGrid, loadCaseForces.BoltsForces, concreteBlock,
									shearLugShearBreakoutAreaCalculator.GetSegmentProjectionAreas());

								shearIronCalculationDecoratorLRFD.ExecuteChecks();
							}
						}

						// One merge per base plate and load case. It is reached only for blocks
						// that passed the shear or shear-iron test above.
						CalculatorUtil.UpdateCheckResults(shearResults, resData, openAnchorGrid.BasePlate.UniqueId);
					}
				}
			}
			return shearResults;
		}
	}
}

/*
 * Runs the EN connection checks for anchors and bolts, building one result object per fastener for
 * each load case. For both kinds, it first builds lookups keyed by fastener unique id, such as
 * connected plates, grids and coordinate systems. It then loops over the load cases, computes
 * bearing geometry from that case's forces, hands each fastener with forces to an anchor or bolt
 * calculator, and merges the result through CalculatorUtil.UpdateCheckResults. Anchor results go
 * into one map keyed by anchor id. Bolt results go into a map per load case, nested under the
 * load-case id. The other check methods return empty maps or do nothing.
 */
using GALVENO.Analysis;
using CI.Geometry3D;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Anchors;
using PrideZa.ConnectionCheck;
using PrideZa.ConnectionCheck.Detailing;
using PrideZa.ConnectionCheck.GeometricCalculations.ConeBreakoutAreas;
using PrideZa.ConnectionCheckEN.Calculators;
using PrideZa.ConnectionCheckEN.Calculators.Anchors;
using PrideZa.ConnectionCheck.CodeSpecificCalculations.EN.BearingGeometryCalculation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.ConnectionCheckEN
{
	public class CheckCalculatorEN : ICheckCalculator
	{
		/// <summary>
		/// Anchors without forces in a load case get no result for that case. Detailing is
		/// evaluated per anchor only when the setup enables it.
		/// </summary>
		public IDictionary<int, IBaseCheckResData> CheckAnchors(ConnectorData connectorData, ConnectorLoadData connectorLoadData, IConnectionSetup connectionAnalysisSetup, IUnitConverterWrapper unitConverterWrapper)
		{
			Dictionary<int, IBaseCheckResData> anchorResults = new Dictionary<int, IBaseCheckResData>();
			// ToDictionary throws on a repeated key, so anchor unique ids must be distinct across
			// all anchor grids.
			Dictionary<int, IConnector> anchorsById = (from c in connectorData.AnchorGrids.SelectMany((IOpenAnchorGrid g) => g.Fasteners)
				select c).ToDictionary((IConnector c) => c.UniqueId, (IConnector c) => c);
			if (!anchorsById.Any())
			{
				return anchorResults;
			}
			// These lookups do not depend on the load case, so they are built once and reused for
			// every case below.
			IDictionary<int, IList<IOpenConnectorGridPart>> basePlatesByAnchor = CalculatorUtil.ConnectedBasePlates(connectorData);
			IDictionary<int, IOpenAnchorGrid> gridsByAnchor = CalculatorUtil.AnchorGrids(connectorData.AnchorGrids);
			IDictionary<int, IMatrix44> anchorsLCS = CalculatorUtil.AnchorsGridsLCS(connectorData.AnchorGrids);
			IDictionary<int, IConcreteBlock> concreteBlocksByAnchor = CalculatorUtil.AnchorConcreteBlocks(connectorData.AnchorGrids);
			bool areBasePlatesAnchorsOfSameType = CalculatorUtil.AreBasePlatesAnchorsOfSameType(connectorData.AnchorGrids);
			// Cone breakout areas are computed once for all load cases, then queried per anchor
			// and load case through GetAnchorGeometryData.
			ConeBreakoutAreasCalculatorWrapper cone_breakout_calc_wrapper = new ConeBreakoutAreasCalculatorWrapper(connectorData.AnchorGrids.ToList(), connectorLoadData, connectorData.BoltsLCS, CodeType.EN_1993_1_8);
			cone_breakout_calc_wrapper.ExecuteCalculations();
			IDictionary<int, IInternalForce> connectorsIntegralForce = CalculatorUtil.GetConnectorsIntegralForce(connectorLoadData.BoltInternalForcesLoadCases, (from i in anchorsById.Keys
				select i).ToList());
			foreach (KeyValuePair<int, string> loadCase in connectorLoadData.LoadCases)
			{
				// A load case missing from the integral forces leaves integralForce null; one missing
				// from the bolt forces gets no results; only edge distances are required and throw.
				connectorsIntegralForce.TryGetValue(loadCase.Key, out var integralForce);
				if (!connectorLoadData.EdgeDistances.TryGetValue(loadCase.Key, out var edgeDistances))
				{
					throw new ArgumentException();
				}
				if (!connectorLoadData.BoltInternalForcesLoadCases.TryGetValue(loadCase.Key, out var loadCaseForces))
				{
					continue;
				}
				// Bearing geometry depends on the current case's bolt forces, so it is rebuilt for
				// each load case. Its result is indexed directly by anchor id below, so every
				// anchor that has forces needs an entry.
				BearingGeometryCalculatorEN bearingGeometryCalculatorEN = new BearingGeometryCalculatorEN();
				IDictionary<int, IList<BearingGeometryDataEN>> bearingGeometryDataEN = bearingGeometryCalculatorEN.ExecuteCalculations(connectorData.AnchorGrids, loadCaseForces, connectorData.BoltsLCS);
				foreach (KeyValuePair<int, IConnector> anchorEntry in anchorsById)
				{
					IConnector anchorConnector = anchorEntry.Value;
					// These lookups are indexed directly, so every anchor collected above must
					// appear in them.
					IOpenAnchorGrid openAnchorGrid = gridsByAnchor[anchorConnector.UniqueId];
					IConcreteBlock concreteBlock = concreteBlocksByAnchor[anchorConnector.UniqueId];
					AnchorType anchorType = gridsByAnchor[anchorConnector.UniqueId].AnchorTypeData;
					double anchorTypeDataSize = gridsByAnchor[anchorConnector.UniqueId].AnchorTypeDataSize;
					// The load case is indexed directly here, while a concrete block missing from
					// that case's stress data just leaves concreteData null.
					connectorLoadData.ConcreteBlocksStressDataLoadCases[loadCase.Key].TryGetValue(openAnchorGrid.ConcreteBlock.UniqueId, out var concreteData);
					if (loadCaseForces.BoltsForces.TryGetValue(anchorConnector.UniqueId, out var anchorForces))
					{
						IBaseCheckResData iBaseCheckResData = new AnchorCheckResDataExt();
						IAnchorCalculator anchorCalculatorEN = new AnchorCalculatorEN(iBaseCheckResData as AnchorCheckResDataExt);
						(anchorCalculatorEN as AnchorCalculatorEN).Initialize(anchorConnector, openAnchorGrid, basePlatesByAnchor[anchorConnector.UniqueId], bearingGeometryDataEN[anchorConnector.UniqueId], concreteBlock, loadCase, anchorForces, integralForce, cone_breakout_calc_wrapper.GetAnchorGeometryData(anchorConnector, loadCase.Key), anchorType, anchorTypeDataSize, connectionAnalysisSetup, areBasePlatesAnchorsOfSameType, concreteData, connectorData.BoltsLCS);
						anchorCalculatorEN.ExecuteChecks();
						// The detailing check considers the anchors that share connected plates
						// with this one. Its pass flag and error info are written onto the same
						// result object before it is merged.
						if (connectionAnalysisSetup.CheckDetailing)
						{
							IList<IConnector> connectorsWithCommonConnectedPlates = CalculatorUtil.GetConnectorsWithCommonConnectedPlates(anchorConnector, connectorData.AnchorGrids);
							BoltDetailingCalculator boltDetailingCalculator = new BoltDetailingCalculator(anchorConnector, connectorsWithCommonConnectedPlates, basePlatesByAnchor[anchorConnector.UniqueId], anchorsLCS, CodeType.EN_1993_1_8, connectionAnalysisSetup, connectionAnalysisSetup.DistanceDiameterBetweenBP, default(BoltDetailingCalculator.ConnectorType));
							boltDetailingCalculator.ExecuteChecks();
							(iBaseCheckResData as IAnchorCheckResData).Detailing = boltDetailingCalculator.HasDetailingCheckPassed();
							(iBaseCheckResData as IAnchorFormulasContext).DetailingErrorsInfo = boltDetailingCalculator.GetDetailingErrorsInfo();
						}
						// Results for all load cases go into the one anchorResults map under the
						// anchor id, and UpdateCheckResults decides how a later case combines with
						// an earlier one.
						CalculatorUtil.UpdateCheckResults(anchorResults, iBaseCheckResData, anchorConnector.UniqueId);
					}
				}
			}
			return anchorResults;
		}

		public IDictionary<int, IBaseCheckResData> CheckBolts(ConnectorData connectorData, ConnectorLoadData connectorLoadData, IConnectionSetup connectionAnalysisSetup, IUnitConverterWrapper unitConverterWrapper)
		{
			return new Dictionary<int, IBaseCheckResData>();
		}

		/// <summary>
		/// Returns the bolt results grouped first by load-case id, then by bolt id.
		/// </summary>
		public IDictionary<int, IDictionary<int, IBaseCheckResData>> CheckBoltsTemp(ConnectorData connectorData, ConnectorLoadData connectorLoadData, IConnectionSetup connectionAnalysisSetup, IUnitConverterWrapper unitConverterWrapper)
		{
			Dictionary<int, IDictionary<int, IBaseCheckResData>> resultsByLoadCase = new Dictionary<int, IDictionary<int, IBaseCheckResData>>();
			// As with anchors, bolt unique ids must be distinct across all grids or ToDictionary
			// throws.
			Dictionary<int, IConnector> boltsById = (from c in connectorData.Grids.SelectMany((IOpenConnectorGrid g) => g.Fasteners)
				select c).ToDictionary((IConnector c) => c.UniqueId, (IConnector c) => c);
			IDictionary<int, IList<IOpenConnectorGridPart>> platesByBolt = CalculatorUtil.ConnectedPlates(connectorData);
			IDictionary<int, IOpenConnectorGrid> gridsByBolt = CalculatorUtil.ConnectorsGrids(connectorData.Grids);
			CalculatorUtil.ConnectorsGridsLCS(connectorData.Grids);
			foreach (KeyValuePair<int, string> loadCase in connectorLoadData.LoadCases)
			{
				Dictionary<int, IBaseCheckResData> loadCaseResults = new Dictionary<int, IBaseCheckResData>();
				// The per-case map is added before any checks run, so a case with no checkable
				// bolts still gets an empty entry. A repeated load-case key would throw on Add.
				resultsByLoadCase.Add(loadCase.Key, loadCaseResults);
				// Unlike CheckAnchors, a load case with no bolt forces throws here instead of
				// being skipped.
				if (!connectorLoadData.BoltInternalForcesLoadCases.TryGetValue(loadCase.Key, out var loadCaseForces))
				{
					throw new ArgumentException();
				}
				if (!connectorLoadData.EdgeDistances.TryGetValue(loadCase.Key, out var edgeDistances))
				{
					throw new ArgumentException();
				}
				// Left null when the bearing check is off. BoltCalculatorEN then receives null and
				// uses its fixed-coefficient bearing check.
				IDictionary<int, IList<BearingGeometryDataEN>> bearingGeometry = null;
				if (connectionAnalysisSetup.ApplyBearingCheck)
				{
					BearingGeometryCalculatorEN bearingGeometryCalculatorEN = new BearingGeometryCalculatorEN();
					bearingGeometry = bearingGeometryCalculatorEN.ExecuteCalculations(connectorData.Grids, loadCaseForces, connectorData.BoltsLCS);
				}
				foreach (KeyValuePair<int, IConnector> boltEntry in boltsById)
				{
					IConnector boltConnector = boltEntry.Value;
					// Every bolt needs a local coordinate system entry, even bolts that are
					// skipped below.
					if (!connectorData.BoltsLCS.TryGetValue(boltConnector.UniqueId, out var boltLCS))
					{
						throw new ArgumentNullException();
					}
					// Bolts with no connected plates, or with no forces in this load case, get no
					// result for it.
					if (platesByBolt.TryGetValue(boltConnector.UniqueId, out var connectedPlates) && loadCaseForces.BoltsForces.TryGetValue(boltConnector.UniqueId, out var boltForces))
					{
						IBaseCheckResData iBaseCheckResData = new BoltCheckResDataExt();
						// When geometry was computed, it is indexed directly, so each checked bolt
						// must have an entry.
						IList<BearingGeometryDataEN> boltBearingGeometry = bearingGeometry?[boltConnector.UniqueId];
						BoltCalculatorEN boltCalculatorEN = new BoltCalculatorEN(iBaseCheckResData as BoltCheckResDataExt);
						boltCalculatorEN.Initialize(boltConnector, connectedPlates, loadCase, boltForces, connectionAnalysisSetup, gridsByBolt[boltConnector.UniqueId], boltBearingGeometry);
						boltCalculatorEN.ExecuteChecks();
						CalculatorUtil.UpdateCheckResults(loadCaseResults, iBaseCheckResData, boltConnector.UniqueId);
					}
				}
			}
			return resultsByLoadCase;
		}

		public IDictionary<int, IBaseCheckResData> CheckPreloadedBolts(ConnectorData connectorData, ConnectorLoadData connectorLoadData, IConnectionSetup connectionAnalysisSetup, IUnitConverterWrapper unitConverterWrapper)
		{
			return new Dictionary<int, IBaseCheckResData>();
		}

		public void CheckWeldsDetailing(WeldStructData weldStructData, IDictionary<int, IBaseCheckResData> weldResData, IConnectionSetup connectionAnalysisSetup, IUnitConverterWrapper unitConverterWrapper)
		{
		}

		public IDictionary<int, IBaseCheckResData> CheckWelds(WeldStructData weldStructData, WeldLoadData weldLoadData, IConnectionSetup connectionAnalysisSetup, IUnitConverterWrapper unitConverterWrapper)
		{
			return new Dictionary<int, IBaseCheckResData>();
		}

		public IDictionary<int, IBaseCheckResData> CheckConcreteBlocks(ConnectorData connectorData, ConnectorLoadData connectorLoadData, IConnectionSetup connectionAnalysisSetup, IUnitConverterWrapper unitConverterWrapper)
		{
			return new Dictionary<int, IBaseCheckResData>();
		}

		public IDictionary<int, IBaseCheckResData> CheckBasePlateShear(ConnectorData connectorData, ConnectorLoadData connectorLoadData, IConnectionSetup connectionAnalysisSetup, IUnitConverterWrapper unitConverterWrapper)
		{
			return new Dictionary<int, IBaseCheckResData>();
		}
	}
}

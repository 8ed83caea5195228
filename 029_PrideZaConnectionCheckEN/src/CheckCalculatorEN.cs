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
		public IDictionary<int, IBaseCheckResData> CheckAnchors(ConnectorData connectorData, ConnectorLoadData connectorLoadData, IConnectionSetup connectionAnalysisSetup, IUnitConverterWrapper unitConverterWrapper)
		{
			Dictionary<int, IBaseCheckResData> dictionary = new Dictionary<int, IBaseCheckResData>();
			// Anchor fasteners from all anchor grids, keyed by unique id; a repeated id makes
			// ToDictionary throw.
			Dictionary<int, IConnector> dictionary2 = (from c in connectorData.AnchorGrids.SelectMany((IOpenAnchorGrid g) => g.Fasteners)
				select c).ToDictionary((IConnector c) => c.UniqueId, (IConnector c) => c);
			// With no anchors nothing is checked, and an empty result is returned before any grid
			// or cone breakout data is built.
			if (!dictionary2.Any())
			{
				return dictionary;
			}
			IDictionary<int, IList<IOpenConnectorGridPart>> dictionary3 = CalculatorUtil.ConnectedBasePlates(connectorData);
			IDictionary<int, IOpenAnchorGrid> dictionary4 = CalculatorUtil.AnchorGrids(connectorData.AnchorGrids);
			IDictionary<int, IMatrix44> dictionary5 = CalculatorUtil.AnchorsGridsLCS(connectorData.AnchorGrids);
			IDictionary<int, IConcreteBlock> dictionary6 = CalculatorUtil.AnchorConcreteBlocks(connectorData.AnchorGrids);
			bool flag = CalculatorUtil.AreBasePlatesAnchorsOfSameType(connectorData.AnchorGrids);
			ConeBreakoutAreasCalculatorWrapper cone_breakout_calc_wrapper = new ConeBreakoutAreasCalculatorWrapper(connectorData.AnchorGrids.ToList(), connectorLoadData, connectorData.BoltsLCS, CodeType.EN_1993_1_8);
			// Cone breakout geometry is computed once for all load cases and read back per anchor
			// and load case inside the loop.
			cone_breakout_calc_wrapper.ExecuteCalculations();
			IDictionary<int, IInternalForce> connectorsIntegralForce = CalculatorUtil.GetConnectorsIntegralForce(connectorLoadData.BoltInternalForcesLoadCases, (from i in dictionary2.Keys
				select i).ToList());
			foreach (KeyValuePair<int, string> loadCase in connectorLoadData.LoadCases)
			{
				// A load case missing from the integral forces leaves the value null; one missing
				// from the bolt forces gets no results; only edge distances are required and throw.
				connectorsIntegralForce.TryGetValue(loadCase.Key, out var value);
				if (!connectorLoadData.EdgeDistances.TryGetValue(loadCase.Key, out var value3))
				{
					throw new ArgumentException();
				}
				if (!connectorLoadData.BoltInternalForcesLoadCases.TryGetValue(loadCase.Key, out var value2))
				{
					continue;
				}
				BearingGeometryCalculatorEN bearingGeometryCalculatorEN = new BearingGeometryCalculatorEN();
				// Bearing geometry depends on this load case's bolt forces, so it is rebuilt for
				// every load case.
				IDictionary<int, IList<BearingGeometryDataEN>> bearingGeometryDataEN = bearingGeometryCalculatorEN.ExecuteCalculations(connectorData.AnchorGrids, value2, connectorData.BoltsLCS);
				foreach (KeyValuePair<int, IConnector> item in dictionary2)
				{
					IConnector value4 = item.Value;
					// These lookups are keyed by the anchor's own id and throw if the anchor has
					// no grid, concrete block or connected base plates.
					IOpenAnchorGrid openAnchorGrid = dictionary4[value4.UniqueId];
					IConcreteBlock concreteBlock = dictionary6[value4.UniqueId];
					AnchorType anchorType = dictionary4[value4.UniqueId].AnchorTypeData;
					double anchorTypeDataSize = dictionary4[value4.UniqueId].AnchorTypeDataSize;
					connectorLoadData.ConcreteBlocksStressDataLoadCases[loadCase.Key].TryGetValue(openAnchorGrid.ConcreteBlock.UniqueId, out var concreteData);
					// An anchor with no force in this load case gets no result for it.
					if (value2.BoltsForces.TryGetValue(value4.UniqueId, out var value5))
					{
						IBaseCheckResData iBaseCheckResData = new AnchorCheckResDataExt();
						IAnchorCalculator anchorCalculatorEN = new AnchorCalculatorEN(iBaseCheckResData as AnchorCheckResDataExt);
						(anchorCalculatorEN as AnchorCalculatorEN).Initialize(value4, openAnchorGrid, dictionary3[value4.UniqueId], bearingGeometryDataEN[value4.UniqueId], concreteBlock, loadCase, value5, value, cone_breakout_calc_wrapper.GetAnchorGeometryData(value4, loadCase.Key), anchorType, anchorTypeDataSize, connectionAnalysisSetup, flag, concreteData, connectorData.BoltsLCS);
						anchorCalculatorEN.ExecuteChecks();
						// Detailing is rerun for every load case even though it depends only on
						// geometry, and is written into that case's result.
						if (connectionAnalysisSetup.CheckDetailing)
						{
							IList<IConnector> connectorsWithCommonConnectedPlates = CalculatorUtil.GetConnectorsWithCommonConnectedPlates(value4, connectorData.AnchorGrids);
							BoltDetailingCalculator boltDetailingCalculator = new BoltDetailingCalculator(value4, connectorsWithCommonConnectedPlates, dictionary3[value4.UniqueId], dictionary5, CodeType.EN_1993_1_8, connectionAnalysisSetup, connectionAnalysisSetup.DistanceDiameterBetweenBP, default(BoltDetailingCalculator.ConnectorType));
							boltDetailingCalculator.ExecuteChecks();
							(iBaseCheckResData as IAnchorCheckResData).Detailing = boltDetailingCalculator.HasDetailingCheckPassed();
							(iBaseCheckResData as IAnchorFormulasContext).DetailingErrorsInfo = boltDetailingCalculator.GetDetailingErrorsInfo();
						}
						// All load cases write into one dictionary keyed by anchor id, so
						// UpdateCheckResults decides which load case's result is kept.
						CalculatorUtil.UpdateCheckResults(dictionary, iBaseCheckResData, value4.UniqueId);
					}
				}
			}
			return dictionary;
		}

		public IDictionary<int, IBaseCheckResData> CheckBolts(ConnectorData connectorData, ConnectorLoadData connectorLoadData, IConnectionSetup connectionAnalysisSetup, IUnitConverterWrapper unitConverterWrapper)
		{
			return new Dictionary<int, IBaseCheckResData>();
		}

		/// <summary>
		/// Unlike CheckAnchors, results are kept separately per load case: outer key is load case
		/// id, inner key is bolt id.
		/// </summary>
		public IDictionary<int, IDictionary<int, IBaseCheckResData>> CheckBoltsTemp(ConnectorData connectorData, ConnectorLoadData connectorLoadData, IConnectionSetup connectionAnalysisSetup, IUnitConverterWrapper unitConverterWrapper)
		{
			Dictionary<int, IDictionary<int, IBaseCheckResData>> dictionary = new Dictionary<int, IDictionary<int, IBaseCheckResData>>();
			Dictionary<int, IConnector> dictionary2 = (from c in connectorData.Grids.SelectMany((IOpenConnectorGrid g) => g.Fasteners)
				select c).ToDictionary((IConnector c) => c.UniqueId, (IConnector c) => c);
			IDictionary<int, IList<IOpenConnectorGridPart>> dictionary3 = CalculatorUtil.ConnectedPlates(connectorData);
			IDictionary<int, IOpenConnectorGrid> dictionary4 = CalculatorUtil.ConnectorsGrids(connectorData.Grids);
			CalculatorUtil.ConnectorsGridsLCS(connectorData.Grids);
			foreach (KeyValuePair<int, string> loadCase in connectorLoadData.LoadCases)
			{
				Dictionary<int, IBaseCheckResData> dictionary6 = new Dictionary<int, IBaseCheckResData>();
				// The load case entry is added before the force checks, so a throw leaves earlier
				// load cases already filled in.
				dictionary.Add(loadCase.Key, dictionary6);
				if (!connectorLoadData.BoltInternalForcesLoadCases.TryGetValue(loadCase.Key, out var value))
				{
					throw new ArgumentException();
				}
				if (!connectorLoadData.EdgeDistances.TryGetValue(loadCase.Key, out var value2))
				{
					throw new ArgumentException();
				}
				// Null bearing geometry makes BoltCalculatorEN use the simplified bearing formula
				// without edge and pitch distances.
				IDictionary<int, IList<BearingGeometryDataEN>> dictionary7 = null;
				if (connectionAnalysisSetup.ApplyBearingCheck)
				{
					BearingGeometryCalculatorEN bearingGeometryCalculatorEN = new BearingGeometryCalculatorEN();
					dictionary7 = bearingGeometryCalculatorEN.ExecuteCalculations(connectorData.Grids, value, connectorData.BoltsLCS);
				}
				foreach (KeyValuePair<int, IConnector> item in dictionary2)
				{
					IConnector value3 = item.Value;
					// Every bolt must have a local coordinate system, even though the value is not
					// used further here.
					if (!connectorData.BoltsLCS.TryGetValue(value3.UniqueId, out var value4))
					{
						throw new ArgumentNullException();
					}
					// Bolts without connected plates or without forces in this load case are
					// skipped silently.
					if (dictionary3.TryGetValue(value3.UniqueId, out var value5) && value.BoltsForces.TryGetValue(value3.UniqueId, out var value6))
					{
						IBaseCheckResData iBaseCheckResData = new BoltCheckResDataExt();
						// Throws if bearing geometry was computed but holds no entry for this
						// bolt.
						IList<BearingGeometryDataEN> value7 = dictionary7?[value3.UniqueId];
						BoltCalculatorEN boltCalculatorEN = new BoltCalculatorEN(iBaseCheckResData as BoltCheckResDataExt);
						boltCalculatorEN.Initialize(value3, value5, loadCase, value6, connectionAnalysisSetup, dictionary4[value3.UniqueId], value7);
						boltCalculatorEN.ExecuteChecks();
						CalculatorUtil.UpdateCheckResults(dictionary6, iBaseCheckResData, value3.UniqueId);
					}
				}
			}
			return dictionary;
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

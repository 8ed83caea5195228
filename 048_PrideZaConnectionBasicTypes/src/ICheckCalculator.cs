/*
 * Entry points for running checks per connector kind: bolts, anchors, preloaded bolts, welds and
 * weld detailing, concrete blocks and base plate shear. Each connector check takes connector data,
 * connector load data, a connection setup and a unit converter wrapper and returns int-keyed
 * IBaseCheckResData results; the weld methods take weld structure data instead.
 */
using System.Collections.Generic;
using ConModeler.ConnectionPlugIn;

namespace PrideZa.ConnectionBasicTypes
{
  public interface ICheckCalculator
  {
    IDictionary<int, IBaseCheckResData> CheckBolts(ConnectorData connectorData, ConnectorLoadData connectorLoadData, IConnectionSetup connectionAnalysisSetup, IUnitConverterWrapper unitConverterWrapper);
    /// <summary>
    /// Returns a two-level int-keyed map, one level deeper than CheckBolts; the interface does not
    /// say what the outer key is.
    /// </summary>
    IDictionary<int, IDictionary<int, IBaseCheckResData> > CheckBoltsTemp(ConnectorData connectorData, ConnectorLoadData connectorLoadData, IConnectionSetup connectionAnalysisSetup, IUnitConverterWrapper unitConverterWrapper);

    IDictionary<int, IBaseCheckResData> CheckAnchors(ConnectorData connectorData, ConnectorLoadData connectorLoadData, IConnectionSetup connectionAnalysisSetup, IUnitConverterWrapper unitConverterWrapper);

    IDictionary<int, IBaseCheckResData> CheckPreloadedBolts(ConnectorData connectorData, ConnectorLoadData connectorLoadData, IConnectionSetup connectionAnalysisSetup, IUnitConverterWrapper unitConverterWrapper);

    IDictionary<int, IBaseCheckResData> CheckWelds(WeldStructData weldStructData, WeldLoadData weldLoadData, IConnectionSetup connectionAnalysisSetup, IUnitConverterWrapper unitConverterWrapper);

    /// <summary>
    /// Returns nothing and takes a dictionary of the type CheckWelds returns, so CheckWelds output
    /// can be passed straight in; the order of the two calls is left to the caller.
    /// </summary>
    void CheckWeldsDetailing(WeldStructData weldStructData, IDictionary<int, IBaseCheckResData> weldResData, IConnectionSetup connectionAnalysisSetup, IUnitConverterWrapper unitConverterWrapper);


    IDictionary<int, IBaseCheckResData> CheckConcreteBlocks(ConnectorData connectorData, ConnectorLoadData connectorLoadData, IConnectionSetup connectionAnalysisSetup, IUnitConverterWrapper unitConverterWrapper);
    IDictionary<int, IBaseCheckResData> CheckBasePlateShear(ConnectorData connectorData, ConnectorLoadData connectorLoadData, IConnectionSetup connectionAnalysisSetup, IUnitConverterWrapper unitConverterWrapper);
  }
}

using SyneLin.Common;
using SyneLin.WsLib;
using System.Collections.Generic;
using SyneLin.WsLibCssService;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Interface that provides the application connection data
    /// </summary>
    [WsServiceInterfaceAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("4AADD2A6-B290-4694-B9CC-EA1C3FA5FAE1")]
    public interface IConnectionDataManagerProvider
    {
        /// <summary>
        /// Initializes all data
        /// </summary>
        /// <param name="wsData">Data for initialization</param>
        [WsServiceMethodAttribute()]
        void InitializeWS(ConnectionDataManagerData wsData);

        /// <summary>
        /// Return all data
        /// </summary>
        [WsServiceMethodAttribute()]
        ConnectionDataManagerData ResultData();

        /// <summary>
        /// Create data from topology
        /// </summary>
        /// <param name="topo">Topology of connection</param>
        /// <param name="materials">Dictionary of all materials</param>
        /// <param name="newName">Name of connection</param>
        /// <param name="crossSections">Dictionary of all cross-sections</param>
        /// <param name="boltAssembly">Dictionary of all bolt assembly</param>
        /// <param name="designCode">The design code as the enum: eDesignCode</param>
        [WsServiceMethodAttribute()]
        ConnectionDataManagerData CreateNewDataFromTopology(TopologyConnection topo, 
            Dictionary<int, MaterialData> materials,
            Dictionary<int, CrossSectionData> crossSections,
            Dictionary<int, BoltAssemblyData> boltAssembly, StringParam newName, IntParam designCode);

        /// <summary>
        /// Loads grouped topology from the named XML file; IsSilverlight changes how it is read.
        /// </summary>
        [WsServiceMethodAttribute()]
        TopologyConnectionGroupe ReadGroupeTopologyXML(StringParam xmlName, BoolParam IsSilverlight);

        /// <summary>
        /// Has no WsServiceMethodAttribute, so it is not part of the service interface; it gives
        /// the active IO manager in process.
        /// </summary>
        IConnectionIO ActualManager { get; }
    }
}

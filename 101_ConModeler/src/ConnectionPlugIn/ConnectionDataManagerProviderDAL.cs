/*
 * Forwards each connection-data request to an IWsPipe, naming the IConnectionDataManagerProvider
 * member with nameof and packing its arguments into an object array. Plain string, bool and int
 * arguments are wrapped in StringParam, BoolParam and IntParam before they are sent. Each method
 * hands the returned value, if any, to the caller's callback, and skips the callback when it is
 * null.
 */
using System;
using System.Collections.Generic;
using SyneLin.Common;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// DAL for IConnectionDataManagerProvider contract.
    /// </summary>
    public class ConnectionDataManagerProviderDAL
    {
        /// <summary>
        /// Pipe that every method sends its call through; it is set once by the constructor.
        /// </summary>
        private IWsPipe myService;

        public ConnectionDataManagerProviderDAL(IWsPipe service)
        {
            this.myService = service;
        }
        public void InitializeWS(ConnectionDataManagerData data, System.Action callback)
        {
            // The callback takes no value here because InitializeWS is invoked without a return
            // type argument.
            myService.Invoke<IConnectionDataManagerProvider>(null, nameof(IConnectionDataManagerProvider.InitializeWS), new object[] { data }, () =>
            {
                if (callback != null)
                    callback();
            });
        }
        public void ResultData(System.Action<ConnectionDataManagerData> callback)
        {
            // The call carries an empty argument array.
            myService.Invoke<IConnectionDataManagerProvider, ConnectionDataManagerData>(null, nameof(IConnectionDataManagerProvider.ResultData), new object[] { }, (ret) =>
            {
                if (callback != null)
                    callback(ret);
            });
        }
        public void CreateNewDataFromTopology(TopologyConnection topo, Dictionary<int, MaterialData> materials, Dictionary<int, CrossSectionData> crossSections, Dictionary<int, BoltAssemblyData> boltAssembly, string newName, CodeType designCode, System.Action<ConnectionDataManagerData> callback)
        {
            // The design code enum is sent as its integer value inside an IntParam, and the new
            // name is sent inside a StringParam.
            myService.Invoke<IConnectionDataManagerProvider, ConnectionDataManagerData>(null, nameof(IConnectionDataManagerProvider.CreateNewDataFromTopology), new object[] { topo, materials, crossSections, boltAssembly, new StringParam() { Value = newName }, new IntParam() { Value = (int)designCode } }, (ret) =>
            {
                if (callback != null)
                    callback(ret);
            });
        }
        public void ReadGroupeTopologyXML(string xmlName, System.Action<TopologyConnectionGroupe> callback)
        {
            // The BoolParam sent with the file name is always false from this method.
            myService.Invoke<IConnectionDataManagerProvider, TopologyConnectionGroupe>(null, nameof(IConnectionDataManagerProvider.ReadGroupeTopologyXML), new object[] { new StringParam() { Value = xmlName }, new BoolParam() { Value = false } }, (ret) =>
            {
                if (callback != null)
                    callback(ret);
            });
        }
    }
}

using DRDModeler.Main.ViewModel;
using SyneLin.Common;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DRDModeler.DRDPlugIn
{
    //The DAL is object wich handle access data in processech DRD
    public class DRDDataManagerProviderDAL
    {
        /// <summary>
        /// Pipe to the plug-in service; every call below goes through it and reports back via a
        /// callback instead of a return value.
        /// </summary>
        private readonly IWsPipe myService;
        public DRDDataManagerProviderDAL(IWsPipe service)
        {
            myService = service;
        }
        /// <summary>
        /// It calls the base method InitializeWS on WSlib side. Wich alow to share the singleton object of type DRDDataManagerData
        /// </summary>
        public void InitializeWS(DRDDataManagerData data, Action callback)
        {
            myService.Invoke<IDRDDataManagerProvider>(null,
                MethodNames.InitializeWS,
                new object[] { data },
                new Action(() =>
                {
                    if (callback != null)
                        callback();
                }));
        }

        /// <summary>
        /// It calls the base method ResultData on WSlib side. It send the Topology and the solution for the given Topology
        /// </summary>
        public void ResultData(Action<DRDDataManagerData> callback)
        {
            // Takes no arguments; the result arrives asynchronously through the callback, which is
            // skipped when null.
            myService.Invoke<IDRDDataManagerProvider, DRDDataManagerData>(null,
                MethodNames.ResultData,
                new object[] { },
                new Action<DRDDataManagerData>(ret =>
                {
                    if (callback != null)
                        callback(ret);
                }));
        }

        /// <summary>
        /// New Topology for DRDesigner based on Topo, materials, crossSections, code, concrete, rebar and prestressMan are in the body
        /// </summary>
        public void CreateNewDataFromTopology(TopologyDRDesign topo, Dictionary<int, MaterialData> materials, Dictionary<int, CrossSectionData> crossSections, string newName, CodeType designCode, int concreteMatId, int reinfMatId, int prestressMatId, Action<DRDDataManagerData> callback)
        {
            // Arguments are passed by position, so their order must match the service method;
            // scalar values are wrapped in StringParam or IntParam, and the design code is sent as
            // its integer value.
            myService.Invoke<IDRDDataManagerProvider, DRDDataManagerData>(null,
                MethodNames.CreateNewDataFromTopology,
                new object[] { topo, materials, crossSections, new StringParam(newName), new IntParam((int)designCode), new IntParam(concreteMatId), new IntParam(reinfMatId), new IntParam(prestressMatId) },
                new Action<DRDDataManagerData>(ret =>
                {
                    if (callback != null)
                    {
                        callback(ret);
                    }
                }));
        }

        /// <summary>
        /// Reads the topology group from the xmlName file.
        /// </summary>
        public void ReadGroupeTopologyXML(string xmlName, Action<TopologyDRDesignGroupe> callback)
        {
            // The file name is wrapped in a StringParam and the read is done by the service; the
            // group it returns reaches the caller only through the callback.
            myService.Invoke<IDRDDataManagerProvider, TopologyDRDesignGroupe>(null,
                MethodNames.ReadGroupeTopologyXML,
                new object[] { new StringParam(xmlName) },
                new Action<TopologyDRDesignGroupe>(ret =>
                {
                    if (callback != null)
                    {
                        callback(ret);
                    }
                }));
        }

    }
}

using System;
using System.Collections.Generic;
using FrameModeler.DataProviderService;
using FrameModeler.DataProviderService.Data;
using SyneLin.Common;
using SyneLin.WsBase;
using SyneLin.WsLib;

namespace FrameModeler
{
    /// <summary>
    /// The frame modeler's access to its data provider service: each call goes through the pipe to
    /// the service's method of the same name and answers through its callback.
    /// </summary>
    public class FrameDataProviderDAL : DataProviderDAL<FrameData, IFrameDataProvider>, IFrameDataProviderDAL
    {
        public FrameDataProviderDAL(IWsPipe service)
            : base(service)
        {
        }

        public void ResultsTable(FramePictureStatusData status, Action<ResultsTableClass> callback)
        {
            myService.Invoke<IFrameDataProvider, ResultsTableClass>(null, "ResultsTable", new object[] { status }, ret => callback?.Invoke(ret));
        }

        public void ReinforcementTable(FramePictureStatusData status, Action<ResultsTableClass> callback)
        {
            myService.Invoke<IFrameDataProvider, ResultsTableClass>(null, "ReinforcementTable", new object[] { status }, ret => callback?.Invoke(ret));
        }

        public void AnalysisModelInfo(AnalysisModelInfoData assignments, Action<AnalysisModelInfoData> callback)
        {
            myService.Invoke<IFrameDataProvider, AnalysisModelInfoData>(null, "AnalysisModelInfo", new object[] { assignments }, ret => callback?.Invoke(ret));
        }

        public void StructuralModelInfo(Action<StructuralModelInfoData> callback)
        {
            myService.Invoke<IFrameDataProvider, StructuralModelInfoData>(null, "StructuralModelInfo", new object[] { }, ret => callback?.Invoke(ret));
        }

        public void GetReservedId(ReservedIdData status, Action<List<int>> callback)
        {
            myService.Invoke<IFrameDataProvider, List<int>>(null, "GetReservedId", new object[] { status }, ret => callback?.Invoke(ret));
        }

        public void SyncWithCheckProject(Action<FrameData> callback)
        {
            myService.Invoke<IFrameDataProvider, FrameData>(null, "SyncWithCheckProject", new object[] { }, ret => callback?.Invoke(ret));
        }

        public void UpdateModelerData(object viewModel, Action<string> callback)
        {
            myService.Invoke<IFrameDataProvider, StringParam>(null, "UpdateModelerData", new object[] { Data }, ret => callback?.Invoke(ret?.Value));
        }

        public void CheckProjectSynchronize(bool synchronize, Action<SynchronizeEventData> callback)
        {
            myService.Invoke<IFrameDataProvider, SynchronizeEventData>(null, "CheckProjectSynchronize", new object[] { new BoolParam { Value = synchronize } }, ret => callback?.Invoke(ret));
        }

        public void GoCalculate(Action<CalculationEventData> callback)
        {
            myService.Invoke<IFrameDataProvider, CalculationEventData>(null, "GoCalculate", new object[] { }, ret => callback?.Invoke(ret));
        }

        public void GetStream(string id, byte[] data, Action<byte[]> callback)
        {
            myService.Invoke<IFrameDataProvider, byte[]>(null, "GetStream", new object[] { new StringParam { Value = id }, data }, ret => callback?.Invoke(ret));
        }
    }
}

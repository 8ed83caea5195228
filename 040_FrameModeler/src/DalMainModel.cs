using System;
using FrameModeler.DataProviderService;
using FrameModeler.DataProviderService.Data;
using SyneLin.Common;
using SyneLin.WsBase;
using Unity;

namespace FrameModeler
{
    /// <summary>
    /// The frame modeler's data model: the Ws data model over its data provider service (the
    /// service runs in the program's own process, made by Initialize's factory), with the frame's
    /// own queries handed to the provider.
    /// </summary>
    public class DalMainModel : WsDalModel<FrameData, FramePictureStatusData, FrameDataProviderService, FrameDataProviderDAL>, IDalMainModel, IWsServiceCallback
    {
        public DalMainModel(IUnityContainer container)
            : base(container)
        {
        }

        protected override FrameDataProviderDAL CreateProviderDAL(IWsPipe service)
        {
            return new FrameDataProviderDAL(service);
        }

        IFrameDataProvider IDalMainModel.DataProvider => DataProvider;

        public void GetResultsTable(FramePictureStatusData status, Action<ResultsTableClass> callback)
        {
            ProviderDAL.ResultsTable(status, callback);
        }

        /// <summary>The data is the project's own, which the provider holds.</summary>
        public void GetReinforcementTable(FrameData data, FramePictureStatusData status, Action<ResultsTableClass> callback)
        {
            ProviderDAL.ReinforcementTable(status, callback);
        }

        public void AnalysisModelInfo(AnalysisModelInfoData data, Action<AnalysisModelInfoData> callback)
        {
            ProviderDAL.AnalysisModelInfo(data, callback);
        }

        public void StructuralModelInfo(Action<StructuralModelInfoData> callback)
        {
            ProviderDAL.StructuralModelInfo(callback);
        }
    }
}

/*
 * Data-access contract for the frame model that joins the shared web-service model and plain data
 * model for FrameData. It adds table and model-info queries. Each of these hands its result to a
 * callback rather than returning it.
 */
using FrameModeler.DataProviderService;
using FrameModeler.DataProviderService.Data;
using SyneLin.Common;
using SyneLin.WsBase;
using System;

namespace FrameModeler
{
    public interface IDalMainModel : IWsDalModel<FrameData, FramePictureStatusData>, IDalModel<FrameData>
    {
        IFrameDataProvider DataProvider { get; }

        void GetResultsTable(FramePictureStatusData status, Action<ResultsTableClass> callback);
        /// <summary>
        /// Unlike GetResultsTable, this takes the FrameData as well as the picture status.
        /// </summary>
        void GetReinforcementTable(FrameData data, FramePictureStatusData status, Action<ResultsTableClass> callback);
        void AnalysisModelInfo(AnalysisModelInfoData data, Action<AnalysisModelInfoData> callback);
        void StructuralModelInfo(Action<StructuralModelInfoData> callback);
    }
}

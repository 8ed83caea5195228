/*
 * Provider-side data contract for FrameData. Table, model-info and reserved-id queries each report
 * through a callback.
 */
using FrameModeler.DataProviderService.Data;
using SyneLin.Common;
using SyneLin.WsBase;
using System;
using System.Collections.Generic;

namespace FrameModeler
{
    public interface IFrameDataProviderDAL : IWsDataProviderDAL<FrameData, FramePictureStatusData>, IDataProvider<FrameData>
    {
        void ResultsTable(FramePictureStatusData status, Action<ResultsTableClass> callback);
        /// <summary>
        /// Takes only the status, while IDalMainModel.GetReinforcementTable also receives
        /// FrameData.
        /// </summary>
        void ReinforcementTable(FramePictureStatusData status, Action<ResultsTableClass> callback);
        void AnalysisModelInfo(AnalysisModelInfoData assignments, Action<AnalysisModelInfoData> callback);
        void StructuralModelInfo(Action<StructuralModelInfoData> callback);
        /// <summary>
        /// The reserved ids arrive in the callback as a list of ints.
        /// </summary>
        void GetReservedId(ReservedIdData status, Action<List<int>> callback);
    }
}

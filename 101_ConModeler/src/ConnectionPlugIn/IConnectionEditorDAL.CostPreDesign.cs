/*
 * Adds members to the partial IConnectionEditorDAL interface. Every method except CreateThumbnail
 * delivers its outcome through an Action callback instead of a return value, so an implementation
 * may finish later and callers must continue inside the callback.
 */
using ConModeler.ConnectionPlugIn.DataContract;
using SyneLin.ConnectionCheckSetup;
using SyneLin.ConnectionSetup;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using System;
using System.Collections.Generic;

namespace ConModeler.ConnectionPlugIn
{
    public partial interface IConnectionEditorDAL
    {
        void GetProjectInfo(Action<List<Tuple<string, string>>> callback);

        void DeleteThumbnail(Guid connId, Action callback);
        void CreateThumbnail();

        void GetConnectionEditorItem(Action<IConnEditorItem> callback);
        void GetTotalCostEstimation(Action<Tuple<double, string>> callback);
        void GetCostCurrency(Action<string> callback);
        void IsProductionCostVisible(Action<bool> callback);

        /// <summary>
        /// Takes the existing command data and hands back an OpCommandData through the callback.
        /// </summary>
        void DoPreDesign(SyneLin.Connections.PDesign.PreDesignType preDesignType, SyneLin.Connections.PDesign.Category category, OpCommandData existingCmdData, Action<OpCommandData> callback);

        void GetPreferredRounding(Action<CI.ApplicationSettings.PreDesign.PreferredRounding> callback);
    }
}

/*
 * Adds gallery and results members to IConEditorDAL. The DeleteAllResults callback defaults to
 * null, so callers may omit it, and DeleteThumbnail alone takes no callback.
 */
using ConModeler.Data.DataContract;
using SyneLin.Common;
using SyneLin.WsLib;
using System;

namespace ConModeler.PlugIn
{
    public partial interface IConEditorDAL
    {
        void CreateDesignCode(Guid guid, Action<WsLibData> callback);
        
        void DeleteAllResults(Action callback = null);

        void GetProjectDir(Action<string> callback);

        void DeleteThumbnail(Guid connectionId);

        void RemoveConnectionFromGallery(Guid connectionId, Action callback);

        void CalculateAll(Action callback);
    }
}

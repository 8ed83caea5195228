using CI.SceneDrw2D;
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;
using SyneLin.Common;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using System;

namespace ConModeler.PlugIn
{
    /// <summary>
    /// Client-side access of the project editor to the connection project service (IConEditor)
    /// and, for a connection's thumbnail and gallery entry, to the connection editor service; every
    /// call is asynchronous and reports its result only through its callback. The plug-in sets the
    /// project data before the editor uses it.
    /// </summary>
    public class ConEditorDAL : IConEditorDAL
    {
        readonly IWsPipe myService;

        public ConEditorDAL(IWsPipe service)
        {
            myService = service;
        }

        public IWsPipe WsPipe => myService;

        public ConDataContract Data { get; set; }

        public void MainScene2D(ConPresenterSetup drawingSetup, Action<Scene2D> callback)
        {
            myService.ResolveInterface<IConEditor>(editor =>
            {
                Scene2D ret = editor.MainScene2D(Data, drawingSetup);
                callback?.Invoke(ret);
            });
        }

        public void SectionScene2D(ConDataContract data, int sectionID, SectionPresenterSetup setup, Action<Scene2D> callback)
        {
            myService.ResolveInterface<IConEditor>(editor =>
            {
                Scene2D ret = editor.SectionScene2D(data, sectionID, setup);
                callback?.Invoke(ret);
            });
        }

        public void GetBoltAssemblyData(FastenerMprlData mprlId, Action<BoltAssemblyData> callback)
        {
            myService.Invoke<IConEditor, BoltAssemblyData>(null, nameof(IConEditor.GetBoltAssemblyData), new object[] { mprlId, Data }, ret => callback?.Invoke(ret));
        }

        public void CreateDesignCode(Guid guid, Action<WsLibData> callback)
        {
            myService.Invoke<IConEditor, WsLibData>(null, nameof(IConEditor.CreateDesignCode), new object[] { new GuidParam(guid) }, ret => callback?.Invoke(ret));
        }

        public void DeleteAllResults(Action callback = null)
        {
            myService.Invoke<IConEditor>(null, nameof(IConEditor.DeleteAllResults), new object[] { Data }, () => callback?.Invoke());
        }

        public void CalculateAll(Action callback)
        {
            myService.Invoke<IConEditor>(null, nameof(IConEditor.CalculateAll), new object[] { Data }, () => callback?.Invoke());
        }

        public void GetProjectDir(Action<string> callback)
        {
            myService.ResolveInterface<IConEditor>(editor => callback?.Invoke(editor.GetProjectDir()));
        }

        public void DeleteThumbnail(Guid connectionId)
        {
            myService.ResolveInterface<IConnectionEditor>(editor => editor.DeleteThumbnail(connectionId));
        }

        public void RemoveConnectionFromGallery(Guid connectionId, Action callback)
        {
            myService.ResolveInterface<IConnectionEditor>(editor =>
            {
                editor.RemoveConnectionFromGallery(connectionId);
                callback?.Invoke();
            });
        }
    }
}

using System;
using CI.DataModel;
using CI.GraphicModel;
using GALVENO.Presenter;
using SyneLin.Connections.Model;

namespace SyneLin.ConnectionPresenter
{
    /// <summary>
    /// Maps the items of a connection's presentation model to their presenters by runtime type and
    /// keeps one scene and one layer for everything.
    /// </summary>
    internal class ConnectionPresenterManager3D : IPresenterManager
    {
        private readonly Layer defaultLayer = new Layer(0, "Default");

        private readonly IConnectionPresenterSetup connectionPresentSetup;

        private readonly IViewport viewport;

        private readonly IScene3D scene3D;

        public ConnectionPresenterManager3D(IConnectionPresenterSetup connectionPresentSetup, IViewport viewport)
        {
            this.connectionPresentSetup = connectionPresentSetup;
            this.viewport = viewport;
            this.scene3D = new Scene3D();
        }

        public void AddPresenter(Type type, Lazy<IPresenter> presenter)
        {
            // Presenters are chosen by the switch below, so registering them from outside throws.
            throw new NotSupportedException();
        }

        /// <summary>
        /// A new presenter is created on every call; unknown item types return null, which the
        /// caller skips.
        /// </summary>
        public IPresenter GetPresenter(IModelItem dataElement)
        {
            switch (dataElement)
            {
                case ISupportedArea supportedArea:
                    return new Presenters.SupportedAreaPresenter(this.connectionPresentSetup, supportedArea);
                default:
                    return null;
            }
        }

        public IScene3D GetScene()
        {
            return this.scene3D;
        }

        public ILayer GetLayer(IModelItem dataElement)
        {
            return this.defaultLayer;
        }
    }
}

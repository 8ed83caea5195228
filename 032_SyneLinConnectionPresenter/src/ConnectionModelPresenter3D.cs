/*
 * Presents a connection model in a 3D viewport through a ConnectionPresenterManager3D that gets
 * the setup and the viewport. The manager's scene is added to the viewport in the constructor, and
 * GetPresenterManager returns that same manager. When the data model is created, bolt, arrow and
 * check-bolt block entities are registered in the viewport before the base handler runs.
 */
using System;
using CI.DataModel;
using CI.GraphicModel;
using GALVENO.Presenter;

namespace SyneLin.ConnectionPresenter
{
    public class ConnectionModelPresenter3D : PresenterBase
    {
        private IPresenterManager presenterManager;

        private IConnectionPresenterSetup connectionPresentSetup;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionModelPresenter3D"/> class.
        /// </summary>
        /// <param name="dataModel">Datamodel which will be transformed.</param>
        /// <param name="viewport">Viewport where drawelement will be drawn.</param>
        /// <param name="connectionPresentSetup"></param>
        public ConnectionModelPresenter3D(IDataModel dataModel, IViewport viewport, IConnectionPresenterSetup connectionPresentSetup)
            : base(dataModel, viewport)
        {

            this.connectionPresentSetup = connectionPresentSetup;
            this.presenterManager = new ConnectionPresenterManager3D(this.connectionPresentSetup, Viewport);
            this.Viewport.Add(this.presenterManager.GetScene());
        }

        public IConnectionPresenterSetup ConnectionPresentSetup
        {
            get => connectionPresentSetup;
            private set => connectionPresentSetup = value;
        }

        public override IPresenterManager GetPresenterManager()
        {
            return this.presenterManager;
        }
        
        protected override void OnDataModelCreated(object sender, EventArgs e)
        {
            GALVENO.PresentationStrategy.BlockHelper.RegisterBoltEntities(this.Viewport, this.ConnectionPresentSetup.PaletteSetting.Bolts);
            // Mixes the ConnectionPresentSetup property and the field; both give the same setup
            // object because the property's getter returns the field.
            GALVENO.PresentationStrategy.BlockHelper.RegisterArrowEntities(this.Viewport, this.connectionPresentSetup.PaletteSetting.Load, this.connectionPresentSetup.PaletteSetting.Support);
            // Unlike CheckbotPresenter3D, this presenter registers check-bolt entities and no
            // reinforcement entities.
            GALVENO.PresentationStrategy.BlockHelper.RegisterCheckBoltEntities(this.Viewport);
            base.OnDataModelCreated(sender, e);
        }
    }
}

/*
 * Turns a list of model items into draw entities for a 3D viewport, using a
 * CheckbotPresenterManager3D that is built once in the constructor and whose scene is added to the
 * viewport there. Group elements are expanded recursively and their children tagged with the
 * group, while other items go to the presenter the manager picks for them. Before the base
 * data-model handler runs, the bolt, arrow and reinforcement block entities are registered in the
 * viewport from the setup's palette.
 */
using System;
using System.Collections.Generic;
using CI.DataModel;
using CI.GraphicModel;
using GALVENO.Presenter;

namespace SyneLin.ConnectionPresenter
{
    public class CheckbotPresenter3D : PresenterBase
    {
        private readonly IPresenterManager presenterManager;

        public
        CheckbotPresenter3D(IDataModel dataModel, IViewport viewport, IStructMemberPresenterSetup structMemberPresenterSetup) : base(dataModel, viewport)
        {
            this.ConnectionPresentSetup = structMemberPresenterSetup;
            this.presenterManager = new CheckbotPresenterManager3D(this.ConnectionPresentSetup);
            this.Viewport.Add(this.presenterManager.GetScene());
        }

        public IStructMemberPresenterSetup ConnectionPresentSetup
        {
            get;
        }

        public override IPresenterManager GetPresenterManager()
        {
            return this.presenterManager;
        }

        protected override List<IDrawEntity> PrepareDrawEntities(List<IModelItem> listDataElement)
        {
            var drawEntities = new List<IDrawEntity>();
            var presenterManager = this.GetPresenterManager();
            // When the manager's scene is hidden nothing is prepared and an empty list comes back.
            var isVisible = presenterManager.GetScene().Visible;
            if (!isVisible)
            {
                return drawEntities;
            }

            for (var index = 0; index < listDataElement.Count; index++)
            {
                var dataElement = listDataElement[index];
                if (dataElement is GroupElement parentElement)
                {
                    var drawElements = this.PrepareDrawEntities(parentElement.Group);
                    for (var drawIndex = 0; drawIndex < drawElements.Count; drawIndex++)
                    {
                        var drawEntity = drawElements[drawIndex];
                        for (var entityIndex = 0; entityIndex < drawEntity.Entities.Count; entityIndex++)
                        {
                            // The recursive call has already tagged nested entities, so this outer
                            // assignment overwrites them and the outermost group's Id is what
                            // remains.
                            drawEntity.Entities[entityIndex].GroupIndex = parentElement.Id;
                        }

                        //!!! Order is important, and presenters check if it is GroupElement as a first item. Don't change.
                        var leafElement = drawEntity.DataElement is List<IModelItem> innerList ? innerList[innerList.Count - 1] : drawEntity.DataElement as IModelItem;
                        drawEntity.DataElement = new List<IModelItem> { dataElement, leafElement };
                        drawEntities.Add(drawEntity);
                    }
                }
                else
                {
                    var presenter = presenterManager.GetPresenter(dataElement);
                    // Items with no matching presenter are skipped without an entry in the result.
                    if (!(presenter is null))
                    {
                        var drawEntity = presenter.PrepareDrawEntity();
                        if (!(drawEntity is null))
                        {
                            drawEntity.DataElement = dataElement;
                            drawEntities.Add(drawEntity);

                            // Associated entities are asked for only after PrepareDrawEntity has
                            // run, since presenters such as ConnectionCubePresenter refresh their
                            // selection state there; they follow the main entity in the result.
                            var associatedEntities = presenter.PrepareAssociatedDrawEntities();
                            if (associatedEntities != null && associatedEntities.Count > 0)
                            {
                                drawEntities.AddRange(associatedEntities);
                                this.AssociateDrawEntityWithDrawEntityList(dataElement, associatedEntities);
                            }
                        }
                    }
                }
            }

            return drawEntities;
        }

        protected override void OnDataModelCreated(object sender, EventArgs e)
        {
            GALVENO.PresentationStrategy.BlockHelper.RegisterBoltEntities(this.Viewport, this.ConnectionPresentSetup.PaletteSetting.Bolts);
            GALVENO.PresentationStrategy.BlockHelper.RegisterArrowEntities(this.Viewport, this.ConnectionPresentSetup.PaletteSetting.Load, this.ConnectionPresentSetup.PaletteSetting.Support);
            // The same Reinforcement palette entry is passed for all four reinforcement arguments.
            GALVENO.PresentationStrategy.BlockHelper.RegisterReinforcementEntities(
                this.Viewport,
                this.ConnectionPresentSetup.PaletteSetting.Reinforcement,
                this.ConnectionPresentSetup.PaletteSetting.Reinforcement,
                this.ConnectionPresentSetup.PaletteSetting.Reinforcement,
                this.ConnectionPresentSetup.PaletteSetting.Reinforcement);
            base.OnDataModelCreated(sender, e);
        }
    }
}

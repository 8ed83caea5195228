/*
 * Chooses a presenter for each model item by its runtime type and hands out one scene and one
 * default layer for all of them. Every GetPresenter call builds a new presenter, passing the
 * shared setup; items of unmatched types get null, which CheckbotPresenter3D then skips.
 * AddPresenter throws, so presenters cannot be registered from outside.
 */
using System;
using CI.DataModel;
using CI.GraphicModel;
using GALVENO.Presenter;

namespace SyneLin.ConnectionPresenter
{
    internal class CheckbotPresenterManager3D : IPresenterManager
    {
        private readonly Layer defaultLayer = new Layer(0, "Default");

        private readonly IStructMemberPresenterSetup structMemberPresenterSetup;

        private readonly IScene3D scene3D;

        public CheckbotPresenterManager3D(IStructMemberPresenterSetup structMemberPresenterSetup)
        {
            this.structMemberPresenterSetup = structMemberPresenterSetup;
            this.scene3D = new Scene3D();
        }

        public void AddPresenter(Type type, Lazy<IPresenter> presenter)
        {
            throw new NotImplementedException();
        }

        public IPresenter GetPresenter(IModelItem dataElement)
        {
            IPresenter presenter = null;
            // Cases are tested top to bottom, so an item matching several types gets the first
            // one; for example, an item that is both an IStructurePointSupportNode and an
            // IPointSupportNode takes the first support case.
            switch (dataElement)
            {
                case DesignMemberVM designMemberVM:
                    presenter = new Presenters.DesignMemberPresenter2(designMemberVM, this.structMemberPresenterSetup);
                    break;
                case GALVENO.StructModel.Structure.IStructurePointSupportNode nodes:
                    // The as cast yields null when the node does not also implement
                    // ISupportGeneral, and that null is passed on to the presenter.
                    presenter = new Presenters.PointSupportPresenter(nodes as GALVENO.StructModel.Structure.ISupportGeneral, this.structMemberPresenterSetup);
                    break;
                case GALVENO.StructModel.Structure.IPointSupportNode node:
                    presenter = new Presenters.PointSupportPresenter(node as GALVENO.StructModel.Structure.ISupportGeneral, this.structMemberPresenterSetup);
                    break;
                case HingeElementVM hingeElementVM:
                    presenter = new HingeElementPresenter(hingeElementVM, this.structMemberPresenterSetup);
                    break;
                case StructureNodeVM structureNodeVM:
                    presenter = new StructureNodePresenter(structureNodeVM, this.structMemberPresenterSetup);
                    break;

                case GALVENO.Results.IResultsBeamDrawData3D data:
                    presenter = new ResultsConnectionPresenter.Member1DPresenter(data, this.structMemberPresenterSetup, null);
                    break;

                case ConnectionCube connectionPoint:
                    presenter = new ConnectionCubePresenter(connectionPoint, this.structMemberPresenterSetup);
                    break;
            }

            return presenter;
        }

        public IScene3D GetScene()
        {
            return this.scene3D;
        }

        public ILayer GetLayer(IModelItem dataElement)
        {
            // The element is ignored; all items share layer 0, named Default.
            return this.defaultLayer;
        }
    }
}

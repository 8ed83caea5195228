/*
 * Turns a design data model into viewport content. The presenter builds a presenter manager from
 * the setup and gives the manager's scene to the viewport. When the data model is created, it
 * applies background and camera settings from the setup before the base handling runs. The manager
 * picks a presenter for each model item by testing its type, hands out a single scene and puts
 * every item on one layer. A nested holder class matches a stored 2D member part against a
 * diagram's cross section and against a scene's part list.
 */
using System;
using System.Collections.Generic;
using CI.DataModel;
using CI.GraphicModel;
using GALVENO.Presenter;
using CI.SceneDrw2D;
using SyneLin.DRDesign;
using Singletons;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRCheck2DPresenter
    {
        /// <summary>
        /// Wraps one 2D member part so it can be compared with diagrams and scene entries.
        /// </summary>
        private sealed class PartHolder
        {
            public MemberPart2D Part;

            internal bool IsSameDiagram(MaterialDiagramConcreteSLS diagram)
            {
                // Uses reference equality, so a diagram matches only if its CrossSection is the
                // very object held as the part's DataModel; an equal but separate object does not
                // match.
                return object.ReferenceEquals(diagram.CrossSection, this.Part.DataModel);
            }

            /// <summary>
            /// True when the scene's part list contains this part, using that list's own Contains
            /// equality.
            /// </summary>
            internal bool IsSceneMember(KeyValuePair<Scene2D, IList<MemberPart2D>> scenePart)
            {
                return scenePart.Value.Contains(this.Part);
            }
        }
    }

    /// <summary>
    /// Presentation model of DR
    /// </summary>
    public class DRDesignPresentModel : DataModelBase
    {
        public DRDesignPresentModel() { }
    }

    /// <summary>
    /// Presentation model of DR
    /// </summary>
    public class DRDesignModelPresenter3D : PresenterBase
    {
        /// <summary>
        /// Presenter manager
        /// </summary>
        private IPresenterManager _presenterManager;

        /// <summary>
        /// Presentation setup
        /// </summary>
        private IDRDesignPresenterSetup _dRDesignPresenterSetup;

        /// <summary>
        /// Constructor DRDesignModelPresenter3D
        /// </summary>
        /// <param name="dataModel"></param>
        /// <param name="viewport"></param>
        /// <param name="dRDesignPresenterSetup"></param>
        public DRDesignModelPresenter3D(IDataModel dataModel, IViewport viewport, IDRDesignPresenterSetup dRDesignPresenterSetup)
            : base(dataModel, viewport)
        {
            // The setup is stored first because the next line passes this field to the manager.
            this._dRDesignPresenterSetup = dRDesignPresenterSetup;

            // Each presenter gets its own manager. Assigning the manager's scene to the viewport
            // here means the viewport shows that scene from construction onward.
            this._presenterManager = new DRDesignPresenterManager(this._dRDesignPresenterSetup);
            this.Viewport.Scene = this._presenterManager.GetScene();
        }

        /// <summary>
        /// Presentation setup
        /// </summary>
        public IDRDesignPresenterSetup DRDesignPresenterSetup
        {
            get
            {
                return this._dRDesignPresenterSetup;
            }

            // Only this class can replace the setup. The constructor writes the backing field
            // directly instead of going through this setter.
            private set
            { this._dRDesignPresenterSetup = value; }
        }

        /// <summary>
        /// Get presenter manager
        /// </summary>
        /// <returns>Presenter manager</returns>
        public override IPresenterManager GetPresenterManager()
        {
            return this._presenterManager;
        }

        /// <summary>
        /// Exposes the base class's mapping from model items to the draw entities created for them.
        /// </summary>
        public Dictionary<IModelItem, IDrawEntity> GetData2Draw()
        {
            return this.DataModel2VisualEntity;
        }

        protected override void OnDataModelCreated(object sender, EventArgs e)
        {
            // All viewport settings come from the setup's location reference info, so the setup
            // must be present before a data model is created.
            var viewportInfo = this._dRDesignPresenterSetup.LocationRefViewportInfo;
            this.Viewport.SetBackground(viewportInfo.BackgroundStyle, viewportInfo.BackgroundColor, viewportInfo.BackgroundTopColor, viewportInfo.BackgroundBottomColor);
            // The camera is configured before the base handler runs, so the base work happens with
            // background and view direction already set.
            this.Viewport.SetCamera(viewportInfo.ViewDirection, viewportInfo.UpDirection, viewportInfo.BackgroundColor, viewportInfo.IsFlipUpDirection);
            base.OnDataModelCreated(sender, e);
        }
    }
}

namespace Singletons
{
    using SyneLin.DRDesignPresenter;

    #region DRDesignPresenterManager
    /// <summary>
    /// Serves the presenter with a fixed type-to-presenter mapping, one scene and one default
    /// layer.
    /// </summary>
    internal class DRDesignPresenterManager : IPresenterManager
    {
        private IDRDesignPresenterSetup _dRDesignPresenterSetup;

        /// <summary>
        /// Created once per manager and returned by every GetScene call.
        /// </summary>
        private IScene3D _scene = new GALVENO.Presenter.Scene3D();

        /// <summary>
        /// The single layer handed out for all items, with index 0.
        /// </summary>
        private Layer _layerUndefined = new Layer(0, "Undefined");

        public DRDesignPresenterManager(IDRDesignPresenterSetup dRDesignPresenterSetup)
        {
            this._dRDesignPresenterSetup = dRDesignPresenterSetup;
        }

        public void AddPresenter(Type type, Lazy<IPresenter> presenter)
        {
            // Registration is not supported; the set of presenters is fixed by the type tests in
            // GetPresenter.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Tests the item's type in order and returns at the first match, so where one item could
        /// match several tests, the earlier branch decides. An item matching none of the types,
        /// including null, gets null back.
        /// </summary>
        public IPresenter GetPresenter(IModelItem dataElement)
        {
            if (dataElement is Member1DVM_Base)
            {
                // Member items get a new presenter on every call, while the other branches go
                // through each presenter type's static GetPresenter.
                return new Member1DPresenter(this._dRDesignPresenterSetup, dataElement as Member1DVM_Base); ;
            }
            else if (dataElement is Wall2D)
            {                
                return Wall2DPresenter.GetPresenter(this._dRDesignPresenterSetup, dataElement as Wall2D);
            }
            else if (dataElement is WallsInMember1DVM_Base)
            {
                return WallsInMember1DVMPresenter.GetPresenter(this._dRDesignPresenterSetup, dataElement as WallsInMember1DVM_Base);
            }
            else if (dataElement is ReinforcementVM)
            {
                return ReinforcementVM_Presenter.GetPresenter(this._dRDesignPresenterSetup, dataElement as ReinforcementVM);
            }
            else if (dataElement is TendonVM)
            {
                return TendonVM_Presenter.GetPresenter(this._dRDesignPresenterSetup, dataElement as TendonVM);
            }
            else if (dataElement is BearingPlateVM)
            {
                return BearingPlateVMPresenter.GetPresenter(this._dRDesignPresenterSetup, dataElement as BearingPlateVM);
            }
            else if (dataElement is FixingDeviceVM)
            {
                return FixingDeviceVMPresenter.GetPresenter(this._dRDesignPresenterSetup, dataElement as FixingDeviceVM);
            }
            else if (dataElement is PointSupportVM)
            {
                return PointSupportPresenter.GetPresenter(this._dRDesignPresenterSetup, dataElement as PointSupportVM);
            }
            else if (dataElement is LineSupportVM)
            {
                return LineSupportPresenter.GetPresenter(this._dRDesignPresenterSetup, dataElement as LineSupportVM);
            }
            else if (dataElement is InternalForceVM)
            {
                return InternalForceVMPresenter.GetPresenter(this._dRDesignPresenterSetup, dataElement as InternalForceVM);
            }
            else if (dataElement is LoadInLineVM)
            {
                var ret = LineLoadPresenter.GetPresenter(this._dRDesignPresenterSetup, dataElement as LoadInLineVM);
                // The flip flag is copied from the view model onto the returned presenter on each
                // call, so arrows follow the item's current IsFlipOrientation.
                ret.IsFlipArrowDirection = (dataElement as LoadInLineVM).IsFlipOrientation;
                return ret;
            }
            else if (dataElement is LoadInLineVMSurface)
            {
                var ret = LineLoadPresenter.GetPresenter(this._dRDesignPresenterSetup, dataElement as LoadInLineVMSurface);
                ret.IsFlipArrowDirection = (dataElement as LoadInLineVMSurface).IsFlipOrientation;
                return ret;
            }
            else if (dataElement is LoadInPointVM)
            {
                var ret = PointLoadPresenter.GetPresenter(this._dRDesignPresenterSetup, dataElement as LoadInPointVM);
                ret.IsFlipArrowDirection = (dataElement as LoadInPointVM).IsFlipOrientation;
                // Point loads carry two flags: arrow direction and the sign of the shown value.
                ret.IsFlipLoadValue = (dataElement as LoadInPointVM).IsFlipValue;
                return ret;
            }
            else if (dataElement is DimLineLinearVM)
            {               
                return DimLineLinearPresenter.GetPresenter(this._dRDesignPresenterSetup, dataElement as DimLineLinearVM);
            }
            else if (dataElement is DimLineAngularVM)
            {
                return DimLineAngularPresenter.GetPresenter(this._dRDesignPresenterSetup, dataElement as DimLineAngularVM);
            }
            else if (dataElement is AuxiliaryLineVMLoads)
            {                
                // This test sits ahead of the AuxiliaryLineVM branch, so an item matching both
                // reaches the loads presenter rather than the plain segment presenter. The item is
                // passed twice, once under each type.
                return new AuxiliaryLineLoadsPresenter(this._dRDesignPresenterSetup, dataElement as AuxiliaryLineVM, dataElement as AuxiliaryLineVMLoads);
            }
            else if (dataElement is AuxiliaryLineVM)
            {
                return LineSegmentPresenter.GetPresenter(this._dRDesignPresenterSetup, dataElement as AuxiliaryLineVM);
            }         
            else if (dataElement is PlannarVM)
            {
                return PlannarPresenter.GetPresenter(this._dRDesignPresenterSetup, dataElement as PlannarVM);
            }
            else if (dataElement is AuxiliaryArrowVM)
            {
                return AuxiliaryArrowPresenter.GetPresenter(this._dRDesignPresenterSetup, dataElement as AuxiliaryArrowVM);
            }
            else if (dataElement is PartiallyLoadedAreaVM)
            {
                return PartiallyLoadedAreaPresenter.GetPresenter(this._dRDesignPresenterSetup, dataElement as PartiallyLoadedAreaVM);
            }            
            // Unknown item types yield no presenter.
            return null;
        }

        public IScene3D GetScene()
        {
            return this._scene;
        }

        public ILayer GetLayer(IModelItem dataElement)
        {
            // The argument is ignored; every item lands on the same undefined layer.
            return this._layerUndefined;
        }
    }
    #endregion
}

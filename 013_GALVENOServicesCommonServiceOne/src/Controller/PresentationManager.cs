/*
 * Coordinates the model presenters that draw into one viewport. InitializeManager builds a
 * structural 3D presenter, adds FE results and analysis presenters when their data models are
 * supplied, and subscribes to the view settings' PropertyChanged event. The typed getters return
 * the first presenter of a given class in Presenters. A change of "ActiveMember" runs
 * OnActiveItemChanged, which either moves the scene between the 3D and uncoiled presenters or
 * tracks the last selected member. Dispose removes the subscription and disposes and clears the
 * presenters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using GALVENO.AnalysisModelPresenter.Presenter3D;
using GALVENO.Commands.Selection;
using GALVENO.CommonController;
using CI.DataModel;
using CI.GraphicModel;
using GALVENO.Presenter;
using GALVENO.PresenterSetup.Presenter3D;
using GALVENO.PresenterSetup.Setup;
using GALVENO.PresenterSetup.Settings;
using GALVENO.ResultsPresenter.Presenter3D;
using GALVENO.Services.Common.ServiceOne.Presenter;
using GALVENO.StructModel;
using GALVENO.StructuralModelPresenter.Presenter3D;

namespace GALVENO.Services.Common.ServiceOne.Controller
{
    public class PresentationManager : PresentationManagerBase, IDisposable
    {
        IViewport viewPort;
        /// <summary>
        /// Stays null until the first ActiveMember change arrives in 3D mode, and after that only
        /// member or beam selections replace it.
        /// </summary>
        IModelItem lastSelectedObject;
        /// <summary>
        /// Makes repeated Dispose calls do nothing after the first.
        /// </summary>
        protected bool disposed;
        #region DataMembers
        StructuralModelPresenterSetup structuralModelPresenterSetup;

        #endregion

        #region Properties

        public StructuralModelPresenterSetup SmpSetup
        {
            get { return structuralModelPresenterSetup; }
            set { structuralModelPresenterSetup = value; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// InitializeManager is virtual, so a derived override runs here, before the derived
        /// constructor's body.
        /// </summary>
        public PresentationManager(IDataModel structDataModel, IDataModel analysisDataModel, IDataModel feResultsDataModel, IViewport viewport, IStructuralModel structuralModel, AnalysisModel.IAnalysisModel analysisModel, ResultsPresenterSetup resultPresenterSetup, StructuralModelPresenterSetup smpSetup)
        {
            InitializeManager(structDataModel, analysisDataModel, feResultsDataModel, viewport, structuralModel, analysisModel, resultPresenterSetup, smpSetup);
        }

        /// <summary>
        /// Builds no presenters, so the getters return null until InitializeManager is called.
        /// </summary>
        public PresentationManager()
        { }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// The event handler is removed only when disposing is true, but presenters are disposed
        /// and cleared on both paths.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    if (structuralModelPresenterSetup != null && structuralModelPresenterSetup.ViewSettings != null)
                    {
                        var notifyPropertyChanged = structuralModelPresenterSetup.ViewSettings;
                        if (notifyPropertyChanged != null) notifyPropertyChanged.PropertyChanged -= OnViewSettingChanged;
                    }
                }
                // The foreach casts each entry to IDisposable and skips null entries.
                foreach (IDisposable disposable in Presenters)
                {
                    if (disposable != null)
                        disposable.Dispose();
                }
                // Once the list is empty, each getter finds no match and returns null.
                Presenters.Clear();
                disposed = true;
            }
        }
        #endregion

        #region Virtual Functions
        public virtual void InitializeManager(IDataModel structDataModel, IDataModel analysisDataModel, IDataModel feResultsDataModel, IViewport viewport, IStructuralModel structuralModel, AnalysisModel.IAnalysisModel analysisModel, ResultsPresenterSetup resultPresenterSetup, StructuralModelPresenterSetup smpSetup)
        {
            // resultPresenterSetup and smpSetup are dereferenced without checks, so both must be
            // non-null. The structural presenter is added first, so it comes before the optional
            // FE results and analysis presenters in list order.
            Presenters.Add(
                new StructuralModelPresenter3D(structDataModel, viewport, structuralModel, analysisModel, resultPresenterSetup.Element2DSetup, smpSetup));
            if (feResultsDataModel != null)
                Presenters.Add(new FEResultsPresenter3D(feResultsDataModel, viewport, structuralModel, analysisModel, resultPresenterSetup));
            if (analysisDataModel != null)
                Presenters.Add(new AnalysisModelPresenter3D(analysisDataModel, viewport, structuralModel, analysisModel, resultPresenterSetup.Element2DSetup, smpSetup));
            viewPort = viewport;
            structuralModelPresenterSetup = smpSetup;
            // Dispose removes the handler through the structuralModelPresenterSetup field, so it
            // unsubscribes from whichever ViewSettings that field holds when Dispose runs.
            if (smpSetup.ViewSettings != null)
            {
                var notifyPropertyChanged = smpSetup.ViewSettings;
                if (notifyPropertyChanged != null)
                    notifyPropertyChanged.PropertyChanged += OnViewSettingChanged;
            }
        }
        /// <summary>
        /// View3D looks for a StructuralModelPresenter3D and any other mode looks for an
        /// UncoiledPresenter. The first match in list order wins, and the method returns null when
        /// nothing matches.
        /// </summary>
        public IModelPresenter GetPresenter(ViewMode viewMode)
        {
            foreach (IModelPresenter itrPresenter in Presenters)
            {
                if (viewMode == ViewMode.View3D)
                {


                    var presenter3D =
                        itrPresenter as StructuralModelPresenter3D;
                    if (presenter3D != null)
                        return presenter3D;
                }
                else
                {
                    var uncoiledPresenter = itrPresenter as UncoiledPresenter;
                    if (uncoiledPresenter != null)
                        return uncoiledPresenter;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns null when Presenters is null or holds no FEResultsPresenter3D, which happens
        /// when InitializeManager got no FE results data model.
        /// </summary>
        public IModelPresenter GetFEResultPresenter()
        {
            if (Presenters == null)
                return null;
            foreach (IModelPresenter itrPresenter in Presenters)
            {
                var presenter3D =
                    itrPresenter as FEResultsPresenter3D;
                if (presenter3D != null)
                    return presenter3D;
            }
            return null;
        }
        public IModelPresenter GetStructuralModelPresenter()
        {
            if (Presenters == null)
                return null;
            foreach (var itrPresenter in Presenters)
            {
                var presenter3D =
                    itrPresenter as StructuralModelPresenter3D;
                if (presenter3D != null)
                    return presenter3D;
            }
            return null;
        }
        public IModelPresenter GetAnalysisModelPresenter()
        {
            if (Presenters == null)
                return null;
            foreach (IModelPresenter itrPresenter in Presenters)
            {
                var presenter3D =
                    itrPresenter as AnalysisModelPresenter3D;
                if (presenter3D != null)
                    return presenter3D;
            }
            return null;
        }
        #endregion

        #region protected Methods

        /// <summary>
        /// Ignores null arguments, senders that are not an IViewSetting and every property name
        /// except "ActiveMember".
        /// </summary>
        protected void OnViewSettingChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender == null || e == null)
            {
                return;
            }
            var viewSetting = sender as IViewSetting;
            if (viewSetting == null)
            {
                return;
            }
            if (e.PropertyName == "ActiveMember")
            {
                OnActiveItemChanged(viewSetting);
            }
        }

        /// <summary>
        /// Branches on the ViewMode of the setting that raised the change. For the uncoiled mode
        /// the four hide and show steps run in a fixed order, with the objects gathered by the
        /// first step handed on to the later ones.
        /// </summary>
        protected void OnActiveItemChanged(IViewSetting viewSetting)
        {
            if (viewSetting.ViewMode == ViewMode.ViewUncoiled)
            {
                var view3DNewObjects = new List<IModelItem>();
                // Collects the uncoiled presenter's new objects into the list, then hides that
                // presenter.
                HideScene(ViewMode.View3D, ref view3DNewObjects);
                // Shows the FE results and structural scenes and renders the collected objects in
                // the structural presenter.
                ShowScene(ViewMode.View3D, view3DNewObjects);

                // Hides the structural 3D scene again. The list is passed on unchanged because
                // that branch of HideScene does not touch it.
                HideScene(ViewMode.ViewUncoiled, ref view3DNewObjects);
                // Hides and clears the FE results scene, then shows the uncoiled presenter and
                // rebuilds its item.
                ShowScene(ViewMode.ViewUncoiled, view3DNewObjects);
            }
            else if (viewSetting.ViewMode == ViewMode.View3D)
            {
                // For example, the first ActiveMember change in 3D mode only records the member
                // and returns. A later change updates it only when ViewMember1D is Member or Beam.
                if (lastSelectedObject == null)
                {
                    lastSelectedObject = viewSetting.ActiveMember;
                    return;
                }

                if (viewSetting.ViewMember1D == ViewMember1D.Member || viewSetting.ViewMember1D == ViewMember1D.Beam)
                {
                    lastSelectedObject = viewSetting.ActiveMember;
                }
            }
        }

        private void ShowScene(ViewMode viewMode, List<IModelItem> view3DNewObjects)
        {
            // Expects a structural 3D presenter in Presenters, since that lookup result is not
            // checked before use; the FE results presenter may be absent.
            if (viewMode == ViewMode.View3D)
            {
                var feResultsPresenter = GetFEResultPresenter() as FEResultsPresenter3D;
                if (feResultsPresenter != null)
                    ((PresenterBase)feResultsPresenter).ShowScene(true);
                var presenterBase = GetPresenter(ViewMode.View3D) as PresenterBase;

                presenterBase.ShowScene(true);
                presenterBase.RenderDataElement(view3DNewObjects);
            }
            else if (viewMode == ViewMode.ViewUncoiled)
            {
                // The as cast gives null when no FE results presenter exists, so the explicit cast
                // stays null and the block is skipped.
                var presenterBase = ((PresenterBase)(GetFEResultPresenter() as FEResultsPresenter3D));
                if (presenterBase != null)
                {
                    // Hides the FE results presenter manager's scene as well as calling
                    // ShowScene(false), then empties the scene.
                    presenterBase.GetPresenterManager().GetScene().Visible = false;
                    presenterBase.ShowScene(false);
                    presenterBase.ClearScene();
                }

                // The uncoiled steps run only when Presenters holds an UncoiledPresenter.
                var uncoiledPresenter = GetPresenter(ViewMode.ViewUncoiled) as UncoiledPresenter;
                if (uncoiledPresenter != null)
                {
                    uncoiledPresenter.ShowScene(true);
                    uncoiledPresenter.CreateUnCoiledItem();
                }
            }
        }
        /// <summary>
        /// The list is passed by ref, but only the View3D branch uses it, and only to append to it.
        /// </summary>
        private void HideScene(ViewMode viewMode, ref List<IModelItem> view3DNewObjects)
        {
            if (viewMode == ViewMode.ViewUncoiled)
            {
                ((GetPresenter(ViewMode.View3D) as PresenterBase)).ShowScene(false);
            }
            else if (viewMode == ViewMode.View3D)
            {
                var uncoiledPresenter = GetPresenter(ViewMode.ViewUncoiled) as UncoiledPresenter;
                if (uncoiledPresenter != null)
                {
                    // A null result from GetNewObjects adds nothing, but the uncoiled presenter is
                    // still hidden.
                    var newObjects = uncoiledPresenter.GetNewObjects();
                    if (newObjects != null)
                        foreach (IModelItem itr in newObjects)
                        {
                            view3DNewObjects.Add(itr);
                        }
                    uncoiledPresenter.HideScene();
                }
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Returns null when the storage is null, it has no IViewSetting container or that
        /// container is empty. Otherwise it returns the value of the first entry in enumeration
        /// order.
        /// </summary>
        private IViewSetting GetViewSetting(IContainerStorage containerStorage)
        {
            IViewSetting activeViewSetting = null;
            if (containerStorage != null)
            {
                var viewSettingContainer = containerStorage.GetContainer<IViewSetting>();
                if (viewSettingContainer != null && viewSettingContainer.GetElements().Count > 0)
                {
                    activeViewSetting = viewSettingContainer.GetElements().ElementAt(0).Value;
                }
            }
            return activeViewSetting;
        }
        #endregion
    }
}

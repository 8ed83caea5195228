using CI.Common;
using CI.Geometry2DTypes;
using GALVENO.Material;
using GALVENO.Material.Standard;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Libraries;
using GALVENO.UI.Common.Windows;
using GALVENO.UI.Concrete.ReinforcedSection.Presenters;
using GALVENO.UI.Concrete.ReinforcedSection.Presenters.Editation;
using GALVENO.UI.Concrete.ServicePoint.Presenters.MaterialsSelect;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Concrete.ReinforcedSection.Providers.CrossSection;
using GALVENO.CrossSection.Presenters.Editation.Reinforcement.Editation;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation {
    /// <summary>
    /// Collections of tendon layer presenters shown in the Reinforcement panel.
    /// </summary>
    public class CssTendonLayersVMCollection : NotifyPropertyChangedImpl
    {
        public IRcsModeler RcsModeler { get; private set; }

        /// <summary>
        /// MPRL controler.
        /// </summary>
        IMprlItemToProjectControl mprlControler;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="rcsModeler">Creator of the geometry of a reinforced section (connection between concrete section and binding).</param>
        /// <param name="mprlControler">MPRL controler.</param>
        public CssTendonLayersVMCollection(IRcsModeler rcsModeler, IMprlItemToProjectControl mprlControler) {
            RcsModeler = rcsModeler;
            this.mprlControler = mprlControler;
        }

        #region Properties

        /// <summary>
        /// Collection of single tendon data presenters.
        /// </summary>
        ObservableCollection<CssSingleTendonLayerVMData> singleTendonData = new ObservableCollection<CssSingleTendonLayerVMData>();
        /// <summary>
        /// Collection of single tendon data presenters.
        /// </summary>
        public ICollectionView SingleTendonData { get; private set; }

        /// <summary>
        /// Collection of single tendon duct data presenters.
        /// </summary>
        ObservableCollection<CssSingleTendonDuctLayerVMData> singleTendonDuctData = new ObservableCollection<CssSingleTendonDuctLayerVMData>();
        /// <summary>
        /// Collection of single tendon duct data presenters.
        /// </summary>
        public ICollectionView SingleTendonDuctData { get; private set; }

        /// <summary>
        /// Collection of single debonding tube data presenters.
        /// </summary>
        ObservableCollection<CssSingleDebondingTubeLayerVMData> singleDebondingTubeData = new ObservableCollection<CssSingleDebondingTubeLayerVMData>();
        /// <summary>
        /// Collection of single debonding tube data presenters.
        /// </summary>
        public ICollectionView SingleDebondingTubeData { get; private set; }

        /// <summary>
        /// Collection of single tendon and duct data presenters.
        /// </summary>
        ObservableCollection<CssSingleTendonAndDuctLayersVMData> singleTendonAndDuctData = new ObservableCollection<CssSingleTendonAndDuctLayersVMData>();
        /// <summary>
        /// Collection of single tendon and duct data presenters.
        /// </summary>
        public ICollectionView SingleTendonAndDuctData { get; private set; }

        /// <summary>
        /// Collection of uniform tendon data presenters.
        /// </summary>
        ObservableCollection<CssUniformTendonLayerVMData> uniformTendonData = new ObservableCollection<CssUniformTendonLayerVMData>();
        /// <summary>
        /// Collection of uniform tendon data presenters.
        /// </summary>
        public ICollectionView UniformTendonData { get; private set; }

        /// <summary>
        /// Collection of uniform tendon duct data presenters.
        /// </summary>
        ObservableCollection<CssUniformTendonDuctLayerVMData> uniformTendonDuctData = new ObservableCollection<CssUniformTendonDuctLayerVMData>();
        /// <summary>
        /// Collection of uniform tendon duct data presenters.
        /// </summary>
        public ICollectionView UniformTendonDuctData { get; private set; }

        /// <summary>
        /// Collection of uniform debonding tube data presenters.
        /// </summary>
        ObservableCollection<CssUniformDebondingTubeLayerVMData> uniformDebondingTubeData = new ObservableCollection<CssUniformDebondingTubeLayerVMData>();
        /// <summary>
        /// Collection of uniform debonding tube data presenters.
        /// </summary>
        public ICollectionView UniformDebondingTubeData { get; private set; }

        /// <summary>
        /// Collection of uniform tendon and duct data presenters.
        /// </summary>
        ObservableCollection<CssUniformTendonAndDuctLayersVMData> uniformTendonAndDuctData = new ObservableCollection<CssUniformTendonAndDuctLayersVMData>();
        /// <summary>
        /// Collection of uniform tendon and duct data presenters.
        /// </summary>
        public ICollectionView UniformTendonAndDuctData { get; private set; }

        /// <summary>
        /// Collection of uniform tendon on edge data presenters.
        /// </summary>
        ObservableCollection<CssUniformTendonLayerVMData> uniformTendonOnEdgeData = new ObservableCollection<CssUniformTendonLayerVMData>();
        /// <summary>
        /// Collection of uniform tendon on edge data presenters.
        /// </summary>
        public ICollectionView UniformTendonOnEdgeData { get; private set; }

        /// <summary>
        /// Collection of uniform tendon duct on edge data presenters.
        /// </summary>
        ObservableCollection<CssUniformTendonDuctLayerVMData> uniformTendonDuctOnEdgeData = new ObservableCollection<CssUniformTendonDuctLayerVMData>();
        /// <summary>
        /// Collection of uniform tendon duct on edge data presenters.
        /// </summary>
        public ICollectionView UniformTendonDuctOnEdgeData { get; private set; }

        /// <summary>
        /// Collection of uniform debonding tube on edge data presenters.
        /// </summary>
        ObservableCollection<CssUniformDebondingTubeLayerVMData> uniformDebondingTubeOnEdgeData = new ObservableCollection<CssUniformDebondingTubeLayerVMData>();
        /// <summary>
        /// Collection of uniform debonding tube on edge data presenters.
        /// </summary>
        public ICollectionView UniformDebondingTubeOnEdgeData { get; private set; }

        /// <summary>
        /// Collection of uniform tendon and duct on edge data presenters.
        /// </summary>
        ObservableCollection<CssUniformTendonAndDuctLayersVMData> uniformTendonAndDuctOnEdgeData = new ObservableCollection<CssUniformTendonAndDuctLayersVMData>();
        /// <summary>
        /// Collection of uniform tendon and duct on edge data presenters.
        /// </summary>
        public ICollectionView UniformTendonAndDuctOnEdgeData { get; private set; }

        /// <summary>
        /// Selected object
        /// </summary>
        CssReinfLayerVMDataBase selectedItem;
        /// <summary>
        /// Selected object
        /// </summary>
        public CssReinfLayerVMDataBase SelectedItem {
            get {
                return selectedItem;
            }
            set {
                // Null only clears the value; no list selection is touched in that case.
                if (value != selectedItem) {
                    selectedItem = value;
                    OnPropertyChanged(nameof(SelectedItem));
                    // The layer is looked up again in every list, so the list that owns it wins in
                    // the search order used by SetSelectedItem.
                    if (selectedItem != null)
                        SetSelectedItem(selectedItem.ReinfBarLayer);
                }
            }
        }
        /// <summary>
        /// Selected single tendon object
        /// </summary>
        CssReinfLayerVMDataBase selectedSingleTendon;
        /// <summary>
        /// Selected single tendon object
        /// </summary>
        public CssReinfLayerVMDataBase SelectedSingleTendon {
            get {
                return selectedSingleTendon;
            }
            set {
                if(selectedSingleTendon != value) {
                    // Clearing the other fields first keeps at most one list selection across all
                    // twelve lists; only the backing fields are reset, so the other lists get no
                    // change notification here.
                    ClearAllSelectedObject();
                    selectedSingleTendon = value;
                    // SelectedItem calls back into SetSelectedItem, which finds this same
                    // presenter and sets this property again; the equality guard above stops that
                    // from recursing.
                    SelectedItem = value;
                    OnPropertyChanged(nameof(SelectedSingleTendon));
                }
            }
        }
        /// <summary>
        /// Selected single tendon duct object
        /// </summary>
        CssReinfLayerVMDataBase selectedSingleTendonDuct;
        /// <summary>
        /// Selected single tendon duct object
        /// </summary>
        public CssReinfLayerVMDataBase SelectedSingleTendonDuct {
            get {
                return selectedSingleTendonDuct;
            }
            set {
                if (selectedSingleTendonDuct != value) {
                    ClearAllSelectedObject();
                    selectedSingleTendonDuct = value;
                    SelectedItem = value;
                    OnPropertyChanged(nameof(SelectedSingleTendonDuct));
                }
            }
        }
        /// <summary>
        /// Selected single debonding tube object
        /// </summary>
        CssReinfLayerVMDataBase selectedSingleDebondingTube;
        /// <summary>
        /// Selected single debonding tube object
        /// </summary>
        public CssReinfLayerVMDataBase SelectedSingleDebondingTube {
            get {
                return selectedSingleDebondingTube;
            }
            set {
                if (selectedSingleDebondingTube != value) {
                    ClearAllSelectedObject();
                    selectedSingleDebondingTube = value;
                    SelectedItem = value;
                    OnPropertyChanged(nameof(SelectedSingleDebondingTube));
                }
            }
        }
        /// <summary>
        /// Selected single tendon and duct object
        /// </summary>
        CssReinfLayerVMDataBase selectedSingleTendonAndDuct;
        /// <summary>
        /// Selected single tendon and duct object
        /// </summary>
        public CssReinfLayerVMDataBase SelectedSingleTendonAndDuct {
            get {
                return selectedSingleTendonAndDuct;
            }
            set {
                if (selectedSingleTendonAndDuct != value) {
                    ClearAllSelectedObject();
                    selectedSingleTendonAndDuct = value;
                    SelectedItem = value;
                    OnPropertyChanged(nameof(SelectedSingleTendonAndDuct));
                }
            }
        }
        /// <summary>
        /// Selected uniform tendon object
        /// </summary>
        CssReinfLayerVMDataBase selectedUniformTendon;
        /// <summary>
        /// Selected uniform tendon object
        /// </summary>
        public CssReinfLayerVMDataBase SelectedUniformTendon {
            get {
                return selectedUniformTendon;
            }
            set {
                if (selectedUniformTendon != value) {
                    ClearAllSelectedObject();
                    selectedUniformTendon = value;
                    SelectedItem = value;
                    OnPropertyChanged(nameof(SelectedUniformTendon));
                }
            }
        }
        /// <summary>
        /// Selected uniform tendon duct object
        /// </summary>
        CssReinfLayerVMDataBase selectedUniformTendonDuct;
        /// <summary>
        /// Selected uniform tendon duct object
        /// </summary>
        public CssReinfLayerVMDataBase SelectedUniformTendonDuct {
            get {
                return selectedUniformTendonDuct;
            }
            set {
                if (selectedUniformTendonDuct != value) {
                    ClearAllSelectedObject();
                    selectedUniformTendonDuct = value;
                    SelectedItem = value;
                    OnPropertyChanged(nameof(SelectedUniformTendonDuct));
                }
            }
        }
        /// <summary>
        /// Selected uniform debonding tube object
        /// </summary>
        CssReinfLayerVMDataBase selectedUniformDebondingTube;
        /// <summary>
        /// Selected uniform debonding tube object
        /// </summary>
        public CssReinfLayerVMDataBase SelectedUniformDebondingTube {
            get {
                return selectedUniformDebondingTube;
            }
            set {
                if (selectedUniformDebondingTube != value) {
                    ClearAllSelectedObject();
                    selectedUniformDebondingTube = value;
                    SelectedItem = value;
                    OnPropertyChanged(nameof(SelectedUniformDebondingTube));
                }
            }
        }
        /// <summary>
        /// Selected uniform tendon and duct object
        /// </summary>
        CssReinfLayerVMDataBase selectedUniformTendonAndDuct;
        /// <summary>
        /// Selected uniform tendon and duct object
        /// </summary>
        public CssReinfLayerVMDataBase SelectedUniformTendonAndDuct {
            get {
                return selectedUniformTendonAndDuct;
            }
            set {
                if (selectedUniformTendonAndDuct != value) {
                    ClearAllSelectedObject();
                    selectedUniformTendonAndDuct = value;
                    SelectedItem = value;
                    OnPropertyChanged(nameof(SelectedUniformTendonAndDuct));
                }
            }
        }
        /// <summary>
        /// Selected uniform tendon on edge object
        /// </summary>
        CssReinfLayerVMDataBase selectedUniformTendonOnEdge;
        /// <summary>
        /// Selected uniform tendon on edge object
        /// </summary>
        public CssReinfLayerVMDataBase SelectedUniformTendonOnEdge {
            get {
                return selectedUniformTendonOnEdge;
            }
            set {
                if (selectedUniformTendonOnEdge != value) {
                    ClearAllSelectedObject();
                    selectedUniformTendonOnEdge = value;
                    SelectedItem = value;
                    OnPropertyChanged(nameof(SelectedUniformTendonOnEdge));
                }
            }
        }
        /// <summary>
        /// Selected uniform tendon duct on edge object
        /// </summary>
        CssReinfLayerVMDataBase selectedUniformTendonDuctOnEdge;
        /// <summary>
        /// Selected uniform tendon duct on edge object
        /// </summary>
        public CssReinfLayerVMDataBase SelectedUniformTendonDuctOnEdge {
            get {
                return selectedUniformTendonDuctOnEdge;
            }
            set {
                if (selectedUniformTendonDuctOnEdge != value) {
                    ClearAllSelectedObject();
                    selectedUniformTendonDuctOnEdge = value;
                    SelectedItem = value;
                    OnPropertyChanged(nameof(SelectedUniformTendonDuctOnEdge));
                }
            }
        }
        /// <summary>
        /// Selected uniform debonding tube on edge object
        /// </summary>
        CssReinfLayerVMDataBase selectedUniformDebondingTubeOnEdge;
        /// <summary>
        /// Selected uniform debonding tube on edge object
        /// </summary>
        public CssReinfLayerVMDataBase SelectedUniformDebondingTubeOnEdge {
            get {
                return selectedUniformDebondingTubeOnEdge;
            }
            set {
                if (selectedUniformDebondingTubeOnEdge != value) {
                    ClearAllSelectedObject();
                    selectedUniformDebondingTubeOnEdge = value;
                    SelectedItem = value;
                    OnPropertyChanged(nameof(SelectedUniformDebondingTubeOnEdge));
                }
            }
        }
        /// <summary>
        /// Selected uniform tendon and duct on edge object
        /// </summary>
        CssReinfLayerVMDataBase selectedUniformTendonAndDuctOnEdge;
        /// <summary>
        /// Selected uniform tendon and duct on edge object
        /// </summary>
        public CssReinfLayerVMDataBase SelectedUniformTendonAndDuctOnEdge {
            get {
                return selectedUniformTendonAndDuctOnEdge;
            }
            set {
                if (selectedUniformTendonAndDuctOnEdge != value) {
                    ClearAllSelectedObject();
                    selectedUniformTendonAndDuctOnEdge = value;
                    SelectedItem = value;
                    OnPropertyChanged(nameof(SelectedUniformTendonAndDuctOnEdge));
                }
            }
        }

        /// <summary>
        /// show tendon area in css
        /// </summary>
        public TendonAreaInCssVM TendonAreaInCssVM { get; set; }
        /// <summary>
        /// show tendon area in css
        /// </summary>
        bool showTendonAreaInCss;
        /// <summary>
        /// show tendon area in css
        /// </summary>
        public bool ShowTendonAreaInCss {
            get {
                return showTendonAreaInCss;
            }
            set {
                if (value != showTendonAreaInCss) {
                    showTendonAreaInCss = value;
                    OnPropertyChanged(nameof(ShowTendonAreaInCss));
                }
            }
        }
        /// <summary>
        /// Indicator if the section from TD project (reinf. is not editable).
        /// </summary>
        public bool ProjectFromTD { get; set; }
        /// <summary>
        /// Reinforced section from which data have been loaded.
        /// </summary>
        internal IReinforcedSection ReinfSection { get; set; }
        /// <summary>
        /// Tendon data presenters.
        /// </summary>
        IList<IReinfBarsGroupBase> TendonsData { get; set; }
        /// <summary>
        /// Tendon duct data presenters.
        /// </summary>
        IList<IReinfBarsGroupBase> DuctsData { get; set; }

        #endregion

        /// <summary>
        /// Unselects another object when the new one has been selected.
        /// </summary>
        /// <param name="selObject">New selected object.</param>
        public void UpdateSelectedObject(CssReinfLayerVMDataBase selObject) {
            // A single tendon-and-duct presenter also passes the single tendon type test, so it is
            // excluded explicitly; otherwise the plain single tendon list would keep its stale
            // selection when a combined entry is picked.
            if (!(selObject is CssSingleTendonLayerVMData) || selObject is CssSingleTendonAndDuctLayersVMData) {
                selectedSingleTendon = null;
                // Rebuilding a list creates new presenters, so any selection held by the view is
                // dropped together with the field; the list is rebuilt from the section rather
                // than from the data passed at initialization.
                PrepareSingleTendonData(ReinfSection.TendonLayers, null);
                SingleTendonData.Refresh();
            }
            if (!(selObject is CssSingleTendonDuctLayerVMData)) {
                selectedSingleTendonDuct = null;
                PrepareSingleTendonDuctData(ReinfSection.TendonDuctLayers, null);
                SingleTendonDuctData.Refresh();
            }
            if(!(selObject is CssSingleDebondingTubeLayerVMData)) {
                selectedSingleDebondingTube = null;
                PrepareSingleDebondingTubeData(ReinfSection.TendonDuctLayers, null);
                SingleDebondingTubeData.Refresh();
            }
            if (!(selObject is CssSingleTendonAndDuctLayersVMData)) {
                selectedSingleTendonAndDuct = null;
                PrepareSingleTendonAndDuctData(ReinfSection.TendonLayers, null);
                SingleTendonAndDuctData.Refresh();
            }
            // Uniform tendon presenters serve both the in-line and the on-edge lists, so the type
            // test alone cannot tell them apart; the position check decides which list keeps its
            // selection. The tendon-and-duct exclusion mirrors the single case above.
            if (!(selObject is CssUniformTendonLayerVMData) || selObject is CssUniformTendonAndDuctLayersVMData || !IsSelObjectUniformInLine(selObject)) {
                selectedUniformTendon = null;
                PrepareUniformTendonData(ReinfSection.TendonLayers, null);
                UniformTendonData.Refresh();
            }
            if (!(selObject is CssUniformTendonDuctLayerVMData) || !IsSelObjectUniformInLine(selObject)) {
                selectedUniformTendonDuct = null;
                PrepareUniformTendonDuctData(ReinfSection.TendonDuctLayers, null);
                UniformTendonDuctData.Refresh();
            }
            if (!(selObject is CssUniformDebondingTubeLayerVMData) || !IsSelObjectUniformInLine(selObject)) {
                selectedUniformDebondingTube = null;
                PrepareUniformDebondingTubeData(ReinfSection.TendonDuctLayers, null);
                UniformDebondingTubeData.Refresh();
            }
            if (!(selObject is CssUniformTendonAndDuctLayersVMData) || !IsSelObjectUniformInLine(selObject)) {
                selectedUniformTendonAndDuct = null;
                PrepareUniformTendonAndDuctData(ReinfSection.TendonLayers, null);
                UniformTendonAndDuctData.Refresh();
            }

            // Same split as the in-line block, using the edge position types; an in-line uniform
            // tendon clears this list and an on-edge one clears the in-line list.
            if (!(selObject is CssUniformTendonLayerVMData) || selObject is CssUniformTendonAndDuctLayersVMData || !IsSelObjectUniformOnEdge(selObject)) {
                selectedUniformTendonOnEdge = null;
                PrepareUniformTendonOnEdgeData(ReinfSection.TendonLayers, null);
                UniformTendonOnEdgeData.Refresh();
            }
            if (!(selObject is CssUniformTendonDuctLayerVMData) ||  !IsSelObjectUniformOnEdge(selObject)) {
                selectedUniformTendonDuctOnEdge = null;
                PrepareUniformTendonDuctOnEdgeData(ReinfSection.TendonDuctLayers, null);
                UniformTendonDuctOnEdgeData.Refresh();
            }
            if (!(selObject is CssUniformDebondingTubeLayerVMData) ||  !IsSelObjectUniformOnEdge(selObject)) {
                selectedUniformDebondingTubeOnEdge = null;
                PrepareUniformDebondingTubeOnEdgeData(ReinfSection.TendonDuctLayers, null);
                UniformDebondingTubeOnEdgeData.Refresh();
            }
            if (!(selObject is CssUniformTendonAndDuctLayersVMData) ||  !IsSelObjectUniformOnEdge(selObject)) {
                selectedUniformTendonAndDuctOnEdge = null;
                PrepareUniformTendonAndDuctOnEdgeData(ReinfSection.TendonLayers, null);
                UniformTendonAndDuctOnEdgeData.Refresh();
            }
            // Set last so the rebuilds above, which pass no selection, cannot overwrite it;
            // SelectedItem then re-resolves the layer into the matching list.
            SelectedItem = selObject;
        }

        /// <summary>
        /// Prepares data and wires all stuff.
        /// </summary>
        /// <param name="reinfSection">Reinforced section to which the tendon groups belongs.</param>
        /// <param name="tendons">Tendons data presenters.</param>
        /// <param name="tendonDucts">Tendon duct data presenters.</param>
        /// <param name="selected">Reinforced bar that is selected to present.</param>
        /// <param name="fromTD">Indicator if the reinforcement has been loaded from TD.</param>
        public void Initialize(IReinforcedSection reinfSection, IList<IReinfBarsGroupBase> tendons, IList<IReinfBarsGroupBase> tendonDucts, IReinfBarsGroupBase selected, bool fromTD) {
            // Unhooks the previous collections first, so a repeated Initialize does not add a
            // second handler to the same collection.
            Release();
            ClearAllSelectedObject();
            // Clears the selection before rebuilding, so a Prepare call that finds the selected
            // layer can set it again and notify.
            SelectedItem = null;
            ProjectFromTD = fromTD;
            ReinfSection = reinfSection;
            TendonsData = tendons;
            DuctsData = tendonDucts;
            // Each list is filled before its view is taken. The backing collections belong to this
            // instance only.
            PrepareSingleTendonData(TendonsData, selected);
            SingleTendonData = CollectionViewSource.GetDefaultView(singleTendonData);
            PrepareSingleTendonDuctData(DuctsData, selected);
            SingleTendonDuctData = CollectionViewSource.GetDefaultView(singleTendonDuctData);
            PrepareSingleDebondingTubeData(DuctsData, selected);
            SingleDebondingTubeData = CollectionViewSource.GetDefaultView(singleDebondingTubeData);
            PrepareSingleTendonAndDuctData(TendonsData, selected);
            SingleTendonAndDuctData = CollectionViewSource.GetDefaultView(singleTendonAndDuctData);
            PrepareUniformTendonData(TendonsData, selected);
            UniformTendonData = CollectionViewSource.GetDefaultView(uniformTendonData);
            PrepareUniformTendonDuctData(DuctsData, selected);
            UniformTendonDuctData = CollectionViewSource.GetDefaultView(uniformTendonDuctData);
            PrepareUniformDebondingTubeData(DuctsData, selected);
            UniformDebondingTubeData = CollectionViewSource.GetDefaultView(uniformDebondingTubeData);
            PrepareUniformTendonAndDuctData(TendonsData, selected);
            UniformTendonAndDuctData = CollectionViewSource.GetDefaultView(uniformTendonAndDuctData);
            PrepareUniformTendonOnEdgeData(TendonsData, selected);
            UniformTendonOnEdgeData = CollectionViewSource.GetDefaultView(uniformTendonOnEdgeData);
            PrepareUniformTendonDuctOnEdgeData(DuctsData, selected);
            UniformTendonDuctOnEdgeData = CollectionViewSource.GetDefaultView(uniformTendonDuctOnEdgeData);
            PrepareUniformDebondingTubeOnEdgeData(DuctsData, selected);
            UniformDebondingTubeOnEdgeData = CollectionViewSource.GetDefaultView(uniformDebondingTubeOnEdgeData);
            PrepareUniformTendonAndDuctOnEdgeData(TendonsData, selected);
            UniformTendonAndDuctOnEdgeData = CollectionViewSource.GetDefaultView(uniformTendonAndDuctOnEdgeData);

            (TendonsData as INotifyCollectionChanged).CollectionChanged += Data_CollectionChanged;
            (DuctsData as INotifyCollectionChanged).CollectionChanged += Data_CollectionChanged;
        }
        /// <summary>
        /// Drops references on the reinforced section and its layer collections.
        /// </summary>
        public void Release() {
            // Reset before the unhook, so the collection handler must not run after Release; it
            // reads ReinfSection without a null check.
            ReinfSection = null;
            if (TendonsData != null) {
                (TendonsData as INotifyCollectionChanged).CollectionChanged -= Data_CollectionChanged;
                TendonsData = null;
            }
            if (DuctsData != null) {
                (DuctsData as INotifyCollectionChanged).CollectionChanged -= Data_CollectionChanged;
                DuctsData = null;
            }
        }
        /// <summary>
        /// Determines which object will be highlighted as selected.
        /// </summary>
        /// <param name="selectedObject"></param>
        public void SetSelectedItem(IReinfBarsGroupBase selectedObject) {
            // Lists are searched in a fixed order and the first match wins; a layer present in two
            // lists is always selected in the earlier one. A null or unknown layer leaves every
            // selection unchanged.
            if (selectedObject != null) {
                CssSingleTendonLayerVMData singleTendonTemp = singleTendonData.Where(l => l.ReinfBarLayer.Equals(selectedObject)).FirstOrDefault();
                if (singleTendonTemp != null) {
                    SelectedSingleTendon = singleTendonTemp;
                    return;
                }
                CssSingleTendonDuctLayerVMData singleTendonDuctTemp = singleTendonDuctData.Where(l => l.ReinfBarLayer.Equals(selectedObject)).FirstOrDefault();
                if (singleTendonDuctTemp != null) {
                    SelectedSingleTendonDuct = singleTendonDuctTemp;
                    return;
                }
                // Debonding tubes share the duct presenter type, so the duct variable is reused
                // for this search.
                singleTendonDuctTemp = singleDebondingTubeData.Where(l => l.ReinfBarLayer.Equals(selectedObject)).FirstOrDefault();
                if (singleTendonDuctTemp != null) {
                    SelectedSingleDebondingTube = singleTendonDuctTemp;
                    return;
                }
                CssSingleTendonAndDuctLayersVMData singleTendonAndDuctTemp = singleTendonAndDuctData.Where(l => l.ReinfBarLayer.Equals(selectedObject)).FirstOrDefault();
                if (singleTendonAndDuctTemp != null) {
                    SelectedSingleTendonAndDuct = singleTendonAndDuctTemp;
                    return;
                }
                CssUniformTendonLayerVMData uniformTendonTemp = uniformTendonData.Where(l => l.ReinfBarLayer.Equals(selectedObject)).FirstOrDefault();
                if (uniformTendonTemp != null) {
                    SelectedUniformTendon = uniformTendonTemp;
                    return;
                }
                CssUniformTendonDuctLayerVMData uniformTendonDuctTemp = uniformTendonDuctData.Where(l => l.ReinfBarLayer.Equals(selectedObject)).FirstOrDefault();
                if (uniformTendonDuctTemp != null) {
                    SelectedUniformTendonDuct = uniformTendonDuctTemp;
                    return;
                }
                CssUniformDebondingTubeLayerVMData uniformTendonDuctTemp2 = uniformDebondingTubeData.Where(l => l.ReinfBarLayer.Equals(selectedObject)).FirstOrDefault();
                if (uniformTendonDuctTemp2 != null) {
                    SelectedUniformDebondingTube = uniformTendonDuctTemp2;
                    return;
                }
                CssUniformTendonAndDuctLayersVMData uniformTendonAndDuctTemp = uniformTendonAndDuctData.Where(l => l.ReinfBarLayer.Equals(selectedObject)).FirstOrDefault();
                if (uniformTendonAndDuctTemp != null) {
                    SelectedUniformTendonAndDuct = uniformTendonAndDuctTemp;
                    return;
                }
                CssUniformTendonLayerVMData uniformTendonOnEdgeTemp = uniformTendonOnEdgeData.Where(l => l.ReinfBarLayer.Equals(selectedObject)).FirstOrDefault();
                if (uniformTendonOnEdgeTemp != null) {
                    SelectedUniformTendonOnEdge = uniformTendonOnEdgeTemp;
                    return;
                }
                CssUniformTendonDuctLayerVMData uniformTendonDuctOnEdgeTemp = uniformTendonDuctOnEdgeData.Where(l => l.ReinfBarLayer.Equals(selectedObject)).FirstOrDefault();
                if (uniformTendonDuctOnEdgeTemp != null) {
                    SelectedUniformTendonDuctOnEdge = uniformTendonDuctOnEdgeTemp;
                    return;
                }
                uniformTendonDuctOnEdgeTemp = uniformDebondingTubeOnEdgeData.Where(l => l.ReinfBarLayer.Equals(selectedObject)).FirstOrDefault();
                if (uniformTendonDuctOnEdgeTemp != null) {
                    SelectedUniformDebondingTubeOnEdge = uniformTendonDuctOnEdgeTemp;
                    return;
                }
                CssUniformTendonAndDuctLayersVMData uniformTendonAndDuctOnEdgeTemp = uniformTendonAndDuctOnEdgeData.Where(l => l.ReinfBarLayer.Equals(selectedObject)).FirstOrDefault();
                if (uniformTendonAndDuctOnEdgeTemp != null) {
                    SelectedUniformTendonAndDuctOnEdge = uniformTendonAndDuctOnEdgeTemp;
                    return;
                }
            }
        }
        #region Event handlers

        /// <summary>
        /// Handles the case where content of data presenter collection in some way changes.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void Data_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            // Any change in either collection rebuilds all twelve lists from the section's own
            // layer lists, not from the collections that raised the event. Passing no selection
            // drops the highlighted entry.
            PrepareSingleTendonData(ReinfSection.TendonLayers, null);
            SingleTendonData.Refresh();
            PrepareSingleTendonDuctData(ReinfSection.TendonDuctLayers, null);
            SingleTendonDuctData.Refresh();
            PrepareSingleDebondingTubeData(ReinfSection.TendonDuctLayers, null);
            SingleDebondingTubeData.Refresh();
            PrepareSingleTendonAndDuctData(ReinfSection.TendonLayers, null);
            SingleTendonAndDuctData.Refresh();
            PrepareUniformTendonData(ReinfSection.TendonLayers, null);
            UniformTendonData.Refresh();
            PrepareUniformTendonDuctData(ReinfSection.TendonDuctLayers, null);
            UniformTendonDuctData.Refresh();
            PrepareUniformDebondingTubeData(ReinfSection.TendonDuctLayers, null);
            UniformDebondingTubeData.Refresh();
            PrepareUniformTendonAndDuctData(ReinfSection.TendonLayers, null);
            UniformTendonAndDuctData.Refresh();
            PrepareUniformTendonOnEdgeData(ReinfSection.TendonLayers, null);
            UniformTendonOnEdgeData.Refresh();
            PrepareUniformTendonDuctOnEdgeData(ReinfSection.TendonDuctLayers, null);
            UniformTendonDuctOnEdgeData.Refresh();
            PrepareUniformDebondingTubeOnEdgeData(ReinfSection.TendonDuctLayers, null);
            UniformDebondingTubeOnEdgeData.Refresh();
            PrepareUniformTendonAndDuctOnEdgeData(ReinfSection.TendonLayers, null);
            UniformTendonAndDuctOnEdgeData.Refresh();
        }

        #endregion
        #region Data preparement

        /// <summary>
        /// Prepares single tendon data presenters.
        /// </summary>
        /// <param name="tendons">Tendon groups.</param>
        /// <param name="selected">Reinforced bar that is selected to present.</param>
        private void PrepareSingleTendonData(IList<IReinfBarsGroupBase> tendons, IReinfBarsGroupBase selected) {
            singleTendonData.Clear();
            // A tendon with a duct id of 0 or less has no duct; one with a positive id belongs to
            // the tendon-and-duct list instead.
            foreach (ITendonLayerSingle layer in tendons.Where(t => t is ITendonLayerSingle && (t as ITendonLayerSingle).IdTendonDuctLayer < 1)) {
                CssSingleTendonLayerVMData presenter = new CssSingleTendonLayerVMData(ReinfSection, layer, layer.Id, ProjectFromTD, mprlControler);
                singleTendonData.Add(presenter);
                if (selected != null && layer == selected) {
                    SelectedSingleTendon = presenter;
                    SelectedItem = presenter;
                }
            }
        }
        /// <summary>
        /// Prepares single tendon duct data presenters.
        /// </summary>
        /// <param name="tendonDucts">Tendon duct groups.</param>
        /// <param name="selected">Reinforced bar that is selected to present.</param>
        private void PrepareSingleTendonDuctData(IList<IReinfBarsGroupBase> tendonDucts, IReinfBarsGroupBase selected) {
            singleTendonDuctData.Clear();
            // The first bar decides whether the whole layer counts as a duct or as a debonding
            // tube; a layer with no bars, or whose first bar is not a duct bar, goes to neither
            // list.
            foreach (TendonDuctLayerSingle layer in tendonDucts.Where(t => t is TendonDuctLayerSingle)) {
                ITendonDuctBar bar = layer.Bars.FirstOrDefault() as ITendonDuctBar;
                // A duct that a single tendon points to is shown only in the combined
                // tendon-and-duct list, so it is left out here.
                if (bar != null && !bar.IsDebondingTube && ReinfSection.TendonLayers.Where(t => t is ITendonLayerSingle && (t as ITendonLayerSingle).IdTendonDuctLayer == layer.Id).FirstOrDefault() == null) {
                    CssSingleTendonDuctLayerVMData presenter = new CssSingleTendonDuctLayerVMData(ReinfSection, layer, layer.Id, ProjectFromTD, mprlControler);
                    singleTendonDuctData.Add(presenter);
                    if (selected != null && layer == selected) {
                        SelectedSingleTendonDuct = presenter;
                        SelectedItem = presenter;
                    }
                }
            }
        }
        /// <summary>
        /// Prepares single debonding tube data presenters.
        /// </summary>
        /// <param name="tendonDucts">Tendon duct groups.</param>
        /// <param name="selected">Reinforced bar that is selected to present.</param>
        private void PrepareSingleDebondingTubeData(IList<IReinfBarsGroupBase> tendonDucts, IReinfBarsGroupBase selected) {
            singleDebondingTubeData.Clear();
            // The selection test is the opposite of the duct list: the first bar must be a
            // debonding tube.
            foreach (TendonDuctLayerSingle layer in tendonDucts.Where(t => t is TendonDuctLayerSingle)) {
                ITendonDuctBar bar = layer.Bars.FirstOrDefault() as ITendonDuctBar;
                if (bar != null && bar.IsDebondingTube && ReinfSection.TendonLayers.Where(t => t is ITendonLayerSingle && (t as ITendonLayerSingle).IdTendonDuctLayer == layer.Id).FirstOrDefault() == null) {
                    CssSingleDebondingTubeLayerVMData presenter = new CssSingleDebondingTubeLayerVMData(ReinfSection, layer, layer.Id, ProjectFromTD, mprlControler);
                    singleDebondingTubeData.Add(presenter);
                    if (selected != null && layer == selected) {
                        SelectedSingleDebondingTube = presenter;
                        SelectedItem = presenter;
                    }
                }
            }
        }
        /// <summary>
        /// Prepares single tendon and duct data presenters.
        /// </summary>
        /// <param name="tendons">Tendon groups.</param>
        /// <param name="selected">Reinforced bar that is selected to present.</param>
        private void PrepareSingleTendonAndDuctData(IList<IReinfBarsGroupBase> tendons, IReinfBarsGroupBase selected) {
            singleTendonAndDuctData.Clear();
            // Tendons whose duct id matches no duct in the section are shown in no list.
            foreach (ITendonLayerSingle layer in tendons.Where(t => t is ITendonLayerSingle && (t as ITendonLayerSingle).IdTendonDuctLayer > 0)) {
                IReinfBarsGroupBase duct = ReinfSection != null ? ReinfSection.TendonDuctLayers.Where(d => d.Id == layer.IdTendonDuctLayer).FirstOrDefault() : null;
                if (duct != null) {
                    CssSingleTendonAndDuctLayersVMData presenter = new CssSingleTendonAndDuctLayersVMData(ReinfSection, layer, duct, layer.Id, ProjectFromTD, mprlControler);
                    singleTendonAndDuctData.Add(presenter);
                    // The combined entry is selected whether the tendon or its duct was passed in.
                    if (selected != null && (layer == selected || duct == selected)) {
                        SelectedSingleTendonAndDuct = presenter;
                        SelectedItem = presenter;
                    }
                }
            }
        }
        /// <summary>
        /// Prepares uniform tendon data presenters.
        /// </summary>
        /// <param name="tendons">Tendon groups.</param>
        /// <param name="selected">Reinforced bar that is selected to present.</param>
        private void PrepareUniformTendonData(IList<IReinfBarsGroupBase> tendons, IReinfBarsGroupBase selected) {
            uniformTendonData.Clear();
            // Only in-line positions are taken here; edge positions go to the on-edge list and any
            // other position type shows up in neither.
            foreach (IReinfBarsGroupBase layer in tendons.Where(t => t is ITendonLayerUniform && (t as ITendonLayerUniform).TypeInputPosition is BarTypePosLayerInLine && (t as ITendonLayerUniform).IdTendonDuctLayer < 1)) {
                CssUniformTendonLayerVMData presenter = new CssUniformTendonLayerVMData(ReinfSection, layer, layer.Id, ProjectFromTD, mprlControler);
                uniformTendonData.Add(presenter);
                if (selected != null && layer == selected) {
                    SelectedUniformTendon = presenter;
                    SelectedItem = presenter;
                }
            }
        }
        /// <summary>
        /// Prepares uniform tendon duct data presenters.
        /// </summary>
        /// <param name="tendonDucts">Tendon duct groups.</param>
        /// <param name="selected">Reinforced bar that is selected to present.</param>
        private void PrepareUniformTendonDuctData(IList<IReinfBarsGroupBase> tendonDucts, IReinfBarsGroupBase selected) {
            uniformTendonDuctData.Clear();
            foreach (TendonDuctLayerUniform layer in tendonDucts.Where(t => t is TendonDuctLayerUniform && (t as TendonDuctLayerUniform).TypeInputPosition is BarTypePosLayerInLine)) {
                ITendonDuctBar bar = layer.Bars.FirstOrDefault() as ITendonDuctBar;
                // As with single ducts, a uniform duct used by a uniform tendon appears only in
                // the combined list.
                if (bar != null && !bar.IsDebondingTube && ReinfSection.TendonLayers.Where(t => t is ITendonLayerUniform && (t as ITendonLayerUniform).IdTendonDuctLayer == layer.Id).FirstOrDefault() == null) {
                    CssUniformTendonDuctLayerVMData presenter = new CssUniformTendonDuctLayerVMData(ReinfSection, layer, layer.Id, ProjectFromTD, mprlControler);
                    uniformTendonDuctData.Add(presenter);
                    if (selected != null && layer == selected) {
                        SelectedUniformTendonDuct = presenter;
                        SelectedItem = presenter;
                    }
                }
            }
        }
        /// <summary>
        /// Prepares uniform debonding tube data presenters.
        /// </summary>
        /// <param name="tendonDucts">Tendon duct groups.</param>
        /// <param name="selected">Reinforced bar that is selected to present.</param>
        private void PrepareUniformDebondingTubeData(IList<IReinfBarsGroupBase> tendonDucts, IReinfBarsGroupBase selected) {
            uniformDebondingTubeData.Clear();
            foreach (TendonDuctLayerUniform layer in tendonDucts.Where(t => t is TendonDuctLayerUniform && (t as TendonDuctLayerUniform).TypeInputPosition is BarTypePosLayerInLine)) {
                ITendonDuctBar bar = layer.Bars.FirstOrDefault() as ITendonDuctBar;
                if (bar != null && bar.IsDebondingTube && ReinfSection.TendonLayers.Where(t => t is ITendonLayerUniform && (t as ITendonLayerUniform).IdTendonDuctLayer == layer.Id).FirstOrDefault() == null) {
                    CssUniformDebondingTubeLayerVMData presenter = new CssUniformDebondingTubeLayerVMData(ReinfSection, layer, layer.Id, ProjectFromTD, mprlControler);
                    uniformDebondingTubeData.Add(presenter);
                    if (selected != null && layer == selected) {
                        SelectedUniformDebondingTube = presenter;
                        SelectedItem = presenter;
                    }
                }
            }
        }
        /// <summary>
        /// Prepares uniform tendon and duct data presenters.
        /// </summary>
        /// <param name="tendons">Tendon groups.</param>
        /// <param name="selected">Reinforced bar that is selected to present.</param>
        private void PrepareUniformTendonAndDuctData(IList<IReinfBarsGroupBase> tendons, IReinfBarsGroupBase selected) {
            uniformTendonAndDuctData.Clear();
            foreach (ITendonLayerUniform layer in tendons.Where(t => t is ITendonLayerUniform && (t as ITendonLayerUniform).TypeInputPosition is BarTypePosLayerInLine && (t as ITendonLayerUniform).IdTendonDuctLayer > 0)) {
                IReinfBarsGroupBase duct = ReinfSection != null ? ReinfSection.TendonDuctLayers.Where(d => d.Id == layer.IdTendonDuctLayer).FirstOrDefault() : null;
                if (duct != null) {
                    CssUniformTendonAndDuctLayersVMData presenter = new CssUniformTendonAndDuctLayersVMData(ReinfSection, layer, duct, layer.Id, ProjectFromTD, mprlControler);
                    uniformTendonAndDuctData.Add(presenter);
                    if (selected != null && (layer == selected || duct == selected)) {
                        SelectedUniformTendonAndDuct = presenter;
                        SelectedItem = presenter;
                    }
                }
            }
        }
        /// <summary>
        /// Prepares uniform tendon on edge data presenters.
        /// </summary>
        /// <param name="tendons">Tendon groups.</param>
        /// <param name="selected">Reinforced bar that is selected to present.</param>
        private void PrepareUniformTendonOnEdgeData(IList<IReinfBarsGroupBase> tendons, IReinfBarsGroupBase selected) {
            uniformTendonOnEdgeData.Clear();
            // Uses the same presenter type as the in-line list; only the position filter differs.
            foreach (IReinfBarsGroupBase layer in tendons.Where(t => t is ITendonLayerUniform && IsTendonLayerOnEdge((t as ITendonLayerUniform).TypeInputPosition) && (t as ITendonLayerUniform).IdTendonDuctLayer < 1)) {
                CssUniformTendonLayerVMData presenter = new CssUniformTendonLayerVMData(ReinfSection, layer, layer.Id, ProjectFromTD, mprlControler);
                uniformTendonOnEdgeData.Add(presenter);
                if (selected != null && layer == selected) {
                    SelectedUniformTendonOnEdge = presenter;
                    SelectedItem = presenter;
                }
            }
        }
        /// <summary>
        /// Returns if the tendon layer lays on the css keypoint edge TypeInputPosition.
        /// </summary>
        /// <param name="typeInputPosition">TypeInputPosition.</param>
        /// <returns>Indicator if the tendon layer lays on the css keypoint edge.</returns>
        private bool IsTendonLayerOnEdge(IBarTypePos typeInputPosition) {
            // Three position types count as lying on an edge; any other type returns false, and a
            // null position also returns false.
            return typeInputPosition is BarTypePosLayerOnCssEdgeInclCover
                    || typeInputPosition is BarTypePosLayerOnPureCssEdgeInclCover
                    || typeInputPosition is BarTypePosLayerOnCssArcEdge;
        }
        /// <summary>
        /// Prepares uniform tendon duct on edge data presenters.
        /// </summary>
        /// <param name="tendonDucts">Tendon duct groups.</param>
        /// <param name="selected">Reinforced bar that is selected to present.</param>
        private void PrepareUniformTendonDuctOnEdgeData(IList<IReinfBarsGroupBase> tendonDucts, IReinfBarsGroupBase selected) {
            uniformTendonDuctOnEdgeData.Clear();
            foreach (TendonDuctLayerUniform layer in tendonDucts.Where(t => t is TendonDuctLayerUniform && IsTendonLayerOnEdge(((TendonDuctLayerUniform)t).TypeInputPosition))) {
                ITendonDuctBar bar = layer.Bars.FirstOrDefault() as ITendonDuctBar;
                if (bar != null && !bar.IsDebondingTube && ReinfSection.TendonLayers.Where(t => t is ITendonLayerUniform && (t as ITendonLayerUniform).IdTendonDuctLayer == layer.Id).FirstOrDefault() == null) {
                    CssUniformTendonDuctLayerVMData presenter = new CssUniformTendonDuctLayerVMData(ReinfSection, layer, layer.Id, ProjectFromTD, mprlControler);
                    uniformTendonDuctOnEdgeData.Add(presenter);
                    if (selected != null && layer == selected) {
                        SelectedUniformTendonDuctOnEdge = presenter;
                        SelectedItem = presenter;
                    }
                }
            }
        }
        /// <summary>
        /// Prepares uniform debonding tube on edge data presenters.
        /// </summary>
        /// <param name="tendonDucts">Tendon duct groups.</param>
        /// <param name="selected">Reinforced bar that is selected to present.</param>
        private void PrepareUniformDebondingTubeOnEdgeData(IList<IReinfBarsGroupBase> tendonDucts, IReinfBarsGroupBase selected) {
            uniformDebondingTubeOnEdgeData.Clear();
            foreach (TendonDuctLayerUniform layer in tendonDucts.Where(t => t is TendonDuctLayerUniform && IsTendonLayerOnEdge(((TendonDuctLayerUniform)t).TypeInputPosition))) {
                ITendonDuctBar bar = layer.Bars.FirstOrDefault() as ITendonDuctBar;
                if (bar != null && bar.IsDebondingTube && ReinfSection.TendonLayers.Where(t => t is ITendonLayerUniform && (t as ITendonLayerUniform).IdTendonDuctLayer == layer.Id).FirstOrDefault() == null) {
                    CssUniformDebondingTubeLayerVMData presenter = new CssUniformDebondingTubeLayerVMData(ReinfSection, layer, layer.Id, ProjectFromTD, mprlControler);
                    uniformDebondingTubeOnEdgeData.Add(presenter);
                    if (selected != null && layer == selected) {
                        SelectedUniformDebondingTubeOnEdge = presenter;
                        SelectedItem = presenter;
                    }
                }
            }
        }
        /// <summary>
        /// Prepares uniform tendon and duct on edge data presenters.
        /// </summary>
        /// <param name="tendons">Tendon groups.</param>
        /// <param name="selected">Reinforced bar that is selected to present.</param>
        private void PrepareUniformTendonAndDuctOnEdgeData(IList<IReinfBarsGroupBase> tendons, IReinfBarsGroupBase selected) {
            uniformTendonAndDuctOnEdgeData.Clear();
            foreach (ITendonLayerUniform layer in tendons.Where(t => t is ITendonLayerUniform && IsTendonLayerOnEdge((t as ITendonLayerUniform).TypeInputPosition) && (t as ITendonLayerUniform).IdTendonDuctLayer > 0)) {
                IReinfBarsGroupBase duct = ReinfSection != null ? ReinfSection.TendonDuctLayers.Where(d => d.Id == layer.IdTendonDuctLayer).FirstOrDefault() : null;
                if (duct != null) {
                    CssUniformTendonAndDuctLayersVMData presenter = new CssUniformTendonAndDuctLayersVMData(ReinfSection, layer, duct, layer.Id, ProjectFromTD, mprlControler);
                    uniformTendonAndDuctOnEdgeData.Add(presenter);
                    if (selected != null && (layer == selected || duct == selected)) {
                        SelectedUniformTendonAndDuctOnEdge = presenter;
                        SelectedItem = presenter;
                    }
                }
            }
        }
        /// <summary>
        /// Clear object highlight present.
        /// </summary>
        private void ClearAllSelectedObject() {
            // Only backing fields are cleared and no property change is raised; callers notify for
            // the field they set next.
            selectedSingleTendonDuct = null;
            selectedSingleDebondingTube = null;
            selectedSingleTendon = null;
            selectedSingleTendonAndDuct = null;
            selectedUniformTendon = null;
            selectedUniformTendonDuct = null;
            selectedUniformDebondingTube = null;
            selectedUniformTendonAndDuct = null;
            selectedUniformTendonOnEdge = null;
            selectedUniformTendonDuctOnEdge = null;
            selectedUniformDebondingTubeOnEdge = null;
            selectedUniformTendonAndDuctOnEdge = null;
        }
        /// <summary>
        /// Determines if the object is uniform and even variable is in line variant.
        /// </summary>
        /// <param name="selObject">Object to determine.</param>
        /// <returns>True if the object is uniform and even variable is in line variant.</returns>
        private bool IsSelObjectUniformInLine(CssReinfLayerVMDataBase selObject) {
            // Checks the layer's own position, not the list the presenter came from, so it works
            // for any uniform presenter.
            return selObject is CssUniformLayerVMData && (selObject as CssUniformLayerVMData).ReinfBarLayer.TypeInputPosition is BarTypePosLayerInLine;
        }
        /// <summary>
        /// Determines if the selected object is uniform and lies on the css edge.
        /// </summary>
        /// <param name="selObject">Object to determine.</param>
        /// <returns>True if the object is uniform and lies on the css edge.</returns>
        private bool IsSelObjectUniformOnEdge(CssReinfLayerVMDataBase selObject) {
            return (selObject is CssUniformLayerVMData && IsTendonLayerOnEdge((selObject as CssUniformLayerVMData).ReinfBarLayer.TypeInputPosition));
        }
        #endregion
    }
}

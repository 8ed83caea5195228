/*
 * Keeps the editable values of one reinforcement or tendon layer and pushes each accepted edit
 * into the layer model through abstract hooks that derived classes implement. Derived classes
 * first fill the private fields through the Initialize* methods, which raise no notifications and
 * call no hooks. After that, each property setter checks the new value, calls its hook, stores the
 * value (often the one the hook returns), recomputes AsLayer where the bar area can change,
 * refreshes the shared Bars view and raises PropertyChanged. Setters that change the bar count or
 * the covers also rebuild the Bars view over ReinfBarLayer.Bars.
 */
using CI.Common;
using CI.DataModel;
using static GALVENO.Extension;
using CI.Geometry2DCommon.Math;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Model;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation
{
    /// <summary>
    /// Abstract ViewModel to edit rebar layer data, properties with data validation
    /// </summary>
    public abstract class CssReinfLayerVMDataBase : NotifyPropertyChangedImpl
    {
        /// <summary>
        /// fromTD is fixed here and is the only source of IsReadOnly.
        /// </summary>
        public CssReinfLayerVMDataBase(bool fromTD, IMprlItemToProjectControl mprlControler)
        {
            this.fromTD = fromTD;
            MprlControler = mprlControler;
        }

        public IMprlItemToProjectControl MprlControler { get; }
        /// <summary>
        /// Returns the Id of the reinforcement layer
        /// </summary>
        public int Id { get; protected set; }

        public IReinfBarsGroupBase ReinfBarLayer { get; set; }
        public IReinfBarsGroupBase TendonDuctLayer { get; set; }

        /// <summary>
        /// Values at or below 0.001 are dropped without notification. The stored diameter is
        /// whatever UpdateDiameter returns, so a derived class can adjust it; for example, setting
        /// 0.016 stores UpdateDiameter(0.016).
        /// </summary>
        [LimitingValues(0.001, 0.1)] //0.100m
        public double Diameter
        {
            get
            {
                return diameter;
            }
            set
            {
                if (diameter != value && value.IsGreater(0.001))
                {
                    diameter = UpdateDiameter(value);
                    // AsLayer is recomputed only after the new diameter is stored, so GetAsLayer
                    // sees the updated field.
                    AsLayer = GetAsLayer();
                    RefreshBars();
                    OnPropertyChanged("Diameter");
                }

            }
        }

        [LimitingValues(ValueLimiting.Minimum, 1)]
        public int PrestressingOrder
        {
            get { return prestressingOrder; }
            set {
                // Zero and negative orders are ignored. The field is assigned before the hook, so
                // UpdatePrestressingOrder already sees the new value.
                if (value != prestressingOrder && value > 0)
                {
                    prestressingOrder = value;
                    UpdatePrestressingOrder(value);
                    OnPropertyChanged("PrestressingOrder");
                }
            }
        }

        [LimitingValues(ValueLimiting.Minimum, 1)]
        public int NumStrandsInTendon
        {
            get { return numStrandsInTendon; }
            set {
                // Zero or negative strand counts are ignored. An accepted count also changes the
                // layer area, so AsLayer is recomputed after the hook.
                if (value != numStrandsInTendon && value > 0)
                {
                    numStrandsInTendon = value;
                    UpdateNumStrandsInTendon(value);
                    AsLayer = GetAsLayer();
                    RefreshBars();
                    OnPropertyChanged("NumStrandsInTendon");
                }
            }
        }

        [LimitingValues(0.001, 0.1)] // 0.100m
        public double DiameterDuct
        {
            get { return diameterDuct; }
            set {
                // This uses the same 0.001 lower bound as Diameter and stores the hook's return
                // value. AsLayer is not recomputed here because only the duct changes.
                if (diameterDuct != value && value.IsGreater(0.001))
                {
                    diameterDuct = UpdateDiameterDuct(value);
                    RefreshBars();
                    OnPropertyChanged("DiameterDuct");
                }
            }
        }

        public MaterialDuct MaterialDuct
        {
            get { return materialDuct; }
            set {
                if (value != materialDuct)
                {
                    materialDuct = value;
                    UpdateMaterialDuct(value);
                    OnPropertyChanged("MaterialDuct");
                }
            }
        }

        public FatigueTypeOfPrestressingSteel PrestressReinforcementType { 
            get { return prestressReinforcementType; } 
            set
            {
                if (prestressReinforcementType != value)
                {
                    prestressReinforcementType = value;
                    UpdatePrestressReinforcementType(value);
                    OnPropertyChanged("PrestressReinforcementType");
                }
            } 
        }

        /// <summary>
        /// The setter discards writes, so bindings cannot change the read-only state after
        /// construction.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return fromTD;
            }
            set
            {
            }
        }

        public double TimeInstallation
        {
            get { return this.timeInstallation; }

            set
            {
                // Negative times and values equal to the current one are ignored. The hook runs
                // before the field is assigned, so if UpdateTimeInstallation throws, the old value
                // stays.
                if (value.IsGreaterOrEqual(0) && (!value.IsEqual(this.timeInstallation)))
                {
                    UpdateTimeInstallation(value);
                    timeInstallation = value;
                    OnPropertyChanged("TimeInstallation");
                }
            }
        }

        public double InclinationXZ
        {
            get { return inclinationXZ; }
            set {
                // InclinationXZ and InclinationXY use tolerant equality through IsEqual, so tiny
                // changes in value do not trigger the hook or a notification.
                if (!value.IsEqual(this.inclinationXZ))
                {
                    inclinationXZ = value;
                    UpdateInclinationXZ(value);
                    OnPropertyChanged("InclinationXZ");
                }
            }
        }

        public double InclinationXY
        {
            get { return inclinationXY; }
            set
            {
                if (!value.IsEqual(this.inclinationXY))
                {
                    inclinationXY = value;
                    UpdateInclinationXY(value);
                    OnPropertyChanged("InclinationXY");
                }
            }
        }

        public IMaterial Material
        {
            get { return material; }
            set
            {
                if (material != value)
                {
                    // The value is cast with as, so a material that is not IMatPrestressSteel
                    // reaches SetMaterialInLayer as null and is stored as null. The model is
                    // updated before the field.
                    SetMaterialInLayer(value as IMatPrestressSteel);
                    this.material = value as IMatPrestressSteel;
                    RefreshBars();
                    OnPropertyChanged("Material");
                }
            }
        }
        public double AsLayer
        {
            get { return this.asLayer; }
            // No equality check is made, so every assignment raises AsLayer, including the
            // recomputations done by the other setters.
            set
            {
                asLayer = value;
                OnPropertyChanged("AsLayer");
            }
        }

        public double? InputPosX
        {
            get { return this.inputPosX; }
            set
            {
                // Both coordinates are read through .Value, so InitializeInputPoint must have
                // seeded both fields first. Assigning null to a non-null position throws
                // InvalidOperationException.
                if (this.inputPosX != value)
                {
                    SetInputBarPosition(value.Value, this.inputPosY.Value);
                    this.inputPosX = value.Value;
                    RefreshBars();
                    OnPropertyChanged("InputPosX");
                }
            }
        }

        public double? InputPosY
        {
            get { return this.inputPosY; }
            set
            {
                if (this.inputPosY != value)
                {
                    SetInputBarPosition(this.inputPosX.Value, value.Value);
                    this.inputPosY = value.Value;
                    RefreshBars();
                    OnPropertyChanged("InputPosY");
                }
            }
        }

        public double? InputPosXEnd
        {
            get { return this.inputPosXEnd; }
            set
            {
                // The end input point has the same precondition, satisfied by
                // InitializeInputPointEnd.
                if (this.inputPosXEnd != value)
                {
                    SetEndInputBarPosition(value.Value, this.inputPosYEnd.Value);
                    this.inputPosXEnd = value.Value;
                    RefreshBars();
                    OnPropertyChanged("InputPosXEnd");
                }
            }
        }

        public double? InputPosYEnd
        {
            get { return this.inputPosYEnd; }
            set
            {
                if (this.inputPosYEnd != value)
                {
                    SetEndInputBarPosition(this.inputPosXEnd.Value, value.Value);
                    this.inputPosYEnd = value.Value;
                    RefreshBars();
                    OnPropertyChanged("InputPosYEnd");
                }
            }
        }

        public string InputPosType { get; set; }

        public string InputPosTypeEnd { get; set; }

        public double? CentreX
        {
            get { return centreX; }
            set
            {
                // SetBarPosition receives the new X with the stored Y. The centres must already
                // have been seeded by InitializeData.
                if (this.centreX != value)
                {
                    SetBarPosition(value.Value, this.centreY.Value);
                    this.centreX = value.Value;
                    RefreshBars();
                    OnPropertyChanged("CentreX");
                }
            }
        }
        public double? CentreY
        {
            get { return this.centreY; }
            set
            {
                if (this.centreY != value)
                {
                    SetBarPosition(this.centreX.Value, value.Value);
                    this.centreY = value.Value;
                    RefreshBars();
                    OnPropertyChanged("CentreY");
                }
            }
        }

        public double? CentreXEnd
        {
            get { return centreXEnd; }  
            set
            {
                // The end centre pair works like the start pair and is seeded by the xEnd and yEnd
                // arguments of InitializeData (0.0 by default).
                if (this.centreXEnd != value)
                {
                    SetEndBarPosition(value.Value, this.centreYEnd.Value);
                    this.centreXEnd = value.Value;
                    RefreshBars();
                    OnPropertyChanged("CentreXEnd");
                }
            }
        }
        public double? CentreYEnd
        {
            get { return this.centreYEnd; }
            set
            {
                if (this.centreYEnd != value)
                {
                    SetEndBarPosition(this.centreXEnd.Value, value.Value);
                    this.centreYEnd = value.Value;
                    RefreshBars();
                    OnPropertyChanged("CentreYEnd");
                }
            }
        }

        public int? NumberOfBars
        {
            get { return numberOfBars; }
            set
            {
                if (numberOfBars != value)
                {
                    // Counts of zero or less are ignored. SetNumberOfBarsInLayer may replace the
                    // model's bar list, so the view is rebuilt over ReinfBarLayer.Bars before the
                    // area is recomputed and the view refreshed.
                    if (value.Value > 0)
                    {
                        this.numberOfBars = SetNumberOfBarsInLayer(value.Value);
                        // This writes the backing field directly, so no PropertyChanged is raised
                        // for Bars. ReinfBarLayer must be set or this line throws.
                        this.bars = CollectionViewSource.GetDefaultView(this.ReinfBarLayer.Bars);
                        this.AsLayer = GetAsLayer();
                        RefreshBars();
                        OnPropertyChanged("NumberOfBars");
                    }
                }
            }
        }

        public int CssComponentId { get; set; }

        public int ComponentEdgeIndex { get; set; }

        public double? EdgeCover
        {
            get { return edgeCover; }
            set
            {
                // Covers have no range check, and the stored cover is the value returned by the
                // hook. Because the bar positions change with the cover, the view is rebuilt and
                // AsLayer is recomputed.
                if (edgeCover != value)
                {
                    this.edgeCover = SetEdgeCoverLayer(value.Value);
                    this.bars = CollectionViewSource.GetDefaultView(this.ReinfBarLayer.Bars);
                    this.AsLayer = GetAsLayer();
                    RefreshBars();
                    OnPropertyChanged("EdgeCover");
                }
            }
        }

        public double? LeftCover
        {
            get
            {
                return leftCover;
            }
            set
            {
                if (leftCover != value)
                {
                    // LeftCover and RightCover follow the same sequence as EdgeCover, each through
                    // its own hook.
                    this.leftCover = SetLeftCoverLayer(value.Value);
                    this.bars = CollectionViewSource.GetDefaultView(this.ReinfBarLayer.Bars);
                    this.AsLayer = GetAsLayer();
                    RefreshBars();
                    OnPropertyChanged("LeftCover");
                }
            }
        }

        public double? RightCover
        {
            get
            {
                return rightCover;
            }
            set
            {
                if (rightCover != value)
                {
                    this.rightCover = SetRightCoverLayer(value.Value);
                    this.bars = CollectionViewSource.GetDefaultView(this.ReinfBarLayer.Bars);
                    this.AsLayer = GetAsLayer();
                    RefreshBars();
                    OnPropertyChanged("RightCover");
                }
            }
        }
        /// <summary>
        /// Vraci reinforcement bary jako ICollectionView
        /// </summary>
        public ICollectionView Bars
        {
            // Bars is null until a derived class or a count or cover setter assigns it.
            // RefreshBars checks for that.
            get { return this.bars; }
            set { bars = value; }
        }

        public string TypeOfPrestressing
        {
            get
            {
                // The value is computed by the derived class on every read, and the empty setter
                // ignores writes.
                return GetTypeOfPrestressing();
            }
            set
            {
            }
        }

        /// <summary>
        /// When this is null or has no cross-section, the component label helpers fall back to a
        /// single component at index 0.
        /// </summary>
        protected IReinforcedSection ReinfSection { get; set; }
        /// <summary>
        /// Inicalizace viewModelu, vazba na model
        /// </summary>
        public void ChangeActualLayer()
        {
            (this.ReinfBarLayer as ReinfBarsGroupBase).AddChangeActualSelectedLayerEvent();
            // po provedeni inicializace se v modelu aktualizuje aktualni zvolena vrstva
        }

        /// <summary>
        /// Inicializace modelu dat s parametry reinforcement baru
        /// </summary>
        /// <param name="diameter"></param>
        /// <param name="material"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        protected void InitializeData(double diameter, IMaterial material, double x, double y, double xEnd = 0.0, double yEnd = 0.0)
        {
            // The fields are seeded without hooks or notifications. asLayer is computed right
            // after the diameter, before the centres and the material are assigned.
            this.diameter = diameter;
            this.asLayer = GetAsLayer();

            this.centreX = x;
            this.centreY = y;
            this.centreXEnd = xEnd;
            this.centreYEnd = yEnd;

            this.material = material;
        }

        protected void InitializeTendonBarData(
            int numStrandsInTendon,
            int prestressingOrder,  
            double timeInstallation, 
            double inclinationXY, 
            double inclinationXZ,
            FatigueTypeOfPrestressingSteel fatigueTypeOfPrestressingSteel)
        { 
            // Unlike the setters, these assignments skip validation, so, for example, a strand
            // count of zero is kept as given.
            this.numStrandsInTendon = numStrandsInTendon;
            this.prestressingOrder = prestressingOrder;
            this.timeInstallation = timeInstallation;
            this.inclinationXY = inclinationXY;
            this.inclinationXZ = inclinationXZ;
            this.prestressReinforcementType = fatigueTypeOfPrestressingSteel;
        }
        /// <summary>
        /// This must run before any edit to InputPosX or InputPosY, because those setters
        /// dereference both fields.
        /// </summary>
        protected void InitializeInputPoint(double x, double y)
        {
            this.inputPosX = x;
            this.inputPosY = y;
        }

        protected void InitializeInputPointEnd(double x, double y)
        {
            this.inputPosXEnd = x;
            this.inputPosYEnd = y;
        }
        protected void InitializeInputPointType(int idCss, int idOpening, int inxVertex)
        {
            // A negative vertex index means no vertex was chosen, and the label becomes the
            // BeginPoint resource. Otherwise the 0-based index is shown 1-based; for example,
            // idOpening 3 with inxVertex 0 gives "{Opening} 3 / {Vertex} 1".
            if (inxVertex >= 0) {
                string componentStr = "";
                if (idOpening > 0)
                {
                    componentStr = string.Format("{0} {1} / ", Resources.Opening, idOpening);
                }
                else
                {
                    int indeComponenet = GetCssComponentIndex(idCss);
                    // A component prefix is added only when the section has more than one
                    // component. For example, with the component at index 1 and inxVertex 4, the
                    // label is "{Component} 2 / {Vertex} 5".
                    componentStr = (MoreComponentCss()) ? Resources.Component + " " + (indeComponenet + 1).ToString() + " / " : string.Empty;
                }
                this.InputPosType = componentStr + Resources.Vertex + " " + (inxVertex + 1).ToString();
            }
            else
            {
                this.InputPosType = Resources.BeginPoint;
            }
        }

        protected void InitializeInputPointTypeEnd(int idCss, int idOpening, int inxVertex)
        {
            // This mirrors InitializeInputPointType for the end point and also falls back to
            // BeginPoint for a negative index.
            if (inxVertex >= 0) {
                string componentStr = "";
                if (idOpening > 0)
                {
                    componentStr = string.Format("{0} {1} / ", Resources.Opening, idOpening);
                }
                else
                {
                    int indeComponenet = GetCssComponentIndex(idCss);
                    componentStr = (MoreComponentCss()) ? Resources.Component + " " + (indeComponenet + 1).ToString() + " / " : string.Empty;
                }
                this.InputPosTypeEnd = componentStr + Resources.Vertex + " " + (inxVertex + 1).ToString();
            }
            else
            {
                this.InputPosTypeEnd = Resources.BeginPoint;
            }
        }

        protected void InitializeCovers(double edge, double left, double right)
        {
            this.edgeCover = edge;
            this.leftCover = left;
            this.rightCover = right;
        }

        protected void InitializeUniformLayer(double diameter, int numberOfBars, IMaterial material)
        {
            this.diameter = diameter;
            this.numberOfBars = numberOfBars;
            // A null material keeps the current one. asLayer is computed last, so it reflects both
            // the new diameter and the new count.
            if (material != null)
            {
                this.material = material;
            }
            this.asLayer = GetAsLayer();
        }

        protected void InitializeTendonDuct(double diameter)
        {
            diameterDuct = diameter;
            // Every duct bar is given the new diameter directly, so TendonDuctLayer must be set
            // before this is called.
            foreach (var item in this.TendonDuctLayer.Bars)
            {
                item.SetBarDiameter(diameter);
            }
        }

        protected void InitializeTendonDuctMaterial(MaterialDuct material)
        {
            materialDuct = material;
        }

        protected void RefreshBars()
        {
            // The view is re-queried so that bound grids show changed bar data without replacing
            // the collection.
            if (Bars != null)
            {
                Bars.Refresh();
            }
        }

        /// <summary>
        /// Returns if cssComponents more than one
        /// </summary>
        /// <returns></returns>
        private bool MoreComponentCss()
        {
            // Each link in the chain is checked for null, so a missing section or cross-section
            // yields false and the label gets no component prefix.
            return (ReinfSection != null && ReinfSection.CrossSection != null && ReinfSection.CrossSection.Components.Items.Count > 1);
        }

        /// <summary>
        /// Gets index of the CssComponent in CrossSection
        /// </summary>
        /// <param name="IdComponent"></param>
        /// <returns></returns>
        private int GetCssComponentIndex(int IdComponent)
        {
            // An Id that is not found returns 0, the same as the first component, so its label
            // reads as component 1.
            if (ReinfSection != null && ReinfSection.CrossSection != null)
            {
                var item = ReinfSection.CrossSection.Components.Items.FirstOrDefault(c => c.Id == IdComponent);
                if (item != null)
                {
                    return ReinfSection.CrossSection.Components.Items.IndexOf(item);
                }
            }

            return 0;
        }

        /// <summary>
        /// Several hooks return the value that is stored: UpdateDiameter, UpdateDiameterDuct,
        /// SetNumberOfBarsInLayer and the three Set*CoverLayer hooks. The setters keep that return
        /// value, not the raw input.
        /// </summary>
        protected abstract void SetMaterialInLayer(GALVENO.StructModel.Libraries.Material.IMatPrestressSteel newMaterial);
        protected abstract int SetNumberOfBarsInLayer(int newNumber);
        protected abstract void SetBarPosition(double x, double y);
        protected abstract void SetEndBarPosition(double x, double y);
        protected abstract void SetInputBarPosition(double x, double y);
        protected abstract void SetEndInputBarPosition(double x, double y);
        protected abstract void Initialize(IReinfBarsGroupBase data, int id);
        protected abstract double UpdateDiameter(double value);
        protected abstract double UpdateDiameterDuct(double value);
        protected abstract void UpdatePrestressReinforcementType(FatigueTypeOfPrestressingSteel value);
        protected abstract void UpdateMaterialDuct(MaterialDuct value);
        protected abstract void UpdateTimeInstallation(double value);
        protected abstract void UpdateInclinationXZ(double value);
        protected abstract void UpdateInclinationXY(double value);
        protected abstract void UpdatePrestressingOrder(int value);
        protected abstract void UpdateNumStrandsInTendon(int value);
        protected abstract double GetAsLayer();
        protected abstract string GetTypeOfPrestressing();
        protected abstract double SetEdgeCoverLayer(double value);
        protected abstract double SetLeftCoverLayer(double value);
        protected abstract double SetRightCoverLayer(double value);


        #region Fields

        private double diameter;
        private double diameterDuct;
        private IMaterial material;
        private MaterialDuct materialDuct;

        /// <summary>
        /// Centre X
        /// </summary>
        private double? centreX;

        /// <summary>
        /// Centre Y
        /// </summary>
        private double? centreY;

        /// <summary>
        /// Centre End X
        /// </summary>
        private double? centreXEnd;

        /// <summary>
        /// Centre End Y
        /// </summary>
        private double? centreYEnd;

        private ICollectionView bars;
        private double asLayer;
        /// <summary>
        /// This field is nullable. The NumberOfBars setter reads value.Value only after the
        /// inequality check, so assigning null while a count is set throws.
        /// </summary>
        private int? numberOfBars;
        private double timeInstallation;
        private double? inputPosX;
        private double? inputPosY;
        private double? inputPosXEnd;
        private double? inputPosYEnd;
        private double? edgeCover;
        private double? leftCover;
        private double? rightCover;
        private double inclinationXZ;
        private double inclinationXY;
        private int numStrandsInTendon;
        private int prestressingOrder;
        /// <summary>
        /// fromTD is set only in the constructor and is exposed only through IsReadOnly.
        /// </summary>
        private bool fromTD;
        private FatigueTypeOfPrestressingSteel prestressReinforcementType;
        #endregion
    }
}

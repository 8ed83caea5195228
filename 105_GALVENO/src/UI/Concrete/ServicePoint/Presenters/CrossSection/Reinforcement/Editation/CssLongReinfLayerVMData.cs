/*
 * Wraps one longitudinal reinforcement layer of a reinforced section as a bindable row for an
 * editing grid. Each setter checks that the value changed and fits the layer kind. It writes the
 * value into the wrapped layer and often raises one of the layer's change events. It then reads
 * back the value the layer accepted, recomputes the layer area and refreshes the bar view before
 * raising PropertyChanged. The constructor calls Initialize, which uses GetLayerType to pick an
 * initializer that fills the backing fields directly, with no setter side effects. GetLayerType
 * also drives IsCellAvailable, ChangeBarNumber and ChangeBarDistance, so they all see the same
 * classification.
 */
using System.ComponentModel;
using System.Linq;
using CI.Common;
using CI.Common.UnitConverters;
using CI.DataModel;
using static GALVENO.Extension;
using CI.Geometry2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using System.Windows;
using System;
using System.Windows.Data;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation
{
    public partial class CssLongReinfLayerVMData : NotifyPropertyChangedImpl
    {
        #region fields
        /// <summary>
        /// The wrapped layer. It is assigned once in Initialize, and its runtime type and
        /// TypeInputPosition decide which branch of almost every setter runs.
        /// </summary>
        private IReinfBarsGroupBase data;
        /// <summary>
        /// Cached copy of data.NumberOfBars. The NumberOfBars setter refreshes it from the layer
        /// after a write, so it shows the count the layer accepted rather than the requested one.
        /// </summary>
        private int? numberOfBars;
        /// <summary>
        /// Count of bars across the slab width. The NumberOfBarsSlab setter turns it into a spacing
        /// through SlabWidth, and the BarsDistance setter writes it back from the layer's
        /// NumBarsSlab.
        /// </summary>
        private double? numberOfBarsSlab;
        /// <summary>
        /// Cached bar diameter, used by GetAsLayer for uniform and slab layers and as the lower
        /// bound d/2 for the first bar edge distance.
        /// </summary>
        private double diameter;
        private double angleLayer;
        private IMaterial material;
        /// <summary>
        /// Only a bindable flag; no code here passes it to the layer.
        /// </summary>
        private bool isMaterialEnable;
        /// <summary>
        /// Begin and end bar centres shown in the grid; for a layer between two points these are
        /// the definition points themselves, for other layers the resulting bar positions.
        /// </summary>
        private double? centreX;
        private double? centreY;
        private double? centreXEnd;
        private double? centreYEnd;
        /// <summary>
        /// Default collection view over data.Bars. It is fetched again after writes that may
        /// rebuild the bar list, so the grid binds to the current list; it stays null for single
        /// bars.
        /// </summary>
        private ICollectionView bars;
        private double? barsDistance;
        /// <summary>
        /// Total steel area of the layer, recomputed by GetAsLayer after every change that can
        /// alter diameters or bar counts.
        /// </summary>
        private double asLayer;
        /// <summary>
        /// Display text built by ConvertCoverType; it is not written back to the layer.
        /// </summary>
        private string coverType;
        private double? coverLayer;
        /// <summary>
        /// Distance of the first slab bar from the edge, kept at least d/2 by the FirstBarEdgeDist
        /// and AfterDiameterChange rules.
        /// </summary>
        private double? firstBarEdgeDist;
        /// <summary>
        /// Mode that decides whether the first bar edge distance follows the spacing, the diameter
        /// or the user's setting.
        /// </summary>
        private TypeFirstBarEdgeDist typeFirstBarEdgeDist;
        /// <summary>
        /// Input point typed by the user, which may be an offset from a section vertex; the Centre
        /// fields hold the point it resolves to.
        /// </summary>
        private double? inputPosX;
        private double? inputPosY;
        private double? inputPosXEnd;
        private double? inputPosYEnd;
        /// <summary>
        /// Edge, left and right covers of a layer placed on a section edge with cover; they are
        /// only pushed to the layer for the two edge-with-cover position types.
        /// </summary>
        private double? edgeCover;
        private double? leftCover;
        private double? rightCover;
        /// <summary>
        /// User spacing for bars placed along a stirrup edge near its begin point.
        /// </summary>
        private double? distBetweenBars;
        private BarDistanceType barsDistanceType;
        /// <summary>
        /// Distance value for bars placed along a stirrup edge at a distance.
        /// </summary>
        private double? lastBarDistance;
        /// <summary>
        /// Number of bars per wave and cover of a layer on a trapezoidal sheet edge.
        /// </summary>
        private int numBarsInWave;
        private double waveLayerCover;
        /// <summary>
        /// Texts of up to five sub-layers of a non-uniform layer; LayerSettingN is stored at list
        /// index N-1 by SetLayerSetting.
        /// </summary>
        private string layerSetting1;
        private string layerSetting2;
        private string layerSetting3;
        private string layerSetting4;
        private string layerSetting5;
        /// <summary>
        /// Distance mode and user value between sub-layers of a non-uniform layer; the distance is
        /// only shown in AbsolutePos mode.
        /// </summary>
        private BarDistanceType typeLayerDistance;
        private double? distanceBetweenLayers;

        /// <summary>
        /// Bent-up bar values. The setters apply them to the first bar of the layer only.
        /// </summary>
        private bool bentUpBar;
        private double? inclXZ;
        private double? inclYZ;
        private double? bentUpDist;

        /// <summary>
        /// Fatigue reinforcement type and mandrel diameter, also applied to the first bar only; the
        /// mandrel diameter is shown only for Tensile bars.
        /// </summary>
        private FatigueTypeOfReinforcement reinforcementType;
        private int? mandrelDiamater;
        /// <summary>
        /// Section that owns the layer, used for component labels, the slab width and the bar count
        /// across it, and for UpdateBarsPositions on single bars.
        /// </summary>
        private IReinforcedSection reinfSection;
        private ReinforcementAttribute reinfLayerAttribute;
        /// <summary>
        /// Rotation of the local system. Only InitalizeUniformSlabInclCover reads it, to choose
        /// between "-z"/"+z" and the Lower/Upper labels.
        /// </summary>
        private double lcsRotation;
        #endregion

        #region constructors
        /// <summary>
        /// Stores the section and rotation before Initialize runs, because the initializers read
        /// them to build component labels and surface labels. The slab initializers overwrite the
        /// edge distance mode from the layer afterwards.
        /// </summary>
        public CssLongReinfLayerVMData(IReinfBarsGroupBase data, int id, IReinforcedSection reinfSect, 
            IMprlItemToProjectControl mprlControler, double lcsRotation)
        {
            this.reinfSection = reinfSect;
            this.TypeFirstBarEdgeDist = TypeFirstBarEdgeDist.FromBarsDistance;
            this.MprlControler = mprlControler;
            this.lcsRotation = lcsRotation;
            this.Initialize(data, id);
        }
        #endregion

        #region properties
        public IMprlItemToProjectControl MprlControler { get; private set; }

        public int Id { get; private set; }

        /// <summary>
        /// Computed on each read rather than cached, so it follows changes of
        /// data.TypeInputPosition, such as MoveRowEnds replacing an in-line position with a
        /// between-two-points one.
        /// </summary>
        public ReinfLayerType Type
        {
            get { return GetLayerType(); }
        }

        /// <summary>
        /// Only kinds for which ChangeBarNumber returns true accept a new count, and only uniform
        /// layers that are not slabs or all-corners layers (CanChangeNumBars) write it. In every
        /// accepted case the cache is reloaded from the layer.
        /// </summary>
        public int? NumberOfBars
        {
            get
            {
                return numberOfBars;
            }
            set
            {
                // Other setters assign data.NumberOfBars here to resync after the layer changed.
                // When the cache already matches, the whole block is skipped.
                if (numberOfBars != value && ChangeBarNumber())
                {
                    if (CanChangeNumBars())
                    {
                        // Counts below one are raised to one; for example, 0 or -3 becomes 1.
                        data.NumberOfBars = Math.Max(value.Value, 1);
                        // Changing the count can rebuild the bar list, so the default view is
                        // fetched again from the new data.Bars.
                        bars = CollectionViewSource.GetDefaultView(data.Bars);    
                    }
                    // For kinds that pass ChangeBarNumber but not CanChangeNumBars, the requested
                    // value is dropped and the layer's own count is shown again.
                    numberOfBars = data.NumberOfBars;
                    AsLayer = GetAsLayer();
                    RefreshBars();
                    OnPropertyChanged("NumberOfBars");
                }
            }
        }

        /// <summary>
        /// The allowed range is 0.01 to 1000 bars across the slab width.
        /// </summary>
        [UnitAttribute((UnitConverterType)13)]
        [LimitingValues(0.01, 1000)]
        public double? NumberOfBarsSlab
        {
            get
            {
                return numberOfBarsSlab;
            }
            set
            {
                // Only a positive value that differs from the current one is accepted. The spacing
                // is derived from it, and the BarsDistance setter then updates the layer.
                if (!numberOfBarsSlab.Value.IsEqual(value.Value) && value.Value.IsGreater(0))
                {
                    numberOfBarsSlab = value;
                    double slabWidth = this.SlabWidth();
                    // Spacing equals slab width divided by bar count; a slab 2.0 wide with 8 bars
                    // gives 0.25. SlabWidth returns 1 when the first component is not a rectangle,
                    // so the count is then per unit width.
                    this.BarsDistance = numberOfBarsSlab == null ? (double?)null : slabWidth / numberOfBarsSlab.Value;
                    OnPropertyChanged("NumberOfBarsSlab");
                }
            }
        }

        public double? BarsDistance
        {
            get
            {
                return barsDistance;
            }
            set
            {
                // Four conditions must hold: the value changed, it is non-zero, the kind allows a
                // spacing change, and the layer is a uniform slab. Stirrup and trapezoid kinds
                // pass ChangeBarDistance but are written only when they are also slab layers.
                if (barsDistance != value && !value.Value.IsZero() && ChangeBarDistance() && data is IReinfBarsGroupUniformSlab)
                {
                    (data as IReinfBarsGroupUniformSlab).BarsDistance = value.Value;
                    bars = CollectionViewSource.GetDefaultView(data.Bars);
                    // Reads the spacing back from the layer, so any adjustment the layer made to
                    // the value is what the grid shows.
                    barsDistance = (data as IReinfBarsGroupUniformSlab).BarsDistance;
                    AsLayer = GetAsLayer();
                    RefreshBars();
                    OnPropertyChanged("BarsDistance");
                    // For two-way slabs and slabs with cover, the bar count and first bar edge
                    // distance depend on the spacing, so both are resynchronized here.
                    if (GetLayerType() == ReinfLayerType.TwoWaySlab || GetLayerType() == ReinfLayerType.UniformSlabInclCover)
                    {
                        // Re-enters the NumberOfBarsSlab setter. It stops at once when the layer
                        // reports the count already cached; otherwise it derives the spacing again
                        // from the slab width.
                        NumberOfBarsSlab = (data as IReinfBarsGroupUniformSlab).NumBarsSlab;
                        // The first bar must stay inside one spacing. With spacing 0.2 and
                        // diameter 0.016 the limit is 0.192, so a larger value, or any value in
                        // FromBarsDistance mode, is reset to that limit before the
                        // FirstBarEdgeDist setter applies its own mode rules.
                        if (TypeFirstBarEdgeDist == TypeFirstBarEdgeDist.FromBarsDistance || FirstBarEdgeDist.Value.IsGreater(barsDistance.Value - Diameter / 2, 0.001))
                        {
                            FirstBarEdgeDist = barsDistance - diameter / 2;
                        }
                        else if (TypeFirstBarEdgeDist == TypeFirstBarEdgeDist.FromDiameter)
                        {
                            // In FromDiameter mode the first bar touches the edge, for example
                            // 0.008 for a 0.016 bar; the setter ignores this when the value is
                            // unchanged.
                            FirstBarEdgeDist = Diameter / 2;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Values below 0.001 are ignored by the setter, the same floor as the attribute's lower
        /// limit.
        /// </summary>
        [LimitingValues(0.001, 0.1)]
        public double Diameter
        {
            get
            {
                return diameter;
            }
            set
            {
                if (diameter != value && value.IsGreaterOrEqual(0.001))
                {
                    // Uniform layers take the diameter for all bars and single bars on their only
                    // bar. Either way the cache is read back from the layer, and other kinds keep
                    // their cached value before the shared follow-up runs.
                    if (data is IReinfBarsGroupUniform)
                    {
                        var layerUniform = data as IReinfBarsGroupUniform;
                        layerUniform.BarsDiameter = value;
                        diameter = layerUniform.BarsDiameter;
                    }
                    else if (data is ReinfBarsGroupSingle)
                    {
                        var layerSingle = data as ReinfBarsGroupSingle;
                        IReinfBarBase bar = layerSingle.Bars[0];
                        bar.Diameter = value;
                        diameter = bar.Diameter;
                    }
                    // Runs after every accepted change, because the first bar edge distance, the
                    // bar count and the area all depend on the diameter.
                    AfterDiameterChange();
                }
            }
        }

        /// <summary>
        /// Returns whatever SetBarDiameterMultiChange reports. It returns false when the value is
        /// unchanged, below 0.001, or when the layer is neither a single bar nor a uniform layer.
        /// </summary>
        public bool SetDiameter(double value)
        {
            if (this.diameter != value && value.IsGreaterOrEqual(0.001))
            {
                bool res = false;
                // For a single bar the requested value goes into the cache before the call, and
                // only the Diameter notification is raised; AfterDiameterChange is not run in this
                // branch.
                if (data is ReinfBarsGroupSingle)
                {
                    var layerSingle = data as ReinfBarsGroupSingle;
                    this.diameter = value;
                    res = layerSingle.Bars[0].SetBarDiameterMultiChange(this.diameter);
                    OnPropertyChanged("Diameter");
                }
                else if (data is IReinfBarsGroupUniform)
                {
                    var layerUniform = data as IReinfBarsGroupUniform;
                    // For uniform layers the diameter actually stored by the layer is cached, and
                    // the full follow-up of AfterDiameterChange runs.
                    res = layerUniform.SetBarDiameterMultiChange(value);
                    diameter = layerUniform.BarsDiameter;
                    AfterDiameterChange();
                }

                return res;
            }
            return false;
        }

        /// <summary>
        /// Restores the first bar edge distance rules after a diameter change, resyncs the bar
        /// count, recomputes the area and notifies.
        /// </summary>
        private void AfterDiameterChange()
        {
            // In FromSetting mode a user distance smaller than the new radius is raised to it. For
            // example, a distance of 0.008 becomes 0.010 when the diameter grows to 0.020; larger
            // distances are kept.
            if (this.TypeFirstBarEdgeDist == TypeFirstBarEdgeDist.FromSetting && this.firstBarEdgeDist.Value.IsLesser(Diameter/2, 0.001))
            {
                this.FirstBarEdgeDist = Diameter / 2;
            }
            else if (TypeFirstBarEdgeDist == TypeFirstBarEdgeDist.FromDiameter)
            {
                // In FromDiameter mode the distance always follows the radius.
                FirstBarEdgeDist = Diameter / 2;
            }

            // A new diameter can make the layer fit a different number of bars, so the cached
            // count and the bar view are refreshed from the layer.
            if (this.NumberOfBars != this.data.NumberOfBars)
            {
                NumberOfBars = this.data.NumberOfBars;
                bars = CollectionViewSource.GetDefaultView(this.data.Bars);
                RefreshBars();
            }

            this.AsLayer = GetAsLayer();
            this.RefreshBars();            
            OnPropertyChanged("Diameter");
        }

        /// <summary>
        /// The angle is limited to -π..π. Only two-way slab layers store it; for other kinds it
        /// stays in this object.
        /// </summary>
        [UnitAttribute(UnitConverterType.Angle)]
        [LimitingValues(-Math.PI, Math.PI)]
        public double AngleLayer
        {
            get
            {
                return angleLayer;
            }
            set
            {
                if (!angleLayer.IsEqual(value))
                {
                    angleLayer = value;
                    if (GetLayerType() == ReinfLayerType.TwoWaySlab)
                    {
                        (data as IReinfBarsGroupUniformTwoWaySlab).LayerAngle = angleLayer;
                    }
                    OnPropertyChanged("AngleLayer");
                }
            }
        }

        public bool IsMaterialEnable
        {
            get
            {
                return isMaterialEnable;
            }
            set
            {
                if (value != isMaterialEnable)
                {
                    isMaterialEnable = value;
                    OnPropertyChanged("IsMaterialEnable");
                }
            }
        }

        /// <summary>
        /// The value is cast with as, so a material that is not IMatReinforcement reaches the layer
        /// as null. The final branch treats every other kind as a single bar and reads its first
        /// bar.
        /// </summary>
        public IMaterial Material
        {
            get
            {
                return material;
            }
            set
            {
                if (material != value)
                {
                    if (data is IReinfBarsGroupUniform)
                    {
                        var layerUniform = data as IReinfBarsGroupUniform;
                        layerUniform.BarsMaterial = value as IMatReinforcement;
                        // The cache is read back from the layer in each branch, so the grid shows
                        // the material the layer kept.
                        material = layerUniform.BarsMaterial;
                    }
                    else if (data is IReinfBarsGroupNonUniformByDiameter)
                    {
                        var layerNonUniform = data as IReinfBarsGroupNonUniformByDiameter;
                        layerNonUniform.BarsMaterial = value as IMatReinforcement;
                        material = layerNonUniform.BarsMaterial;
                    }
                    else
                    {
                        var layerSingle = data as ReinfBarsGroupSingle;
                        IReinfBarBase bar = layerSingle.Bars[0];
                        bar.Material = value as IMatReinforcement;
                        material = bar.Material;
                    }
                    this.RefreshBars();
                    OnPropertyChanged("Material");
                }
            }
        }

        /// <summary>
        /// Each kind handles the begin X differently; kinds matched by none of the branches ignore
        /// the value and raise no notification.
        /// </summary>
        public double? CentreX
        {
            get
            {
                return centreX;
            }
            set
            {
                if (centreX != value)
                {
                    if (data is ReinfBarsGroupSingle)
                    {
                        (data as ReinfBarsGroupSingle).SetBarPosition(value.Value, centreY.Value);
                        centreX = value.Value;
                        OnPropertyChanged("CentreX");
                    }
                    else if (data is ReinfBarsGroupUniform && (data as ReinfBarsGroupUniform).TypeInputPosition is BarTypePosLayerBetween2Points)
                    {
                        BarTypePosLayerBetween2Points pos = (data as ReinfBarsGroupUniform).TypeInputPosition as BarTypePosLayerBetween2Points;
                        // Moves only the X of the begin point and keeps its Y. The layer then
                        // rebuilds its bars, so the count and view are refreshed afterwards.
                        pos.SetBeginPoint(new Point(value.Value, pos.BegPoint.Y));
                        (data as ReinfBarsGroupUniform).AddChangeInpPosDataEvent();
                        centreX = value.Value;
                        this.NumberOfBars = data.NumberOfBars;
                        bars = CollectionViewSource.GetDefaultView(data.Bars);
                        this.RefreshBars();
                        OnPropertyChanged("CentreX");
                    }
                    else if (data is ReinfBarsGroupUniform && (data as ReinfBarsGroupUniform).TypeInputPosition is BarTypePosLayerInLine)
                    {
                        // For an in-line layer only the cached value changes; its geometry is
                        // edited through InputPosX/InputPosY, which then assign the resolved point
                        // here.
                        centreX = value.Value;
                        bars = CollectionViewSource.GetDefaultView(data.Bars);
                        this.RefreshBars();
                        OnPropertyChanged("CentreX");
                    }
                    
                }
            }
        }

        /// <summary>
        /// Mirrors CentreX for the Y coordinate of the begin point, with the same three branches.
        /// </summary>
        public double? CentreY
        {
            get
            {
                return centreY;
            }
            set
            {
                if (centreY != value)
                {
                    if (data is ReinfBarsGroupSingle)
                    {
                        (data as ReinfBarsGroupSingle).SetBarPosition(centreX.Value, value.Value);
                        centreY = value.Value;
                        OnPropertyChanged("CentreY");
                    }
                    else if (data is ReinfBarsGroupUniform && (data as ReinfBarsGroupUniform).TypeInputPosition is BarTypePosLayerBetween2Points)
                    {
                        BarTypePosLayerBetween2Points pos = (data as ReinfBarsGroupUniform).TypeInputPosition as BarTypePosLayerBetween2Points;
                        pos.SetBeginPoint(new Point(pos.BegPoint.X, value.Value));
                        (data as ReinfBarsGroupUniform).AddChangeInpPosDataEvent();
                        centreY = value.Value;
                        this.NumberOfBars = data.NumberOfBars;
                        bars = CollectionViewSource.GetDefaultView(data.Bars);
                        this.RefreshBars();                        
                        OnPropertyChanged("CentreY");                        
                    }
                    else if (data is ReinfBarsGroupUniform && (data as ReinfBarsGroupUniform).TypeInputPosition is BarTypePosLayerInLine)
                    {
                        centreY = value.Value;
                        bars = CollectionViewSource.GetDefaultView(data.Bars);
                        this.RefreshBars();
                        OnPropertyChanged("CentreY");
                    }
                }
            }
        }

        /// <summary>
        /// Only uniform layers have an end point. A layer between two points moves its end point;
        /// an in-line layer only updates the cached value, as in CentreX.
        /// </summary>
        public double? CentreXEnd
        {
            get
            {
                return centreXEnd;
            }
            set
            {
                if (centreXEnd != value)
                {
                    if (data is ReinfBarsGroupUniform && (data as ReinfBarsGroupUniform).TypeInputPosition is BarTypePosLayerBetween2Points)
                    {
                        BarTypePosLayerBetween2Points pos = (data as ReinfBarsGroupUniform).TypeInputPosition as BarTypePosLayerBetween2Points;
                        pos.SetEndPoint(new Point(value.Value, pos.EndPoint.Y));
                        (data as ReinfBarsGroupUniform).AddChangeInpPosDataEvent();
                        centreXEnd = value.Value;
                        this.NumberOfBars = data.NumberOfBars;
                        bars = CollectionViewSource.GetDefaultView(data.Bars);
                        this.RefreshBars();
                        OnPropertyChanged("CentreXEnd");

                    }
                    else if (data is ReinfBarsGroupUniform && (data as ReinfBarsGroupUniform).TypeInputPosition is BarTypePosLayerInLine)
                    {
                        centreXEnd = value.Value;
                        bars = CollectionViewSource.GetDefaultView(data.Bars);
                        this.RefreshBars();
                        OnPropertyChanged("CentreXEnd");
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors CentreXEnd for the Y coordinate of the end point.
        /// </summary>
        public double? CentreYEnd
        {
            get
            {
                return centreYEnd;
            }
            set
            {
                if (centreYEnd != value)
                {
                    
                    if (data is ReinfBarsGroupUniform && (data as ReinfBarsGroupUniform).TypeInputPosition is BarTypePosLayerBetween2Points)
                    {
                        BarTypePosLayerBetween2Points pos = (data as ReinfBarsGroupUniform).TypeInputPosition as BarTypePosLayerBetween2Points;
                        pos.SetEndPoint(new Point(pos.EndPoint.X, value.Value));
                        (data as ReinfBarsGroupUniform).AddChangeInpPosDataEvent();
                        centreYEnd = value.Value;
                        this.NumberOfBars = data.NumberOfBars;
                        bars = CollectionViewSource.GetDefaultView(data.Bars);
                        this.RefreshBars();
                        OnPropertyChanged("CentreYEnd");
                    }
                    else if (data is ReinfBarsGroupUniform && (data as ReinfBarsGroupUniform).TypeInputPosition is BarTypePosLayerInLine)
                    {
                        centreYEnd = value.Value;
                        bars = CollectionViewSource.GetDefaultView(data.Bars);
                        this.RefreshBars();
                        OnPropertyChanged("CentreYEnd");
                    }
                }
            }
        }

        /// <summary>
        /// Has no change check, so each assignment raises AsLayer even when the area is unchanged.
        /// </summary>
        public double AsLayer
        {
            get
            {
                return asLayer;
            }
            set
            {
                asLayer = value;
                OnPropertyChanged("AsLayer");
            }
        }

        /// <summary>
        /// Has no change notification; the text is set by the two-way slab initializer.
        /// </summary>
        public string CoverType
        {
            get
            {
                return coverType;
            }
            set
            {
                coverType = value;
            }
        }

        /// <summary>
        /// The cover is accepted as 0 to 1000 length units.
        /// </summary>
        [UnitAttribute(UnitConverterType.Length)]
        [LimitingValues(0, 1000)]
        public double? CoverLayer
        {
            get
            {
                return coverLayer;
            }
            set
            {
                if (!coverLayer.Value.IsEqual(value.Value))
                {
                    coverLayer = value;
                    // Only two-way slabs and slabs with bar cover on a section edge pass the cover
                    // to the layer; other kinds keep it only here.
                    if (GetLayerType() == ReinfLayerType.TwoWaySlab || GetLayerType() == ReinfLayerType.UniformSlabInclCover)
                    {
                        if (data.TypeInputPosition is BarTypePosLayerOnCssEdge)
                        {
                            (data.TypeInputPosition as BarTypePosLayerOnCssEdge).LayerEdgeCover.InpValue = coverLayer.Value;
                            (data as ReinfBarsGroupUniform).AddChangeLayerCoverDataEvent();
                            // Reads the cover back after the layer handled its cover change event,
                            // so a value the layer adjusted is shown.
                            coverLayer = (data.TypeInputPosition as BarTypePosLayerOnCssEdge).LayerEdgeCover.InpValue;
                        }
                    }
                    OnPropertyChanged("CoverLayer");
                }
            }
        }

        public string SurfaceType { get; set; }

        /// <summary>
        /// Writes straight into the layer as a two-way slab and raises no PropertyChanged.
        /// </summary>
        public ReinforcementAttribute ReinfLayerAttribute
        {
            get
            {
                return reinfLayerAttribute;
            }

            set
            {
                if (value != this.reinfLayerAttribute)
                {
                    this.reinfLayerAttribute = value;
                    (data as IReinfBarsGroupUniformTwoWaySlab).ReinfLayerAttribute = value;
                }
            }
        }

        /// <summary>
        /// Null for single bars, whose initializer never creates a view; RefreshBars checks for
        /// that.
        /// </summary>
        public ICollectionView Bars
        {
            get
            {
                return bars; ;
            }
        }

        /// <summary>
        /// The distance is limited to 0 to 1000 length units, and the setter also rejects anything
        /// below half the diameter.
        /// </summary>
        [UnitAttribute(UnitConverterType.Length)]
        [LimitingValues(0, 1000)]
        public double? FirstBarEdgeDist
        {
            get
            {
                return firstBarEdgeDist;
            }
            set
            {
                // A value below d/2 is dropped entirely rather than clamped; for example, 0.005
                // with a 0.016 bar leaves the old value in place.
                if (!firstBarEdgeDist.Value.IsEqual(value.Value) && value.Value.IsGreaterOrEqual(this.Diameter/2))
                {
                    firstBarEdgeDist = value;
                    // Only slab kinds on a section edge apply the rules below and store the result
                    // in the layer; other kinds just cache the accepted value.
                    if (GetLayerType() == ReinfLayerType.TwoWaySlab || GetLayerType() == ReinfLayerType.UniformSlabInclCover)
                    {
                        if (data.TypeInputPosition is BarTypePosLayerOnCssEdge)
                        {
                            // The value is clamped between d/2 and spacing − d/2, for example to
                            // 0.008..0.192 for a 0.016 bar at spacing 0.2.
                            firstBarEdgeDist = Math.Max(value.Value, this.Diameter / 2);
                            //upper bound
                            this.firstBarEdgeDist = Math.Min(firstBarEdgeDist.Value, this.BarsDistance.Value - this.Diameter / 2);

                            // In FromBarsDistance mode the user value is replaced so that the bars
                            // sit centred in the slab width.
                            if (typeFirstBarEdgeDist == TypeFirstBarEdgeDist.FromBarsDistance)
                            {
                                this.firstBarEdgeDist = BarsDistance / 2;
                                if (BarsDistance != null)
                                {
                                    // Gaps are the bars that fit the width minus one. With width
                                    // 1.0 and spacing 0.15, GetNumBar gives 6 bars and 5 gaps, and
                                    // the row is 0.75 long. The remaining 0.25 is split so the
                                    // first bar sits 0.125 from the edge; when the row is not
                                    // shorter than the width, half the spacing is kept.
                                    double wid = GetNumBar(BarsDistance.Value) - 1;
                                    double len = wid * BarsDistance.Value;
                                    double slabWidth = this.SlabWidth();
                                    if (len.IsLesser(slabWidth))
                                    {
                                        firstBarEdgeDist = (slabWidth - len) / 2;
                                    }
                                }

                            }
                            else if (typeFirstBarEdgeDist == TypeFirstBarEdgeDist.FromDiameter)
                            {
                                // In FromDiameter mode the bar touches the edge, whatever value
                                // was entered.
                                firstBarEdgeDist = Diameter/2;
                            }

                            (data as IReinfBarsGroupUniformSlab).FirstBarEdgeDist = FirstBarEdgeDist.Value;
                            (data as ReinfBarsGroupUniform).AddChangeInpPosDataEvent();
                        }
                    }
                    this.RefreshBars();
                    OnPropertyChanged("FirstBarEdgeDist");
                }
            }
        }

        /// <summary>
        /// Changing the mode resets the distance to a starting value; the FirstBarEdgeDist setter
        /// then applies the rules of the new mode.
        /// </summary>
        public TypeFirstBarEdgeDist TypeFirstBarEdgeDist
        {
            get
            {
                return typeFirstBarEdgeDist;
            }
            set
            {
                if (typeFirstBarEdgeDist != value)
                {
                    // Written into the layer as a uniform slab, so the mode must be set only on
                    // slab layers.
                    typeFirstBarEdgeDist = value;
                    (data as IReinfBarsGroupUniformSlab).TypeFirstBarEdgeDist = typeFirstBarEdgeDist;
                    if (typeFirstBarEdgeDist == TypeFirstBarEdgeDist.FromDiameter)
                    {
                        this.FirstBarEdgeDist = Diameter/2;
                    }
                    else
                    {
                       // FromSetting and FromBarsDistance both start from half the spacing; in
                       // FromBarsDistance mode the setter then centres the row.
                       this.FirstBarEdgeDist = BarsDistance / 2;
                    }
                    this.RefreshBars();
                    OnPropertyChanged("TypeFirstBarEdgeDist");
                }
            }
        }

        public int CssComponentId { get; set; }

        public int ComponentEdgeIndex { get; set; }

        /// <summary>
        /// The cache takes the new value for any layer. Only the two edge-with-cover position types
        /// receive it and raise notifications.
        /// </summary>
        public double? EdgeCover
        {
            get
            {
                return edgeCover;
            }
            set
            {
                if (edgeCover != value)
                {
                    edgeCover = value;  
                    // Both position types store the cover. After the change event the layer may
                    // fit a different number of bars, so the count, area and view are refreshed.
                    if(data.TypeInputPosition is BarTypePosLayerOnCssEdgeInclCover || data.TypeInputPosition is BarTypePosLayerOnPureCssEdgeInclCover)
                    {
                        if (data.TypeInputPosition is BarTypePosLayerOnPureCssEdgeInclCover)
                        {
                            (data.TypeInputPosition as BarTypePosLayerOnPureCssEdgeInclCover).EdgeCover = value.Value;
                        }
                        else
                        {
                            (data.TypeInputPosition as BarTypePosLayerOnCssEdgeInclCover).EdgeCover = value.Value;
                        }
                        (data as ReinfBarsGroupUniformBase).AddChangeInpPosDataEvent();
                        this.NumberOfBars = data.NumberOfBars;
                        this.AsLayer = GetAsLayer();
                        this.RefreshBars();
                        OnPropertyChanged("EdgeCover");
                    }     
                }
            }
        }

        /// <summary>
        /// Same pattern as EdgeCover, for the cover at the left end of the edge.
        /// </summary>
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
                    leftCover = value;
                    if (data.TypeInputPosition is BarTypePosLayerOnCssEdgeInclCover || data.TypeInputPosition is BarTypePosLayerOnPureCssEdgeInclCover)
                    {
                        if (data.TypeInputPosition is BarTypePosLayerOnPureCssEdgeInclCover)
                        {
                            (data.TypeInputPosition as BarTypePosLayerOnPureCssEdgeInclCover).LeftCover = value.Value;
                        }
                        else
                        {
                            (data.TypeInputPosition as BarTypePosLayerOnCssEdgeInclCover).LeftCover = value.Value;
                        }
                        (data as ReinfBarsGroupUniformBase).AddChangeInpPosDataEvent();
                        this.NumberOfBars = data.NumberOfBars;
                        this.AsLayer = GetAsLayer();
                        this.RefreshBars();                        
                        OnPropertyChanged("LeftCover");
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as EdgeCover, for the cover at the right end of the edge.
        /// </summary>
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
                    rightCover = value;
                    if (data.TypeInputPosition is BarTypePosLayerOnCssEdgeInclCover || data.TypeInputPosition is BarTypePosLayerOnPureCssEdgeInclCover)
                    {
                        if (data.TypeInputPosition is BarTypePosLayerOnPureCssEdgeInclCover)
                        {
                            (data.TypeInputPosition as BarTypePosLayerOnPureCssEdgeInclCover).RightCover = value.Value;
                        }
                        else
                        {
                            (data.TypeInputPosition as BarTypePosLayerOnCssEdgeInclCover).RightCover = value.Value;
                        }
                        (data as ReinfBarsGroupUniformBase).AddChangeInpPosDataEvent();
                        this.NumberOfBars = data.NumberOfBars;
                        this.AsLayer = GetAsLayer();
                        this.RefreshBars();
                        OnPropertyChanged("RightCover");
                    }
                }
            }
        }

        /// <summary>
        /// Only positive values on a stirrup edge positioned near its begin point are accepted. The
        /// cache is read back from the layer, and the count follows the new spacing.
        /// </summary>
        public double? DistBetweenBars
        {
            get
            {
                return distBetweenBars;
            }
            set
            {
                if (distBetweenBars != value && value.Value.IsGreater(0) && data.TypeInputPosition is BarTypePosLayerOnStirrupEdgeNearBegPoint)
                {
                    (data.TypeInputPosition as BarTypePosLayerOnStirrupEdgeNearBegPoint).UserBarDistance = value.Value;
                    (data as ReinfBarsGroupUniformBase).AddChangeInpPosDataEvent();
                    distBetweenBars = (data.TypeInputPosition as BarTypePosLayerOnStirrupEdgeNearBegPoint).UserBarDistance;
                    this.NumberOfBars = data.NumberOfBars;
                    this.AsLayer = GetAsLayer();
                    this.RefreshBars();                    
                    OnPropertyChanged("DistBetweenBars");
                }
            }
        }

        /// <summary>
        /// Casts the position unconditionally, so it applies only to stirrup edge layers positioned
        /// near the begin point.
        /// </summary>
        public BarDistanceType BarsDistanceType
        {
            get
            {
                return barsDistanceType;
            }
            set
            {
                if (value == barsDistanceType)
                {
                    return;
                }
                barsDistanceType = value;
                (data.TypeInputPosition as BarTypePosLayerOnStirrupEdgeNearBegPoint).BarDistanceType = value;
                (data as ReinfBarsGroupUniformBase).AddChangeInpPosDataEvent();
                // In DefaultPos mode the layer supplies the spacing itself, so its value replaces
                // the shown distance; IsCellAvailable then locks that cell.
                if ((data.TypeInputPosition as BarTypePosLayerOnStirrupEdgeNearBegPoint).BarDistanceType == BarDistanceType.DefaultPos)
                {
                    distBetweenBars = (data.TypeInputPosition as BarTypePosLayerOnStirrupEdgeNearBegPoint).UserBarDistance;
                    OnPropertyChanged("DistBetweenBars");
                }
                this.NumberOfBars = data.NumberOfBars;
                this.AsLayer = GetAsLayer();
                this.RefreshBars();                
                OnPropertyChanged("BarsDistanceType");  
            }
        }

        /// <summary>
        /// Only positive values on a stirrup edge positioned at a distance are accepted. The value
        /// is read back, then the count, area and view follow.
        /// </summary>
        public double? LastBarDistance
        {
            get
            {
                return lastBarDistance;
            }
            set
            {
                if (lastBarDistance != value && value.Value.IsGreater(0) && data.TypeInputPosition is BarTypePosLayerOnStirrupEdgeInDistance)
                {
                    (data.TypeInputPosition as BarTypePosLayerOnStirrupEdgeInDistance).DistanceFromBar = value.Value;
                    (data as ReinfBarsGroupUniformBase).AddChangeInpPosDataEvent();
                    lastBarDistance = (data.TypeInputPosition as BarTypePosLayerOnStirrupEdgeInDistance).DistanceFromBar;
                    this.NumberOfBars = data.NumberOfBars;
                    this.AsLayer = GetAsLayer();
                    this.RefreshBars();
                    OnPropertyChanged("LastBarDistance");
                }
            }
        }

        /// <summary>
        /// Counts below one become one. The field is set before the position check, so a layer that
        /// is not on a trapezoid sheet changes only the cache, with no notification.
        /// </summary>
        public int NumBarsInWave
        {
            get
            {
                return numBarsInWave;
            }            
            set
            {
                if (numBarsInWave != value)
                {
                    numBarsInWave = Math.Max(value, 1);
                    BarTypePosLayerOnTrapezoidSlabEdge pos = data.TypeInputPosition as BarTypePosLayerOnTrapezoidSlabEdge;
                    if (pos != null)
                    {
                        pos.NumBarsInWave = numBarsInWave;
                        (data as ReinfBarsGroupUniformBase).AddChangeInpPosDataEvent();
                        // The count is written to the field and notified directly, because the
                        // NumberOfBars setter rejects the LayerOnTrapezoidSheet kind through
                        // ChangeBarNumber.
                        this.numberOfBars = data.NumberOfBars;
                        OnPropertyChanged("NumberOfBars");
                        // Reads the count back from the position, in case the layer adjusted it.
                        this.numBarsInWave = pos.NumBarsInWave;
                        this.AsLayer = GetAsLayer();
                        this.RefreshBars();                        
                        OnPropertyChanged("NumBarsInWave");
                    }
                }
            }
        }

        public double WaveLayerCover
        {
            get
            {
                return waveLayerCover;
            }
            set
            {
                if (waveLayerCover != value)
                {
                    // Negative covers are raised to zero.
                    waveLayerCover = Math.Max(value, 0);
                    BarTypePosLayerOnTrapezoidSlabEdge pos = data.TypeInputPosition as BarTypePosLayerOnTrapezoidSlabEdge;
                    if (pos != null)
                    {
                        pos.LayerCover = waveLayerCover;
                        (data as ReinfBarsGroupUniformBase).AddChangeInpPosDataEvent();
                        this.NumberOfBars = data.NumberOfBars;
                        // After a cover change the per-wave count is resynchronized from the
                        // position, through the setter, which exits when the value is unchanged.
                        this.NumBarsInWave = pos.NumBarsInWave;
                        this.AsLayer = GetAsLayer();
                        this.RefreshBars();
                        OnPropertyChanged("WaveLayerCover");
                    }
                }
            }
        }

        public IReinfBarsGroupBase ReinfLayerBase
        {
            get
            {
                return data;
            }
        }

        /// <summary>
        /// Delegates to SetInputBarPosition with the cached Y. That method also sets
        /// CentreX/CentreY from the resolved position, so the input and resulting points can
        /// differ.
        /// </summary>
        public double? InputPosX
        {
            get
            {
                return inputPosX;
            }
            set
            {
                if (inputPosX != value)
                {
                    SetInputBarPosition(value.Value, inputPosY.Value);
                    inputPosX = value.Value;
                    this.RefreshBars();
                    OnPropertyChanged("InputPosX");
                }
            }
        }

        /// <summary>
        /// Same as InputPosX for the Y coordinate, keeping the cached X.
        /// </summary>
        public double? InputPosY
        {
            get
            {
                return inputPosY;
            }
            set
            {
                if (inputPosY != value)
                {
                    SetInputBarPosition(inputPosX.Value, value.Value);
                    inputPosY = value.Value;
                    this.RefreshBars();
                    OnPropertyChanged("InputPosY");
                }
            }
        }

        /// <summary>
        /// Delegates to SetEndInputBarPosition with the cached end Y, which updates
        /// CentreXEnd/CentreYEnd from the resolved end point.
        /// </summary>
        public double? InputPosXEnd
        {
            get
            {
                return inputPosXEnd;
            }
            set
            {
                if (inputPosXEnd != value)
                {
                    SetEndInputBarPosition(value.Value, inputPosYEnd.Value);
                    inputPosXEnd = value.Value;
                    this.RefreshBars();
                    OnPropertyChanged("InputPosXEnd");
                }
            }
        }

        /// <summary>
        /// Same as InputPosXEnd for the Y coordinate.
        /// </summary>
        public double? InputPosYEnd
        {
            get
            {
                return inputPosYEnd;
            }
            set
            {
                if (inputPosYEnd != value)
                {
                    SetEndInputBarPosition(inputPosXEnd.Value, value.Value);
                    inputPosYEnd = value.Value;
                    this.RefreshBars();
                    OnPropertyChanged("InputPosYEnd");
                }
            }
        }

        /// <summary>
        /// Display label of the begin input point, built by InitializeInputPointType;
        /// InputPosTypeEnd is its counterpart for the end point.
        /// </summary>
        public string InputPosType { get; set; }

        public string InputPosTypeEnd { get; set; }

        /// <summary>
        /// Stores the text as the first sub-layer of a non-uniform layer. The area is then
        /// recomputed from the actual bar diameters, since the layer regenerates its bars from the
        /// settings.
        /// </summary>
        public string LayerSetting1
        {
            get
            {
                return layerSetting1;
            }
            set
            {
                if (layerSetting1 != value)
                {
                    this.SetLayerSetting(1,value);
                    layerSetting1 = value;
                    this.AsLayer = GetAsLayer();
                    this.RefreshBars();
                    OnPropertyChanged("LayerSetting1");                    
                }
            }
        }

        /// <summary>
        /// Same as LayerSetting1 for the second sub-layer (list index 1).
        /// </summary>
        public string LayerSetting2
        {
            get
            {
                return layerSetting2;
            }
            set
            {
                if (layerSetting2 != value)
                {
                    this.SetLayerSetting(2, value);
                    layerSetting2 = value;
                    this.AsLayer = GetAsLayer();
                    this.RefreshBars();
                    OnPropertyChanged("LayerSetting2");                    
                }
            }
        }

        /// <summary>
        /// Same as LayerSetting1 for the third sub-layer (list index 2).
        /// </summary>
        public string LayerSetting3
        {
            get
            {
                return layerSetting3;
            }
            set
            {
                if (layerSetting3 != value)
                {
                    this.SetLayerSetting(3, value);
                    layerSetting3 = value;
                    this.AsLayer = GetAsLayer();
                    this.RefreshBars();
                    OnPropertyChanged("LayerSetting3");                    
                }
            }
        }

        /// <summary>
        /// Same as LayerSetting1 for the fourth sub-layer (list index 3).
        /// </summary>
        public string LayerSetting4
        {
            get
            {
                return layerSetting4;
            }
            set
            {
                if (layerSetting4 != value)
                {
                    this.SetLayerSetting(4, value);
                    layerSetting4 = value;
                    this.AsLayer = GetAsLayer();
                    this.RefreshBars();
                    OnPropertyChanged("LayerSetting4");                    
                }
            }
        }

        /// <summary>
        /// Same as LayerSetting1 for the fifth and last supported sub-layer (list index 4).
        /// </summary>
        public string LayerSetting5
        {
            get
            {
                return layerSetting5;
            }
            set
            {
                if (layerSetting5 != value)
                {
                    this.SetLayerSetting(5, value);
                    layerSetting5 = value;
                    this.AsLayer = GetAsLayer();
                    this.RefreshBars();
                    OnPropertyChanged("LayerSetting5");                    
                }
            }
        }

        public BarDistanceType TypeLayerDistance
        {
            get
            {
                return typeLayerDistance;
            }
            set
            {
                if (typeLayerDistance != value)
                {
                    this.SetTypeLayerDistance(value);
                    typeLayerDistance = value;                                        
                    OnPropertyChanged("TypeLayerDistance");                   
                    // DistanceBetweenLayers is notified as well, because its getter returns null
                    // unless the mode is AbsolutePos.
                    OnPropertyChanged("DistanceBetweenLayers");
                }
            }
        }

        /// <summary>
        /// Hidden as null outside AbsolutePos mode, though the stored value is kept for when the
        /// mode returns.
        /// </summary>
        public double? DistanceBetweenLayers
        {
            get
            {
                if (typeLayerDistance != BarDistanceType.AbsolutePos)
                {
                    return null;
                }
                return distanceBetweenLayers;
            }
            set
            {
                if (value != this.distanceBetweenLayers)
                {
                    // The change test uses the raw value, and the stored value is the clamped one;
                    // for example, -0.01 is stored as 0.
                    value = Math.Max(value.Value, 0);
                    this.SetDistanceBetweenLayers(value);
                    distanceBetweenLayers = value;                   
                    OnPropertyChanged("DistanceBetweenLayers");                    
                }
            }
        }

        /// <summary>
        /// Applies to the first bar of the layer, if any. The three dependent values are notified
        /// because their getters switch between null and the stored values with this flag.
        /// </summary>
        public bool BentUpBar
        {
            get
            {
                return this.bentUpBar;
            }
            
            set
            {
                if (value != this.bentUpBar)
                {
                    this.bentUpBar = value;
                    if (this.data != null)
                    {
                        IReinfBarBase bar = this.data.Bars.FirstOrDefault();
                        if (bar != null)
                        {
                            bar.BentUpBar = this.bentUpBar;
                        }
                    }
                    this.OnPropertyChanged("BentUpBar");
                    this.OnPropertyChanged("InclXZ");
                    this.OnPropertyChanged("InclYZ");
                    this.OnPropertyChanged("BentUpDist");
                }
            }
        }

        public double? InclXZ
        {
            get
            {
                if (!this.bentUpBar)
                {
                    return null;
                }

                return this.inclXZ;
            }

            set
            {
                if (!this.inclXZ.HasValue || value.Value != this.inclXZ.Value)
                {
                    // The angle is clamped to π/18..π/2; for example, 0.1 rad becomes about 0.1745
                    // and 2.0 becomes about 1.5708. A first assignment is always accepted because
                    // there is no stored value yet.
                    double val = Math.Max(Math.PI / 18, value.Value);
                    val = Math.Min(val, Math.PI / 2);
                    this.inclXZ = val;
                    if (this.data != null)
                    {
                        IReinfBarBase bar = this.data.Bars.FirstOrDefault();
                        if (bar != null)
                        {
                            bar.BarInclXZ = val;
                        }
                    }
                    this.OnPropertyChanged("InclXZ");
                }
            }
        }

        public double? InclYZ
        {
            get
            {
                if (!this.bentUpBar)
                {
                    return null;
                }

                return this.inclYZ;
            }

            set
            {
                if (!this.inclYZ.HasValue || value.Value != this.inclYZ.Value)
                {
                    // The angle is clamped to -π/2..π/2 and applied to the first bar only.
                    double val = Math.Max(-Math.PI / 2, value.Value);
                    val = Math.Min(val, Math.PI / 2);
                    this.inclYZ = val;
                    if (this.data != null)
                    {
                        IReinfBarBase bar = this.data.Bars.FirstOrDefault();
                        if (bar != null)
                        {
                            bar.BarInclYZ = val;
                        }
                    }
                    this.OnPropertyChanged("InclYZ");
                }
            }
        }

        public double? BentUpDist
        {
            get
            {
                if (!this.bentUpBar)
                {
                    return null;
                }

                return this.bentUpDist;
            }

            set
            {
                if (!this.bentUpDist.HasValue || value.Value != this.bentUpDist.Value)
                {
                    // Negative distances become zero; like the other bent-up values, it goes to
                    // the first bar only.
                    double val = Math.Max(0, value.Value);
                    this.bentUpDist = val;
                    if (this.data != null)
                    {
                        IReinfBarBase bar = this.data.Bars.FirstOrDefault();
                        if (bar != null)
                        {
                            bar.BentUpDistance = val;
                        }
                    }
                    this.OnPropertyChanged("BentUpDist");
                }
            }
        }

        /// <summary>
        /// MandrelDiameter is notified as well, since its visibility depends on this type.
        /// </summary>
        public FatigueTypeOfReinforcement ReinforcementType
        {
            get
            {
                return this.reinforcementType;
            }

            set
            {
                if (this.reinforcementType != value)
                {
                    this.reinforcementType = value;
                    if (this.data != null)
                    {
                        IReinfBarBase bar = this.data.Bars.FirstOrDefault();
                        if (bar != null)
                        {
                            bar.ReinforcementType = value;
                        }
                    }
                    this.OnPropertyChanged("ReinforcementType");
                    this.OnPropertyChanged("MandrelDiameter");
                }
            }
        }

        public int? MandrelDiameter
        {
            get
            {
                // The mandrel diameter is shown only for Tensile reinforcement; the stored value
                // survives a type switch.
                if (this.reinforcementType != FatigueTypeOfReinforcement.Tensile)
                {
                    return null;
                }

                return this.mandrelDiamater;
            }

            set
            {
                if (!this.mandrelDiamater.HasValue || value.Value != this.mandrelDiamater.Value)
                {
                    // Negative diameters become zero before they reach the first bar.
                    int val = Math.Max(0, value.Value);

                    this.mandrelDiamater = val;
                    if (this.data != null)
                    {
                        IReinfBarBase bar = this.data.Bars.FirstOrDefault();
                        if (bar != null)
                        {
                            bar.MandrelDiameter = val;
                        }
                    }
                    this.OnPropertyChanged("MandrelDiameter");
                }
            }
        }
        #endregion

        #region methods

        /// <summary>
        /// Raises the layer's selected-layer event so listeners can react to this layer becoming
        /// the current one.
        /// </summary>
        public void ChangeActualLayer()
        {
            (data as ReinfBarsGroupBase).AddChangeActualSelectedLayerEvent();
        }

        /// <summary>
        /// A negative vertex index means the point is not bound to a vertex, which gives the begin
        /// point label. Otherwise the label names an opening when its id is positive, or a
        /// component only when the section has several. Indices are shown 1-based; for example,
        /// component index 1 and vertex index 3 give the Component text with 2, then the Vertex
        /// text with 4.
        /// </summary>
        protected void InitializeInputPointType(int idCss, int idOpening, int inxVertex)
        {
            if (inxVertex >= 0)
            {
                string idTxt = string.Empty;
                if (idOpening > 0)
                {
                    idTxt = string.Format("{0} {1} / ", Resources.Opening, idOpening);
                }
                else
                {
                    int inx = GetCssComponentIndex(idCss);
                    idTxt = MoreComponentCss() ? Resources.Component + " " + (inx + 1).ToString() + " / " : string.Empty;
                }
                InputPosType = idTxt + Resources.Vertex + " " + (inxVertex + 1).ToString();
            }
            else
            {
                InputPosType = Resources.BeginPoint;
            }
        }

        /// <summary>
        /// Builds the same label for the end point; when no vertex is bound it also uses the
        /// BeginPoint resource text.
        /// </summary>
        protected void InitializeInputPointTypeEnd(int idCss, int idOpening, int inxVertex)
        {
            if (inxVertex >= 0)
            {
                string idTxt = string.Empty;
                if (idOpening > 0)
                {
                    idTxt = string.Format("{0} {1} / ", Resources.Opening, idOpening);
                }
                else
                {
                    int inx = GetCssComponentIndex(idCss);
                    idTxt = MoreComponentCss() ? Resources.Component + " " + (inx + 1).ToString() + " / " : string.Empty;
                }
                InputPosTypeEnd = idTxt + Resources.Vertex + " " + (inxVertex + 1).ToString();
            }
            else
            {
                InputPosTypeEnd = Resources.BeginPoint;
            }
        }

        /// <summary>
        /// Writes the fields without notifications, for use while the initializers fill the object.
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

        /// <summary>
        /// Does nothing without a layer. Single bars and uniform layers each resolve the input
        /// point and then copy the resulting position into the Centre values.
        /// </summary>
        private void SetInputBarPosition(double x, double y)
        {
            if (data == null)
            {
                return;
            }

            if (data is ReinfBarsGroupSingle)
            {
                // A single bar bound to a vertex stores the input in its position's Y and Z; an
                // unbound bar is moved straight to the point.
                if ((data.TypeInputPosition as BarTypePosSingleFromCssVert) != null)
                {
                    (data.TypeInputPosition as BarTypePosSingleFromCssVert).Y = x;
                    (data.TypeInputPosition as BarTypePosSingleFromCssVert).Z = y;
                }                
                else
                {
                    SetBarPosition(x, y);
                }
                // Recomputes the bar position in the section so the resolved centre can be read
                // back from the first bar.
                data.UpdateBarsPositions(reinfSection, false, (ICalculationSetup)null, (INonConformityInSection)null);
                this.CentreX = data.Bars[0].CentrePoint.X;
                this.CentreY = data.Bars[0].CentrePoint.Y;
            }
            else if (data is IReinfBarsGroupUniform)
            {
                if (data.TypeInputPosition is BarTypePosLayerInLine)
                {
                    // For an in-line row with a vertex-bound begin point, the input goes into
                    // InpPoint. The layer resolves it to OutPoint, which becomes the shown centre,
                    // and the count is refreshed because the row length changed.
                    if ((data.TypeInputPosition as BarTypePosLayerInLine).BegPoint is ReinfSectPointCssVert)
                    {
                        (((data.TypeInputPosition as BarTypePosLayerInLine).BegPoint as ReinfSectPointCssVert)).InpPoint = new Point(x, y);
                        (data as ReinfBarsGroupUniformBase).AddChangeInpPosDataEvent();
                        this.CentreX = ((data.TypeInputPosition as BarTypePosLayerInLine).BegPoint as ReinfSectPointCssVert).OutPoint.X;
                        this.CentreY = ((data.TypeInputPosition as BarTypePosLayerInLine).BegPoint as ReinfSectPointCssVert).OutPoint.Y;
                        this.NumberOfBars = data.NumberOfBars;
                    }
                    else
                    {
                        SetInputBarPosition(x, y, data);
                    }
                }
                else
                {
                    SetInputBarPosition(x, y, data);
                }
            }
        }

        /// <summary>
        /// Does nothing for other layer kinds and for indices outside 1..5.
        /// </summary>
        private void SetLayerSetting(int ilayer, string setting )
        {
            if (this.data == null)
            {
                return;
            }

            if (data is IReinfBarsGroupNonUniformByDiameter)
            {
                if (ilayer < 1)
                {
                    return;
                }
                var dat = data as IReinfBarsGroupNonUniformByDiameter;
                if (dat != null && ilayer <= 5)
                {
                    int old = dat.LayersSetting.Count;
                    // The list is padded with empty strings so that index ilayer-1 exists. The
                    // loop stops before ilayer, so the list ends up holding exactly ilayer
                    // entries.
                    if (ilayer > old)
                    {
                        for (int i = old; i < ilayer; i++)
                        {
                            dat.LayersSetting.Add(string.Empty);
                        }
                    }

                    dat.LayersSetting[ilayer - 1] = setting;
                    dat.AddLayerStringSettingEvent();
                }
            }
        }

        /// <summary>
        /// Only non-uniform layers receive the mode; the settings event makes the layer regenerate
        /// its sub-layers.
        /// </summary>
        private void SetTypeLayerDistance(BarDistanceType value)
        {
            if (this.data == null)
            {
                return;
            }

            var dat = data as IReinfBarsGroupNonUniformByDiameter;
            if (dat != null)
            {
                dat.TypeLayerDistance = value;
                dat.AddLayerStringSettingEvent();
            }
        }

        /// <summary>
        /// A null distance is ignored; otherwise the user distance is stored and the settings event
        /// is raised.
        /// </summary>
        private void SetDistanceBetweenLayers(double? dist)
        {
            if (this.data == null || dist == null)
            {
                return;
            }

            var dat = data as IReinfBarsGroupNonUniformByDiameter;            
            if (dat != null)
            {
                dat.UserLayerDistance = dist.Value;
                dat.AddLayerStringSettingEvent();
            }
        }

        /// <summary>
        /// End-point counterpart of SetInputBarPosition; only uniform layers have an end point, so
        /// single bars are left unchanged.
        /// </summary>
        private void SetEndInputBarPosition(double x, double y)
        {
            if (data == null)
            {
                return;
            }

            if (data is IReinfBarsGroupUniform)
            {
                if (data.TypeInputPosition is BarTypePosLayerInLine)
                {
                    // A vertex-bound end point takes the input, and the resolved OutPoint becomes
                    // the shown end centre.
                    if ((data.TypeInputPosition as BarTypePosLayerInLine).EndPoint is ReinfSectPointCssVert)
                    {
                        (((data.TypeInputPosition as BarTypePosLayerInLine).EndPoint as ReinfSectPointCssVert)).InpPoint = new Point(x, y);
                        (data as ReinfBarsGroupUniformBase).AddChangeInpPosDataEvent();

                        this.CentreXEnd = ((data.TypeInputPosition as BarTypePosLayerInLine).EndPoint as ReinfSectPointCssVert).OutPoint.X;
                        this.CentreYEnd = ((data.TypeInputPosition as BarTypePosLayerInLine).EndPoint as ReinfSectPointCssVert).OutPoint.Y;
                        this.NumberOfBars = data.NumberOfBars;

                    }
                    else
                    {
                        SetEndInputBarPosition(x, y, data);
                    }
                }
                else
                {
                    SetEndInputBarPosition(x, y, data);
                }                
            }
        }

        /// <summary>
        /// Handles rows whose begin point is not vertex-bound, or layers that are not in-line.
        /// </summary>
        private void SetInputBarPosition(double x, double y, IReinfBarsGroupBase layer)
        {
            if (layer.TypeInputPosition is BarTypePosLayerInLine)
            {
                if ((layer.TypeInputPosition as BarTypePosLayerInLine).BegPoint is ReinfSectPointCssVert)
                {
                    ReinfSectPointCssVert inPoint = (layer.TypeInputPosition as BarTypePosLayerInLine).BegPoint as ReinfSectPointCssVert;
                    (inPoint).InpPoint = new Point(x, y);
                    (layer as ReinfBarsGroupUniformBase).AddChangeInpPosDataEvent();

                    this.CentreX = (inPoint).OutPoint.X;
                    this.CentreY = (inPoint).OutPoint.Y;
                    this.NumberOfBars = data.NumberOfBars;
                }
                else
                {
                    // An unbound in-line start is moved through SetBarPosition, which rebuilds the
                    // position from the given point. The shown centre is then the first bar, and
                    // its count is refreshed.
                    this.SetBarPosition(x, y);
                    this.CentreX = layer.Bars.First().CentrePoint.X;
                    this.CentreY = layer.Bars.First().CentrePoint.Y;
                    this.NumberOfBars = data.NumberOfBars;
                }
            }
            else
            {
                // For other position types the point goes through the CentreX/CentreY setters; for
                // a layer between two points they move its begin point one coordinate at a time.
                this.CentreX = x;
                this.CentreY = y;
            }
        }

        /// <summary>
        /// End-point counterpart of the three-argument SetInputBarPosition. It reads the resulting
        /// end from the last bar when the end is not vertex-bound.
        /// </summary>
        private void SetEndInputBarPosition(double x, double y, IReinfBarsGroupBase layer)
        {
            if (layer.TypeInputPosition is BarTypePosLayerInLine)
            {
                if ((layer.TypeInputPosition as BarTypePosLayerInLine).EndPoint is ReinfSectPointCssVert)
                {
                    ReinfSectPointCssVert inPoint = (layer.TypeInputPosition as BarTypePosLayerInLine).EndPoint as ReinfSectPointCssVert;
                    inPoint.InpPoint = new Point(x, y);
                    (layer as ReinfBarsGroupUniformBase).AddChangeInpPosDataEvent();

                    this.CentreXEnd = inPoint.OutPoint.X;
                    this.CentreYEnd = inPoint.OutPoint.Y;
                    this.NumberOfBars = data.NumberOfBars;

                }
                else
                {
                    this.SetEndBarPosition(x, y);
                    this.CentreXEnd = layer.Bars.Last().CentrePoint.X;
                    this.CentreYEnd = layer.Bars.Last().CentrePoint.Y;
                    this.NumberOfBars = data.NumberOfBars;
                }
            }
            else
            {
                this.CentreXEnd = x;
                this.CentreYEnd = y;
            }
        }

        /// <summary>
        /// Uniform layers are tested first, and among them the special slab and sheet kinds before
        /// the generic initializer. A layer of none of the three families leaves every field at its
        /// default.
        /// </summary>
        private void Initialize(IReinfBarsGroupBase data, int id)
        {
            this.data = data;
            Id = id;
            if (data is IReinfBarsGroupUniform)
            {
                if (GetLayerType() == ReinfLayerType.TwoWaySlab)
                {
                    InitalizeTwoWaySlab();
                    return;
                }
                if (GetLayerType() == ReinfLayerType.UniformSlab)
                {
                    InitalizeUniformSlab();
                    return;
                }
                if (GetLayerType() == ReinfLayerType.UniformSlabInclCover)
                {
                    InitalizeUniformSlabInclCover();
                    return;
                }
                if (GetLayerType() == ReinfLayerType.LayerOnTrapezoidSheet)
                {
                    InitalizeOnTrapezoidSheet();
                    return;
                }
                InitalizeUniform();
                return;
            }
            else if (data is ReinfBarsGroupSingle)
            {
                InitializeSingle();
                return;
            }
            else if (data is IReinfBarsGroupNonUniformByDiameter)
            {
                InitNonUniformByDiameter();
            }
        }

        /// <summary>
        /// A trapezoid sheet layer is a uniform layer with two more values read from its position.
        /// </summary>
        private void InitalizeOnTrapezoidSheet()
        {
            InitalizeUniform();
            BarTypePosLayerOnTrapezoidSlabEdge pos = data.TypeInputPosition as BarTypePosLayerOnTrapezoidSlabEdge;
            if (pos != null)
            {
                this.numBarsInWave = pos.NumBarsInWave;
                this.waveLayerCover = pos.LayerCover;
            }
        }

        /// <summary>
        /// Fills the fields of a uniform layer. The position type decides which of the begin/end,
        /// input point and cover fields are meaningful.
        /// </summary>
        private void InitalizeUniform()
        {
            numberOfBars = data.NumberOfBars;
            var uniform = data as IReinfBarsGroupUniform;
            diameter = uniform.BarsDiameter;
            material = uniform.BarsMaterial;
            bars = CollectionViewSource.GetDefaultView(uniform.Bars);
            asLayer = GetAsLayer();

            // Between two points, the definition points serve both as centres and as input points.
            // The labels use the begin point text, since no vertex is bound.
            if (data.TypeInputPosition is BarTypePosLayerBetween2Points)
            {
                centreX = (data.TypeInputPosition as BarTypePosLayerBetween2Points).BegPoint.X;
                centreY = (data.TypeInputPosition as BarTypePosLayerBetween2Points).BegPoint.Y;
                centreXEnd = (data.TypeInputPosition as BarTypePosLayerBetween2Points).EndPoint.X;
                centreYEnd = (data.TypeInputPosition as BarTypePosLayerBetween2Points).EndPoint.Y;
                InitializeInputPoint((data.TypeInputPosition as BarTypePosLayerBetween2Points).BegPoint.X, (data.TypeInputPosition as BarTypePosLayerBetween2Points).BegPoint.Y);
                this.InitializeInputPointType(-1, -1, -1);
                this.InitializeInputPointEnd((data.TypeInputPosition as BarTypePosLayerBetween2Points).EndPoint.X, (data.TypeInputPosition as BarTypePosLayerBetween2Points).EndPoint.Y);
                this.InitializeInputPointTypeEnd(-1, -1, -1);
            }
            else if (data.TypeInputPosition is BarTypePosLayerInLine)
            {
                IReinfBarBase barBegin = data.Bars[0];
                IReinfBarBase barEnd = data.Bars[data.Bars.Count - 1];
                BarTypePosLayerInLine posLayerInLine = (data.TypeInputPosition as BarTypePosLayerInLine);
                // A vertex-bound point shows its InpPoint as input and its resolved OutPoint as
                // centre. An unbound end falls back to the centre of the first or last bar.
                if (posLayerInLine.BegPoint is ReinfSectPointCssVert)
                {
                    this.InitializeInputPoint((posLayerInLine.BegPoint as ReinfSectPointCssVert).InpPoint.X, (posLayerInLine.BegPoint as ReinfSectPointCssVert).InpPoint.Y);
                    this.InitializeInputPointType((posLayerInLine.BegPoint as ReinfSectPointCssVert).IdComponent, (posLayerInLine.BegPoint as ReinfSectPointCssVert).IdOpening, (posLayerInLine.BegPoint as ReinfSectPointCssVert).IndexVertex);

                    centreX = (posLayerInLine.BegPoint as ReinfSectPointCssVert).OutPoint.X;
                    centreY = (posLayerInLine.BegPoint as ReinfSectPointCssVert).OutPoint.Y;
                }
                else
                {
                    this.InitializeInputPoint(barBegin.CentrePoint.X, barBegin.CentrePoint.Y);
                    this.InitializeInputPointType(-1, -1, -1);

                    centreX = (barBegin.CentrePoint.X);
                    centreY = (barBegin.CentrePoint.Y);
                }

                if (posLayerInLine.EndPoint is ReinfSectPointCssVert)
                {
                    this.InitializeInputPointEnd((posLayerInLine.EndPoint as ReinfSectPointCssVert).InpPoint.X, (posLayerInLine.EndPoint as ReinfSectPointCssVert).InpPoint.Y);                    
                    this.InitializeInputPointTypeEnd((posLayerInLine.EndPoint as ReinfSectPointCssVert).IdComponent, (posLayerInLine.EndPoint as ReinfSectPointCssVert).IdOpening, (posLayerInLine.EndPoint as ReinfSectPointCssVert).IndexVertex);

                    centreXEnd = (posLayerInLine.EndPoint as ReinfSectPointCssVert).OutPoint.X;
                    centreYEnd = (posLayerInLine.EndPoint as ReinfSectPointCssVert).OutPoint.Y;
                }
                else
                {
                    this.InitializeInputPointEnd(barEnd.CentrePoint.X, barEnd.CentrePoint.Y);
                    this.InitializeInputPointTypeEnd(-1, -1, -1);

                    centreXEnd = (barEnd.CentrePoint.X);
                    centreYEnd = (barEnd.CentrePoint.Y);
                }
            }
            else if (data.TypeInputPosition is BarTypePosLayerOnCssEdgeInclCover)
            {
                // The edge index is stored 1-based for display; for example, edge index 0 is shown
                // as 1.
                CssComponentId =  (data.TypeInputPosition as BarTypePosLayerOnCssEdgeInclCover).IdComponent;
                ComponentEdgeIndex = (data.TypeInputPosition as BarTypePosLayerOnCssEdgeInclCover).IndexEdge + 1;
                edgeCover = (data.TypeInputPosition as BarTypePosLayerOnCssEdgeInclCover).EdgeCover;
                leftCover = (data.TypeInputPosition as BarTypePosLayerOnCssEdgeInclCover).LeftCover;
                rightCover = (data.TypeInputPosition as BarTypePosLayerOnCssEdgeInclCover).RightCover;
            }
            else if (data.TypeInputPosition is BarTypePosLayerOnPureCssEdgeInclCover)
            {
                CssComponentId = (data.TypeInputPosition as BarTypePosLayerOnCssEdge).IdComponent;
                ComponentEdgeIndex = (data.TypeInputPosition as BarTypePosLayerOnCssEdge).IndexEdge + 1;
                edgeCover = (data.TypeInputPosition as BarTypePosLayerOnPureCssEdgeInclCover).EdgeCover;
                leftCover = (data.TypeInputPosition as BarTypePosLayerOnPureCssEdgeInclCover).LeftCover;
                rightCover = (data.TypeInputPosition as BarTypePosLayerOnPureCssEdgeInclCover).RightCover;
            }
            else if (data.Bars.Count > 0 && !(data.TypeInputPosition is BarTypePosLayerOnCicleStirrup))
            {
                centreX = data.Bars[0].CentrePoint.X;
                centreY = data.Bars[0].CentrePoint.Y;
                centreXEnd = data.Bars[data.Bars.Count - 1].CentrePoint.X;
                centreYEnd = data.Bars[data.Bars.Count - 1].CentrePoint.Y;
            }

            // Stirrup edge values are read independently of the branches above, so they are filled
            // for any position of these two types.
            if (data.TypeInputPosition is BarTypePosLayerOnStirrupEdgeNearBegPoint)
            {
                distBetweenBars = (data.TypeInputPosition as BarTypePosLayerOnStirrupEdgeNearBegPoint).UserBarDistance;
                barsDistanceType = (data.TypeInputPosition as BarTypePosLayerOnStirrupEdgeNearBegPoint).BarDistanceType;
            }
            else if (data.TypeInputPosition is BarTypePosLayerOnStirrupEdgeInDistance)
            {
                lastBarDistance = (data.TypeInputPosition as BarTypePosLayerOnStirrupEdgeInDistance).DistanceFromBar;
            }
        }

        /// <summary>
        /// Fills the fields of a two-way slab, including display texts for cover and surface.
        /// </summary>
        private void InitalizeTwoWaySlab()
        {
            var twoWaySlab = data as IReinfBarsGroupUniformTwoWaySlab;
            diameter = twoWaySlab.BarsDiameter;
            material = twoWaySlab.BarsMaterial;
            barsDistance = twoWaySlab.BarsDistance;
            angleLayer = twoWaySlab.LayerAngle;
            bars = CollectionViewSource.GetDefaultView(twoWaySlab.Bars);
            numberOfBarsSlab = twoWaySlab.NumBarsSlab;
            asLayer = GetAsLayer();
            coverType = ConvertCoverType(twoWaySlab);
            // Positions not on a section edge show a cover of 0.
            coverLayer = twoWaySlab.TypeInputPosition is BarTypePosLayerOnCssEdge ? (twoWaySlab.TypeInputPosition as BarTypePosLayerOnCssEdge).LayerEdgeCover.InpValue : 0;
            SurfaceType = ConvertSurfaceType(twoWaySlab);
            reinfLayerAttribute = twoWaySlab.ReinfLayerAttribute;
            typeFirstBarEdgeDist = twoWaySlab.TypeFirstBarEdgeDist;
            // In FromBarsDistance mode the first distance starts at half the spacing rather than
            // the stored value; for example, spacing 0.2 gives 0.1.
            this.firstBarEdgeDist = twoWaySlab.TypeFirstBarEdgeDist != TypeFirstBarEdgeDist.FromBarsDistance ? twoWaySlab.FirstBarEdgeDist : barsDistance / 2;
        }

        /// <summary>
        /// A plain uniform slab uses its first and last bar centres as the shown begin and end.
        /// </summary>
        private void InitalizeUniformSlab()
        {
            var uniformSlab = data as IReinfBarsGroupUniformSlab;
            diameter = uniformSlab.BarsDiameter;
            material = uniformSlab.BarsMaterial;
            barsDistance = uniformSlab.BarsDistance;            
            bars = CollectionViewSource.GetDefaultView(uniformSlab.Bars);
            centreX = uniformSlab.Bars.FirstOrDefault().CentrePoint.X;
            centreY = uniformSlab.Bars.FirstOrDefault().CentrePoint.Y;
            centreXEnd = uniformSlab.Bars.LastOrDefault().CentrePoint.X;
            centreYEnd = uniformSlab.Bars.LastOrDefault().CentrePoint.Y;
            asLayer = GetAsLayer();
        }

        private void InitalizeUniformSlabInclCover()
        {
            var uniformSlab = data as IReinfBarsGroupUniformSlab;
            diameter = uniformSlab.BarsDiameter;
            material = uniformSlab.BarsMaterial;
            barsDistance = uniformSlab.BarsDistance;
            numberOfBarsSlab = uniformSlab.NumBarsSlab;
            bars = CollectionViewSource.GetDefaultView(uniformSlab.Bars);
            centreX = uniformSlab.Bars.FirstOrDefault().CentrePoint.X;
            centreY = uniformSlab.Bars.FirstOrDefault().CentrePoint.Y;
            centreXEnd = uniformSlab.Bars.LastOrDefault().CentrePoint.X;
            centreYEnd = uniformSlab.Bars.LastOrDefault().CentrePoint.Y;
            // Casts the position without a check; GetLayerType returns this kind only for
            // positions on a section edge with bar cover.
            coverLayer = (uniformSlab.TypeInputPosition as BarTypePosLayerOnCssEdge).LayerEdgeCover.InpValue;
            typeFirstBarEdgeDist = uniformSlab.TypeFirstBarEdgeDist;
            this.firstBarEdgeDist = uniformSlab.TypeFirstBarEdgeDist != TypeFirstBarEdgeDist.FromBarsDistance ? uniformSlab.FirstBarEdgeDist : barsDistance / 2;
            SurfaceType = string.Empty;
            if (uniformSlab.TypeInputPosition is BarTypePosLayerOnCssEdgeDist)
            {
                // With the local system turned by π (within 1e-5), edge index 0 is labelled "-z"
                // and any other edge "+z". Otherwise edge 0 is labelled Lower and any other edge
                // Upper.
                if ((this.lcsRotation.IsEqual(Math.PI, 0.00001)))
                {
                    SurfaceType = ((uniformSlab.TypeInputPosition as BarTypePosLayerOnCssEdgeDist).IndexEdge == 0) ? "-z" : "+z";
                }
                else
                {
                    SurfaceType = ((uniformSlab.TypeInputPosition as BarTypePosLayerOnCssEdgeDist).IndexEdge == 0) ? Resources.Lower : Resources.Upper;
                }
                
            }
            asLayer = GetAsLayer();
        }

        /// <summary>
        /// A single bar reads everything from its only bar. A vertex-bound bar shows its position's
        /// Y and Z as input, and an unbound one its own centre.
        /// </summary>
        private void InitializeSingle()
        {
            IReinfBarBase bar = (data as ReinfBarsGroupSingle).Bars[0];
            diameter = bar.Diameter;
            material = bar.Material;
            centreX = bar.CentrePoint.X;
            centreY = bar.CentrePoint.Y;
            asLayer = GetAsLayer();
            if (data.TypeInputPosition is BarTypePosSingleFromCssVert)
            {
                BarTypePosSingleFromCssVert pos = data.TypeInputPosition as BarTypePosSingleFromCssVert;
                this.InitializeInputPoint(pos.Y, pos.Z);
                this.InitializeInputPointType(pos.IdComponent, pos.IdOpening, pos.IndexVertex);
            }
            else
            {
                this.InitializeInputPoint(bar.CentrePoint.X, bar.CentrePoint.Y);
                this.InitializeInputPointType(-1, -1, -1);
            }
        }

        /// <summary>
        /// Sub-layer texts beyond the stored list are shown as empty. The diameter is not read
        /// here, because the area is summed over the actual bars.
        /// </summary>
        private void InitNonUniformByDiameter()
        {
            var layer = data as IReinfBarsGroupNonUniformByDiameter;
            if (layer != null)
            {
                material = layer.BarsMaterial;
                bars = CollectionViewSource.GetDefaultView(layer.Bars);
                layerSetting1 = layer.LayersSetting.Count >= 1 ? layer.LayersSetting.ElementAt(0) : string.Empty;
                layerSetting2 = layer.LayersSetting.Count >= 2 ? layer.LayersSetting.ElementAt(1) : string.Empty;
                layerSetting3 = layer.LayersSetting.Count >= 3 ? layer.LayersSetting.ElementAt(2) : string.Empty;
                layerSetting4 = layer.LayersSetting.Count >= 4 ? layer.LayersSetting.ElementAt(3) : string.Empty;
                layerSetting5 = layer.LayersSetting.Count >= 5 ? layer.LayersSetting.ElementAt(4) : string.Empty;
                typeLayerDistance = layer.TypeLayerDistance;
                distanceBetweenLayers = layer.UserLayerDistance;
                asLayer = GetAsLayer();
            }
        }

        /// <summary>
        /// Locks grid cells by property name. Any name not listed for the current kind, and any
        /// kind not listed, stays editable; for example, FirstBarEdgeDist stays open on a two-way
        /// slab only in FromSetting mode.
        /// </summary>
        public bool IsCellAvailable(string cellName)
        {
            switch (Type)
            {
                case (ReinfLayerType.SingleBar):
                    if (cellName == "NumberOfBars" || cellName == "BarsDistance" || cellName == "CentreXEnd" || cellName == "CentreYEnd")
                    {
                        return false;
                    }
                    break;
                case (ReinfLayerType.SingleBarInStirrupCorner):
                    if (cellName == "NumberOfBars" || cellName == "BarsDistance" || cellName == "CentreX" || cellName == "CentreY" || cellName == "CentreXEnd" || cellName == "CentreYEnd" ||
                        cellName == "InputPosX" || cellName == "InputPosY")
                    {
                        return false;
                    }
                    break;
                case (ReinfLayerType.Uniform):
                case (ReinfLayerType.UniformOnCircleEdge):
                    if (cellName == "CentreX" || cellName == "CentreY" || cellName == "CentreXEnd" || cellName == "CentreYEnd" || cellName == "BarsDistance")
                    {
                        return false;
                    }
                    break;
                case (ReinfLayerType.UniformBetween2):
                    if (cellName == "BarsDistance")
                    {
                        return false;
                    }
                    break;
                case (ReinfLayerType.UniformSlab):
                    if (cellName == "NumberOfBars" || cellName == "CentreX" || cellName == "CentreY" || cellName == "CentreXEnd" || cellName == "CentreYEnd")
                    {
                        return false;
                    }
                    break;
                case (ReinfLayerType.UniformSlabInclCover):
                    if (cellName == "NumberOfBars" || cellName == "CentreX" || cellName == "CentreY" || cellName == "CentreXEnd" || cellName == "CentreYEnd")
                    {
                        return false;
                    }
                    if (cellName == "FirstBarEdgeDist" && TypeFirstBarEdgeDist != TypeFirstBarEdgeDist.FromSetting)
                    {
                        return false;
                    }
                    break;
                case (ReinfLayerType.TwoWaySlab):
                    if (cellName == "FirstBarEdgeDist" && TypeFirstBarEdgeDist != TypeFirstBarEdgeDist.FromSetting)
                    {
                        return false;
                    }
                    break;
                case (ReinfLayerType.NoCornersDistBars):
                    if (cellName == "DistBetweenBars" && BarsDistanceType == BarDistanceType.DefaultPos)
                    {
                        return false;
                    }
                    break; 
                case (ReinfLayerType.NonUniformLayer):
                    if (cellName == "DistanceBetweenLayers" && TypeLayerDistance == BarDistanceType.DefaultPos)
                    {
                        return false;
                    }
                    break;
            }

            return true;
        }

        /// <summary>
        /// The first matching test wins, so layer subtypes are checked before position types. For
        /// example, a uniform slab on an edge with BarsCover reports UniformSlabInclCover whatever
        /// else its position is.
        /// </summary>
        private ReinfLayerType GetLayerType()
        {
            if (data is IReinfBarsGroupUniform)
            {
                if (data is IReinfBarsGroupUniformTwoWaySlab)
                {
                    return ReinfLayerType.TwoWaySlab;
                }
                if (data is IReinfBarsGroupUniformSlab)
                {
                    if(LayerOnSlabEdgeInclCover(data))
                    {
                        return ReinfLayerType.UniformSlabInclCover;
                    }
                    else
                    {
                        return ReinfLayerType.UniformSlab;
                    }
                    
                }
                if (data is ReinfBarsGroupUniformAllCorners)
                {
                    return ReinfLayerType.BarsInCorners;
                }
                if (data.TypeInputPosition is BarTypePosLayerBetween2Points || data.TypeInputPosition is BarTypePosLayerInLine)
                {
                    return ReinfLayerType.UniformBetween2;
                }
                if (data.TypeInputPosition is BarTypePosLayerOnCssEdgeInclCover || data.TypeInputPosition is BarTypePosLayerOnPureCssEdgeInclCover)
                {
                    return ReinfLayerType.LayerOnEdgeInclCover;
                }
                if (data.TypeInputPosition is BarTypePosLayerOnStirrupEdgeNearBegPoint)
                {
                    return ReinfLayerType.NoCornersDistBars;
                }
                if (data.TypeInputPosition is BarTypePosLayerOnStirrupEdgeInDistance)
                {
                    return ReinfLayerType.NoCornerBarsOnDist;
                }
                if (data.TypeInputPosition is BarTypePosLayerOnCicleStirrup)
                {
                    return ReinfLayerType.UniformOnCircleEdge;
                }
                if (data.TypeInputPosition is BarTypePosLayerOnTrapezoidSlabEdge)
                {
                    return ReinfLayerType.LayerOnTrapezoidSheet;
                }
                return ReinfLayerType.Uniform;
            }
            if (data is ReinfBarsGroupSingle)
            {
                if (data.TypeInputPosition is BarTypePosSingleInStirrupCorner)
                {
                    return ReinfLayerType.SingleBarInStirrupCorner;
                }
                return ReinfLayerType.SingleBar;
            }

            if (data is IReinfBarsGroupNonUniformByDiameter)
            {
                return ReinfLayerType.NonUniformLayer;
            }

            return ReinfLayerType.Unknown;
        }

        private void RefreshBars()
        {
            if (Bars != null)
                Bars.Refresh();
        }

        /// <summary>
        /// Only uniform layers that are neither all-corners layers nor slabs take a new count from
        /// the user.
        /// </summary>
        private bool CanChangeNumBars()
        {
            if (data is IReinfBarsGroupUniform)
            {
                if (data is ReinfBarsGroupUniformAllCorners || data is IReinfBarsGroupUniformSlab)
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each bar adds π·d²/4. A slab uses NumBarsSlab, so five bars of 0.012 give 5·π·0.000144/4
        /// ≈ 5.655e-4. Non-uniform layers sum the real bar diameters, and other layers multiply the
        /// count by the cached diameter.
        /// </summary>
        private double GetAsLayer()
        {
            if (data is IReinfBarsGroupUniformSlab)
            {
                return (data as IReinfBarsGroupUniformSlab).NumBarsSlab * Math.PI * Math.Pow(diameter, 2) / 4; 
            }
            if (data is ReinfBarsGroupNonUniformBase)
            {
                double init = 0d;
                foreach (IReinfBarBase bar in data.Bars)
                {
                    init += Math.PI * Math.Pow(bar.Diameter, 2) / 4;
                }
                return init;
            }
            else
            {
                return data.NumberOfBars * Math.PI * Math.Pow(diameter, 2) / 4;
            }
        }

        /// <summary>
        /// Maps the edge cover type to a label. Cover types taken from a previous layer append that
        /// layer's id when it is above -1, and unknown types or positions off an edge give an empty
        /// string.
        /// </summary>
        private string ConvertCoverType(IReinfBarsGroupUniformTwoWaySlab layer)
        {
            string coverType = string.Empty;
            if (layer.TypeInputPosition is BarTypePosLayerOnCssEdge)
            {
                if ((layer.TypeInputPosition as BarTypePosLayerOnCssEdge).LayerEdgeCover.CoverType == LayerCoverType.BarsCover)
                {
                    return Resources.BarsCover;
                }
                if ((layer.TypeInputPosition as BarTypePosLayerOnCssEdge).LayerEdgeCover.CoverType == LayerCoverType.AxialCover)
                {
                    return Resources.AxialCover;
                }
                if ((layer.TypeInputPosition as BarTypePosLayerOnCssEdge).LayerEdgeCover.CoverType == LayerCoverType.InpZCover)
                {
                    return Resources.ElevationZ;
                }
                if ((layer.TypeInputPosition as BarTypePosLayerOnCssEdge).LayerEdgeCover.CoverType == LayerCoverType.FromLayerCover || (layer.TypeInputPosition as BarTypePosLayerOnCssEdge).LayerEdgeCover.CoverType == LayerCoverType.FromLayerEdgeCover)
                {
                    coverType = Resources.CoverFromLayer;
                    if ((layer.TypeInputPosition as BarTypePosLayerOnCssEdge).LayerEdgeCover.PreviousLayerID > -1)
                    {
                        coverType = coverType + " " + (layer.TypeInputPosition as BarTypePosLayerOnCssEdge).LayerEdgeCover.PreviousLayerID.ToString();
                    }
                }
                else if ((layer.TypeInputPosition as BarTypePosLayerOnCssEdge).LayerEdgeCover.CoverType == LayerCoverType.AxialDistFromLayer)
                {
                    coverType = Resources.AxialDistLayer;
                    if ((layer.TypeInputPosition as BarTypePosLayerOnCssEdge).LayerEdgeCover.PreviousLayerID > -1)
                    {
                        coverType = coverType + " " + (layer.TypeInputPosition as BarTypePosLayerOnCssEdge).LayerEdgeCover.PreviousLayerID.ToString();
                    }
                }
            }

            return coverType;
        }

        /// <summary>
        /// Maps the slab side to a label; any other value gives an empty string.
        /// </summary>
        private string ConvertSurfaceType(IReinfBarsGroupUniformTwoWaySlab layer)
        {
            string slabType = string.Empty;
            if (layer.ReinfLayerType == SlabReinfLayer.Upper)
            {
                return Resources.Upper;
            }
            else if (layer.ReinfLayerType == SlabReinfLayer.Lower)
            {
                return Resources.Lower;
            }
            else if (layer.ReinfLayerType == SlabReinfLayer.None)
            {
                return Resources.InAxis;
            }
            return slabType;
        }

        /// <summary>
        /// Any kind not listed, such as Unknown, throws NotSupportedException. The NumberOfBars
        /// setter calls this only when the requested count differs from the cached one.
        /// </summary>
        private bool ChangeBarNumber()
        {
            switch (GetLayerType())
            {
                case ReinfLayerType.Uniform:
                case ReinfLayerType.UniformBetween2:
                case ReinfLayerType.LayerOnEdgeInclCover:
                case ReinfLayerType.NoCornersDistBars:
                case ReinfLayerType.NoCornerBarsOnDist:
                case ReinfLayerType.UniformOnCircleEdge:
                    return true;
                case ReinfLayerType.SingleBar:
                case ReinfLayerType.SingleBarInStirrupCorner:
                case ReinfLayerType.UniformSlab:
                case ReinfLayerType.UniformSlabInclCover:
                case ReinfLayerType.TwoWaySlab:
                case ReinfLayerType.BarsInCorners:
                case ReinfLayerType.NonUniformLayer:
                case ReinfLayerType.LayerOnTrapezoidSheet:
                    return false;
            }

            throw new NotSupportedException();
        }

        /// <summary>
        /// Kinds not listed, including Unknown, simply refuse a spacing change instead of throwing.
        /// </summary>
        private bool ChangeBarDistance()
        {
            switch (GetLayerType())
            {
                case ReinfLayerType.UniformSlab:
                case ReinfLayerType.TwoWaySlab:
                case ReinfLayerType.UniformSlabInclCover:
                case ReinfLayerType.NoCornersDistBars:
                case ReinfLayerType.NoCornerBarsOnDist:
                case ReinfLayerType.LayerOnTrapezoidSheet:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Only a uniform slab on a section edge whose cover is measured to the bars counts as a
        /// slab with cover.
        /// </summary>
        private bool LayerOnSlabEdgeInclCover(IReinfBarsGroupBase layer)
        {
            if (layer is IReinfBarsGroupUniformSlab)
            {
                if (layer.TypeInputPosition is BarTypePosLayerOnCssEdge)
                {
                    if (((layer.TypeInputPosition as BarTypePosLayerOnCssEdge).LayerEdgeCover.CoverType == LayerCoverType.BarsCover))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private bool MoreComponentCss()
        {
            return reinfSection != null && reinfSection.CrossSection != null && reinfSection.CrossSection.Components.Items.Count > 1;
        }

        /// <summary>
        /// Returns 0 when the section is missing or no component has the id, so the label then
        /// names the first component.
        /// </summary>
        private int GetCssComponentIndex(int IdComponent)
        {
            if (this.reinfSection != null && this.reinfSection.CrossSection != null)
            {
                ICssComponent comp = this.reinfSection.CrossSection.Components.Items.FirstOrDefault(c => c.Id == IdComponent);
                if (comp != null)
                {
                    return this.reinfSection.CrossSection.Components.Items.IndexOf(comp);
                }
            }
            return 0;
        }

        /// <summary>
        /// Only an exact Rectangle2DSlab or Rectangle2D geometry of the first component gives its
        /// width; any other case returns 1, so slab counts and spacings become per unit width.
        /// </summary>
        private double SlabWidth()
        {
            if (this.reinfSection != null && this.reinfSection.CrossSection != null && this.reinfSection.CrossSection.Components != null)
            {
                ICssComponent comp = this.reinfSection.CrossSection.Components.Items.FirstOrDefault();
                if (comp != null)
                {
                    IRegion2D geom = comp.Geometry;
                    if (geom != null)
                    {
                        if (geom.GetType().Equals(typeof(Rectangle2DSlab)) || geom.GetType().Equals(typeof(Rectangle2D)))
                        {
                            return (geom as Rectangle2D).Width;
                        }
                    }
                }
            }
            return 1d;
        }

        /// <summary>
        /// Counts the bars that fit the width, rounded down; width 1.0 at spacing 0.15 gives 6. A
        /// spacing of zero gives 0.
        /// </summary>
        private int GetNumBar(double dist)
        {
            if (dist.IsZero())
            {
                return 0;
            }
            if (this.reinfSection != null && this.reinfSection.CrossSection != null && this.reinfSection.CrossSection.Components != null)
            {
                ICssComponent comp = this.reinfSection.CrossSection.Components.Items.FirstOrDefault();
                if (comp != null)
                {
                    IRegion2D geom = comp.Geometry;
                    if (geom != null)
                    {
                        if (geom.GetType().Equals(typeof(Rectangle2DSlab)) || geom.GetType().Equals(typeof(Rectangle2D)))
                        {
                            return (int)(((geom as Rectangle2D).Width / dist));
                        }
                    }
                }
            }
            else
            { 
                // Reached only when the section has no cross-section or no components. A two-way
                // slab on a 2D section then assumes unit width, for example 1/0.25 = 4 bars.
                if (this.GetLayerType() == ReinfLayerType.TwoWaySlab && this.reinfSection is IReinforcedSection2D)
                {
                    return (int)(1 / dist);
                }
            }
            return 0;
        }
        #endregion

        /// <summary>
        /// Moves a single bar, or the start of a row that is bound to no vertex of the section,
        /// straight to the point, as the row's start editor of the built layers does.
        /// </summary>
        private void SetBarPosition(double x, double y)
        {
            // A single bar moves directly; any other layer moves only the begin end of its row.
            if (data is ReinfBarsGroupSingle single)
            {
                single.SetBarPosition(x, y);
                return;
            }

            MoveRowEnds(new Point(x, y), null);
        }

        /// <summary>
        /// Moves only the end of a row, keeping its begin point.
        /// </summary>
        private void SetEndBarPosition(double x, double y)
        {
            MoveRowEnds(null, new Point(x, y));
        }

        /// <summary>
        /// A null argument keeps that end where it is. Layers that are neither between two points
        /// nor in-line only raise the change event.
        /// </summary>
        private void MoveRowEnds(Point? begin, Point? end)
        {
            var layer = data as ReinfBarsGroupBase;
            if (layer?.TypeInputPosition is BarTypePosLayerBetween2Points between)
            {
                between.SetBeginPoint(begin ?? between.BegPoint);
                between.SetEndPoint(end ?? between.EndPoint);
            }
            else if (layer?.TypeInputPosition is BarTypePosLayerInLine inLine)
            {
                // The in-line position is replaced by a between-two-points one built from the
                // resolved OutPoints. The row loses its vertex binding, and Type still reports
                // UniformBetween2 because both position types map to it.
                layer.TypeInputPosition = new BarTypePosLayerBetween2Points(begin ?? inLine.BegPoint.OutPoint, end ?? inLine.EndPoint.OutPoint);
            }

            // Raises the change event so the layer rebuilds its bars from the new position;
            // nothing happens when the data is not a ReinfBarsGroupBase.
            layer?.AddChangeInpPosDataEvent();
        }
    }
}

/*
 * Wraps one shear looped-bar layer for editing in a grid. Initialize copies the layer's values
 * into local fields. Each setter then checks a lower bound, writes the value to the layer and
 * reads it back, so the view shows what the layer kept, and announces the property and values
 * derived from it such as BarsArea. The first-bar edge distance is clamped against bar diameter,
 * mandrel and spacing, and the distance type can force it to half the spacing. The view-model also
 * listens for the layer's bar-shape event and copies the new diameter through the Diameter setter.
 */
using CI.Common.UnitConverters;
using CI.DataModel;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.Material;
using System;


namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation
{
    public class LoopedBarLayersVM : CI.Common.NotifyPropertyChangedImpl
    {
        private IShearLoopedBars loopedBarLayer;
        public LoopedBarLayersVM(IShearLoopedBars layer, IMprlItemToProjectControl mprlControler)
        {
            MprlControler = mprlControler;
            // For 2D layers this value stays, since Initialize copies the type from the layer only
            // for other layers.
            TypeFirstBarEdgeDist = TypeFirstBarEdgeDist.uncuttedLoopedBarsOvallyStirupratio;
            Initialize(layer);
        }

        public IMprlItemToProjectControl MprlControler { get; private set; }

        public int Id { get; private set; }

        double diameter;
        [Unit(UnitConverterType.Length)]
        [LimitingValues(ValueLimiting.PositiveValue, 0.001)]
        public double Diameter
        {
            get { return this.diameter; }
            set
            {
                // Values below 0.001, and equal values, are dropped without writing to the layer
                // or notifying.
                if (this.diameter != value && value.IsGreaterOrEqual(0.001))
                {
                    this.loopedBarLayer.Diameter = value; this.diameter = this.loopedBarLayer.Diameter;
                    this.OnPropertyChanged("Diameter");
                    // BarsArea is computed from the diameter, so the view is told to re-read it as
                    // well.
                    this.OnPropertyChanged("BarsArea");
                }
            }
        }
        IMaterial material;
        public IMaterial Material
        {
            get { return this.material; }
            set
            {
                if (this.material != value)
                {
                    // A material that is not an IMatReinforcement reaches the layer as null; the
                    // field then takes whatever the layer returns.
                    this.loopedBarLayer.Material = value as IMatReinforcement;
                    this.material = this.loopedBarLayer.Material;
                    this.OnPropertyChanged("Material");
                }
            }
        }

        double innerDiameterOfMandrel;
        [LimitingValues(ValueLimiting.PositiveValue, 1)]
        [Unit(UnitConverterType.DiameterOfMandrel)]
        public double InnerDiameterOfMandrel
        {
            get { return this.innerDiameterOfMandrel; }
            set
            {
                if (this.innerDiameterOfMandrel != value && value.IsGreaterOrEqual(1))
                {
                    this.loopedBarLayer.InnerDiameterOfMandrel = value; this.innerDiameterOfMandrel = this.loopedBarLayer.InnerDiameterOfMandrel;
                    this.OnPropertyChanged("InnerDiameterOfMandrel");
                }
            }
        }
        double barsDistanceFirstDir;
        [Unit(UnitConverterType.Length)]
        [LimitingValues(ValueLimiting.PositiveValue, 0.01)]
        public double BarsDistanceFirstDir
        {
            get { return this.barsDistanceFirstDir; }
            set
            {
                if (this.barsDistanceFirstDir != value && value.IsGreaterOrEqual(0.01))
                {
                    this.loopedBarLayer.BarsDistanceFirstDir = value; this.barsDistanceFirstDir = this.loopedBarLayer.BarsDistanceFirstDir;
                    // With the ratio distance type, the first bar sits at half the new spacing;
                    // for example, a spacing of 0.2 gives 0.1.
                    if (TypeFirstBarEdgeDist == TypeFirstBarEdgeDist.uncuttedLoopedBarsOvallyStirupratio)
                    {
                        FirstBarEdgeDist = BarsDistanceFirstDir / 2;
                    }
                    this.OnPropertyChanged("BarsDistanceFirstDir");
                    // NumBarsFirstDir is read straight from the layer, so it is re-announced
                    // together with the spacing.
                    this.OnPropertyChanged("NumBarsFirstDir");
                    this.OnPropertyChanged("BarsArea");
                }
            }
        }
        public double NumBarsFirstDir
        {
            get { return this.loopedBarLayer.NumBarsFirstDir; }
        }

        double barsDistanceSecondDir;
        [Unit(UnitConverterType.Length)]
        [LimitingValues(ValueLimiting.PositiveValue, 0.01)]
        public double BarsDistanceSecondDir
        {
            get { return this.barsDistanceSecondDir; }
            set
            {
                if (this.barsDistanceSecondDir != value && value.IsGreaterOrEqual(0.01))
                {
                    this.loopedBarLayer.BarsDistanceSecondDir = value; this.barsDistanceSecondDir = this.loopedBarLayer.BarsDistanceSecondDir;
                    this.OnPropertyChanged("BarsDistanceSecondDir");
                    this.OnPropertyChanged("BarsArea");
                }
            }
        }
        double upperCover;
        [Unit(UnitConverterType.Length)]
        [LimitingValues(ValueLimiting.PositiveValue, 0)]
        public double UpperCover
        {
            get { return this.upperCover; }
            set
            {
                if (this.upperCover != value && value.IsGreaterOrEqual(0))
                {
                    this.loopedBarLayer.UpperCover = value; this.upperCover = this.loopedBarLayer.UpperCover;
                    this.OnPropertyChanged("UpperCover");
                }
            }
        }
        double lowerCover;
        [Unit(UnitConverterType.Length)]
            [LimitingValues(ValueLimiting.PositiveValue, 0)]
        public double LowerCover
        {
            get { return this.lowerCover; }
            set
            {
                if (this.lowerCover != value && value.IsGreaterOrEqual(0))
                {
                    this.loopedBarLayer.LowerCover = value; this.lowerCover = this.loopedBarLayer.LowerCover;
                    this.OnPropertyChanged("LowerCover");
                }
            }
        }

        double endEdgeLength;
        [Unit(UnitConverterType.Length)]
        [LimitingValues(ValueLimiting.PositiveValue, 0)]
        public double EndEdgeLength
        {
            get { return this.endEdgeLength; }
            set
            {
                if (this.endEdgeLength != value && value.IsGreaterOrEqual(0))
                {
                    this.loopedBarLayer.EndEdgeLength = value; this.endEdgeLength = this.loopedBarLayer.EndEdgeLength;
                    this.OnPropertyChanged("EndEdgeLength");
                }
            }
        }
        double layerAngle;
        [Unit(UnitConverterType.LayerAngle)]
        [LimitingValues(-90, 90)]
        public double LayerAngle
        {
            get { return this.layerAngle; }
            set
            {
                if (this.layerAngle != value)
                {
                    // Only 2D layers carry an angle; for other layers the value is ignored and no
                    // notification is raised.
                    var loopedBarLayer2D = this.loopedBarLayer as IShearLoopedBars2D;
                    if (loopedBarLayer2D != null)
                    {
                        loopedBarLayer2D.LayerAngle = value;
                        this.layerAngle = loopedBarLayer2D.LayerAngle;
                        this.OnPropertyChanged("LayerAngle");
                    }
                }
            }
        }

        public double BarsArea
        {
            get
            {
                var lbl2D = this.loopedBarLayer as IShearLoopedBars2D;
                // For 2D layers with both spacings positive, this gives bar area per unit of
                // surface. A diameter of 0.01 gives π·0.01²/4 ≈ 7.854e-5, and dividing by spacings
                // of 0.2 and 0.2 gives ≈ 1.963e-3.
                if (lbl2D != null && BarsDistanceFirstDir.IsGreater(0) && BarsDistanceSecondDir.IsGreater(0))
                {
                    return (Math.PI * Math.Pow(Diameter, 2) / 4) / BarsDistanceFirstDir / BarsDistanceSecondDir;
                }
                else
                {
                    // Other layers, or a 2D layer with a zero spacing, give one bar's area times
                    // NumBarsFirstDir; for example, 7.854e-5 × 5 ≈ 3.927e-4.
                    return (Math.PI * Math.Pow(Diameter, 2) / 4)* NumBarsFirstDir;
                }
            }
        }
        private double? firstBarEdgeDist;

        [LimitingValues(0, 1000)]
        [Unit(UnitConverterType.Length)]
        public double? FirstBarEdgeDist
        {
            get
            {
                return firstBarEdgeDist;

            }
            set
            {
                // A null value throws at value.Value; while no value is stored yet, any value
                // passes this check.
                if (!this.firstBarEdgeDist.HasValue || !this.firstBarEdgeDist.Value.IsEqual(value.Value))
                {
                    this.firstBarEdgeDist = value;
                    // The minimum is the diameter times InnerDiameterOfMandrel (at least 1),
                    // halved, plus one diameter; for a diameter of 0.01 and a mandrel of 4 this
                    // gives 0.01·4/2 + 0.01 = 0.03.
                    double minFirBarEdDi = this.Diameter * Math.Max(this.InnerDiameterOfMandrel, 1) / 2 + this.Diameter;
                    this.firstBarEdgeDist = Math.Max(value.Value, minFirBarEdDi);
                    // With a spacing of 0.2 the result lies in [0.03, 0.17], so 0.01 becomes 0.03
                    // and 0.19 becomes 0.17. The upper clamp runs last, so when the spacing is
                    // under twice the minimum it wins; a spacing of 0.05 gives 0.02.
                    this.firstBarEdgeDist = Math.Min(this.firstBarEdgeDist.Value, this.BarsDistanceFirstDir - minFirBarEdDi);
                    // The ratio type overrides the clamped value with exactly half the spacing.
                    if (typeFirstBarEdgeDist == TypeFirstBarEdgeDist.uncuttedLoopedBarsOvallyStirupratio)
                    {
                        this.firstBarEdgeDist = BarsDistanceFirstDir / 2;
                    }
                    this.loopedBarLayer.FirstBarEdgeDist = this.firstBarEdgeDist.Value;
                    this.OnPropertyChanged("FirstBarEdgeDist");
                }
            }
        }

        TypeFirstBarEdgeDist typeFirstBarEdgeDist;
        public TypeFirstBarEdgeDist TypeFirstBarEdgeDist
        {
            get
            {
                return typeFirstBarEdgeDist;

            }
            set
            {
                if (this.typeFirstBarEdgeDist != value)
                {
                    this.typeFirstBarEdgeDist = value;
                    this.loopedBarLayer.TypeFirstBarEdgeDist = this.typeFirstBarEdgeDist;
                    // Resets the edge distance for the new type through its setter, so it is
                    // clamped or set to half the spacing; if the stored value already equals half
                    // the spacing, nothing is written.
                    this.FirstBarEdgeDist = BarsDistanceFirstDir / 2;
                    this.OnPropertyChanged("TypeFirstBarEdgeDist");
                }
            }
        }
        public void ChangeActualLoopedBarLayer()
        {
            // Forwards to the layer; the presentation calls this when its row is the only newly
            // selected row.
            this.loopedBarLayer.AddChangeActualSelectedLoopedBarEvent();
        }
        /// <summary>
        /// Copies the layer's state and subscribes to its bar-shape event. The layer must be a
        /// ShearLoopedBars, because the subscription casts to it; any other implementation makes
        /// the cast null and the access throw.
        /// </summary>
        private void Initialize(IShearLoopedBars layer)
        {
            this.loopedBarLayer = layer;
            this.Id = layer.Id;
            // Fields are set directly rather than through the setters, so nothing is written back
            // to the layer and no notifications fire.
            this.diameter = layer.Diameter;
            this.material = layer.Material;
            this.innerDiameterOfMandrel = layer.InnerDiameterOfMandrel;
            this.barsDistanceFirstDir = layer.BarsDistanceFirstDir;
            this.barsDistanceSecondDir = layer.BarsDistanceSecondDir;
            this.upperCover = layer.UpperCover;
            this.lowerCover = layer.LowerCover;
            this.endEdgeLength = layer.EndEdgeLength;
            // 2D layers supply only the angle and leave the edge-distance value null; other layers
            // supply the edge-distance type and value and leave layerAngle at 0.
            if (layer is IShearLoopedBars2D)
            {
                this.layerAngle = (layer as IShearLoopedBars2D).LayerAngle;
            }
            else
            {
                this.typeFirstBarEdgeDist = layer.TypeFirstBarEdgeDist;
                this.firstBarEdgeDist = layer.FirstBarEdgeDist;
            }

            (this.loopedBarLayer as GALVENO.Services.Concrete.ReinforcedSection.ShearLoopedBars).EventChangeBarShape += LoopedBarLayersVM_EventChangeLoopedBarLayerDiameter;
        }

        private void LoopedBarLayersVM_EventChangeLoopedBarLayerDiameter(Object sender)
        {
            // Goes through the Diameter setter, so the value is bound-checked, written back to the
            // layer and announced together with BarsArea; an unchanged diameter does nothing.
            this.Diameter = ((sender as IShearLoopedBars).Diameter);
        }
    }
}

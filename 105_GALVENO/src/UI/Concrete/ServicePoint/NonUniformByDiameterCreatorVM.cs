/*
 * A view-model over a ReinfCreatorNonUniformBeamBase. Almost every input property reads and writes
 * straight through to Creator, so Creator holds the state; the class itself keeps only two display
 * flags, which the constructor computes once. Setters that change a design input set
 * IsDesignCalculated to false. That writes Creator's flag and re-announces all six area and ratio
 * properties. The layer visibility getters chain from the last layer back to the second.
 * StartDesign runs Creator's design and then re-announces the layer, area, ratio and flag
 * properties.
 */
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Concrete.ServicePoint;
using CI.Common;

namespace GALVENO.UI.Concrete.ServicePoint
{
    internal class NonUniformByDiameterCreatorVM : NotifyPropertyChangedImpl
    {
        /// <summary>
        /// Getters and setters forward to this object. Replacing it after construction does not
        /// recompute DisplayDetailingReinfGroup or DisplayStirrupEdgeLength, and it announces no
        /// change.
        /// </summary>
        public ReinfCreatorNonUniformBeamBase Creator { get; set; }

        internal NonUniformByDiameterCreatorVM(ReinfCreatorNonUniformBeamBase creator)
        {
            // Creator has to be assigned first, because both helper methods below read it.
            Creator = creator;
            // Evaluated only here, so later changes to Creator do not update this flag.
            DisplayDetailingReinfGroup = GetDisplayDetailingReinfGroup();
            DisplayStirrupEdgeLength = GetDisplayStirrupEdgeLength();
        }

        #region Reinforcement group
        #region Longitudinal bars material

        public GALVENO.StructModel.Libraries.Material.IMatReinforcement LongReinfMaterial
        {
            get { return Creator.LongReinfMaterial; }
            // The setter does not compare values, so assigning the same material still clears
            // IsDesignCalculated. This property's own name is never announced; only the flag's
            // setter announces anything.
            set
            {
                Creator.LongReinfMaterial = value;
                IsDesignCalculated = false;
            }
        }

        #endregion Longitudinal bars material

        #region LayerDefinition
        #region Upper layer

        public string UpperLayer1
        {
            get { return Creator.UpperLayer1; }
            set
            {
                // The string != test compares content, so retyping the same text does nothing and
                // keeps the current design.
                if (value != Creator.UpperLayer1)
                {
                    Creator.UpperLayer1 = value;
                    OnPropertyChanged("UpperLayer1");
                    // All four visibility flags are announced because each one depends on the
                    // flags after it. Changing one entry can flip any earlier row.
                    OnPropertyChanged("UpperLayer2Visibility");
                    OnPropertyChanged("UpperLayer3Visibility");
                    OnPropertyChanged("UpperLayer4Visibility");
                    OnPropertyChanged("UpperLayer5Visibility");
                    IsDesignCalculated = false;
                    // Only the first layer's setter also names the area and ratio. The other layer
                    // setters rely on the IsDesignCalculated setter to announce them.
                    OnPropertyChanged("UpperArea");
                    OnPropertyChanged("UpperRatio");
                }
            }
        }

        /// <summary>
        /// Layers 2 to 5 follow the layer 1 pattern, but they do not list UpperArea and UpperRatio
        /// themselves.
        /// </summary>
        public string UpperLayer2
        {
            get { return Creator.UpperLayer2; }
            set
            {
                if (value != Creator.UpperLayer2)
                {
                    Creator.UpperLayer2 = value;
                    OnPropertyChanged("UpperLayer2");
                    OnPropertyChanged("UpperLayer2Visibility");
                    OnPropertyChanged("UpperLayer3Visibility");
                    OnPropertyChanged("UpperLayer4Visibility");
                    OnPropertyChanged("UpperLayer5Visibility");
                    IsDesignCalculated = false;
                }
            }
        }

        public string UpperLayer3
        {
            get { return Creator.UpperLayer3; }
            set
            {
                if (value != Creator.UpperLayer3)
                {
                    Creator.UpperLayer3 = value;
                    OnPropertyChanged("UpperLayer3");
                    OnPropertyChanged("UpperLayer2Visibility");
                    OnPropertyChanged("UpperLayer3Visibility");
                    OnPropertyChanged("UpperLayer4Visibility");
                    OnPropertyChanged("UpperLayer5Visibility");
                    IsDesignCalculated = false;
                }
            }
        }

        public string UpperLayer4
        {
            get { return Creator.UpperLayer4; }
            set
            {
                if (value != Creator.UpperLayer4)
                {
                    Creator.UpperLayer4 = value;
                    OnPropertyChanged("UpperLayer4");
                    OnPropertyChanged("UpperLayer2Visibility");
                    OnPropertyChanged("UpperLayer3Visibility");
                    OnPropertyChanged("UpperLayer4Visibility");
                    OnPropertyChanged("UpperLayer5Visibility");
                    IsDesignCalculated = false;
                }
            }
        }

        public string UpperLayer5
        {
            get { return Creator.UpperLayer5; }
            set
            {
                if (value != Creator.UpperLayer5)
                {
                    Creator.UpperLayer5 = value;
                    OnPropertyChanged("UpperLayer5");
                    OnPropertyChanged("UpperLayer2Visibility");
                    OnPropertyChanged("UpperLayer3Visibility");
                    OnPropertyChanged("UpperLayer4Visibility");
                    OnPropertyChanged("UpperLayer5Visibility");
                    IsDesignCalculated = false;
                }
            }
        }

        /// <summary>
        /// Row 2 shows if layer 1 has text or any later row is visible. Example: only UpperLayer3
        /// is "x". Row 5 is hidden, because layers 4 and 5 are empty. Row 4 shows, because layer 3
        /// has text. Rows 3 and 2 show because the row after them does. Row 1 has no flag.
        /// </summary>
        public bool UpperLayer2Visibility
        {
            get
            {
                // The layer strings must be non-null, because Equals is called on the instance.
                // Whitespace-only text counts as an entry.
                return !UpperLayer1.Equals(string.Empty) || UpperLayer3Visibility;
            }
        }
        public bool UpperLayer3Visibility
        {
            get
            {
                return !UpperLayer2.Equals(string.Empty) || UpperLayer4Visibility;
            }
        }

        public bool UpperLayer4Visibility
        {
            get
            {
                return !UpperLayer3.Equals(string.Empty) || UpperLayer5Visibility;
            }
        }

        public bool UpperLayer5Visibility
        {
            get
            {
                // Every time the entry of any layer expando changes re-evaluate the last one visibility
                return !UpperLayer4.Equals(string.Empty) || !UpperLayer5.Equals(string.Empty);
            }
        }

        #endregion UpperLayer

        #region Lower layer

        /// <summary>
        /// The lower side mirrors the upper side's setters and visibility chain exactly, using the
        /// Lower* members of Creator.
        /// </summary>
        public string LowerLayer1
        {
            get { return Creator.LowerLayer1; }
            set
            {
                if (value != Creator.LowerLayer1)
                {
                    Creator.LowerLayer1 = value;
                    OnPropertyChanged("LowerLayer1");
                    OnPropertyChanged("LowerLayer2Visibility");
                    OnPropertyChanged("LowerLayer3Visibility");
                    OnPropertyChanged("LowerLayer4Visibility");
                    OnPropertyChanged("LowerLayer5Visibility");
                    IsDesignCalculated = false;
                    OnPropertyChanged("LowerArea");
                    OnPropertyChanged("LowerRatio");
                }
            }
        }

        public string LowerLayer2
        {
            get { return Creator.LowerLayer2; }
            set
            {
                if (value != Creator.LowerLayer2)
                {
                    Creator.LowerLayer2 = value;
                    OnPropertyChanged("LowerLayer2");
                    OnPropertyChanged("LowerLayer2Visibility");
                    OnPropertyChanged("LowerLayer3Visibility");
                    OnPropertyChanged("LowerLayer4Visibility");
                    OnPropertyChanged("LowerLayer5Visibility");
                    IsDesignCalculated = false;
                }
            }
        }

        public string LowerLayer3
        {
            get { return Creator.LowerLayer3; }
            set
            {
                if (value != Creator.LowerLayer3)
                {
                    Creator.LowerLayer3 = value;
                    OnPropertyChanged("LowerLayer3");
                    OnPropertyChanged("LowerLayer2Visibility");
                    OnPropertyChanged("LowerLayer3Visibility");
                    OnPropertyChanged("LowerLayer4Visibility");
                    OnPropertyChanged("LowerLayer5Visibility");
                    IsDesignCalculated = false;
                }
            }
        }

        public string LowerLayer4
        {
            get { return Creator.LowerLayer4; }
            set
            {
                if (value != Creator.LowerLayer4)
                {
                    Creator.LowerLayer4 = value;
                    OnPropertyChanged("LowerLayer4");
                    OnPropertyChanged("LowerLayer2Visibility");
                    OnPropertyChanged("LowerLayer3Visibility");
                    OnPropertyChanged("LowerLayer4Visibility");
                    OnPropertyChanged("LowerLayer5Visibility");
                    IsDesignCalculated = false;
                }
            }
        }

        public string LowerLayer5
        {
            get { return Creator.LowerLayer5; }
            set
            {
                if (value != Creator.LowerLayer5)
                {
                    Creator.LowerLayer5 = value;
                    OnPropertyChanged("LowerLayer5");
                    OnPropertyChanged("LowerLayer2Visibility");
                    OnPropertyChanged("LowerLayer3Visibility");
                    OnPropertyChanged("LowerLayer4Visibility");
                    OnPropertyChanged("LowerLayer5Visibility");
                    IsDesignCalculated = false;
                }
            }
        }

        public bool LowerLayer2Visibility
        {
            get
            {
                // Same chain as the upper side. For example, if only LowerLayer5 has text, rows 2
                // to 5 are all visible.
                return !LowerLayer1.Equals(string.Empty) || LowerLayer3Visibility;
            }
        }
        public bool LowerLayer3Visibility
        {
            get
            {
                return !LowerLayer2.Equals(string.Empty) || LowerLayer4Visibility;
            }
        }
        public bool LowerLayer4Visibility
        {
            get
            {
                return !LowerLayer3.Equals(string.Empty) || LowerLayer5Visibility;
            }
        }
        public bool LowerLayer5Visibility
        {
            get
            {
                return !LowerLayer4.Equals(string.Empty) || !LowerLayer5.Equals(string.Empty);
            }
        }
        #endregion Lower layer

        #endregion LayerDefinition

        #region Layer distance

        public BarDistanceType TypeLayerDistance
        {
            get { return Creator.TypeLayerDistance; }
            set
            {
                if (value != Creator.TypeLayerDistance)
                {
                    Creator.TypeLayerDistance = value;
                    OnPropertyChanged("TypeLayerDistance");
                    // DisplayUserLayerDistance is derived from this value, so it is announced
                    // here.
                    OnPropertyChanged("DisplayUserLayerDistance");
                    IsDesignCalculated = false;
                }
            }
        }

        public double UserLayerDistanceUpper
        {
            get { return Creator.UserLayerDistanceUpper; }
            set
            {
                if (value != Creator.UserLayerDistanceUpper)
                {
                    Creator.UserLayerDistanceUpper = value;
                    OnPropertyChanged("UserLayerDistanceUpper");
                    IsDesignCalculated = false;
                }
            }
        }

        public double UserLayerDistanceLower
        {
            get { return Creator.UserLayerDistanceLower; }
            set
            {
                if (value != Creator.UserLayerDistanceLower)
                {
                    Creator.UserLayerDistanceLower = value;
                    OnPropertyChanged("UserLayerDistanceLower");
                    IsDesignCalculated = false;
                }
            }
        }

        public bool DisplayUserLayerDistance
        {
            // True only for BarDistanceType.Defined. Every other distance type hides the
            // user-entered distances.
            get { return (TypeLayerDistance == BarDistanceType.Defined); }
        }

        #endregion Layer distance

        #region Add bars for detailing.
        /// <summary>
        /// An auto property set once by the constructor. Assigning it later announces nothing and
        /// does not refresh DisplayDetailingReinfDiameter.
        /// </summary>
        public bool DisplayDetailingReinfGroup
        { get; set; }

        public bool AddBarsForDetailing
        {
            get { return Creator.AddBarsForDetailing; }
            set
            {
                // Unlike most inputs, toggling this does not clear IsDesignCalculated. It only
                // refreshes the dependent display flag.
                if (value != Creator.AddBarsForDetailing)
                {
                    Creator.AddBarsForDetailing = value;
                    OnPropertyChanged("AddBarsForDetailing");
                    OnPropertyChanged("DisplayDetailingReinfDiameter");
                }
            }
        }

        public double DetailingLongReinfDiameter
        {
            get { return Creator.DetailingLongReinfDiameter; }
            set
            {
                if (value != Creator.DetailingLongReinfDiameter)
                {
                    Creator.DetailingLongReinfDiameter = value;
                    OnPropertyChanged("DetailingLongReinfDiameter");
                    IsDesignCalculated = false;
                }
            }
        }

        public int NumberReinfBarsSide
        {
            get { return Creator.NumberReinfBarsSide; }
            set
            {
                if (value != Creator.NumberReinfBarsSide)
                {
                    Creator.NumberReinfBarsSide = value;
                    OnPropertyChanged("NumberReinfBarsSide");
                    IsDesignCalculated = false;
                }
            }
        }

        public double SideLongReinfDiameter
        {
            get { return Creator.SideLongReinfDiameter; }
            set
            {
                if (value != Creator.SideLongReinfDiameter)
                {
                    Creator.SideLongReinfDiameter = value;
                    OnPropertyChanged("SideLongReinfDiameter");
                    IsDesignCalculated = false;
                }
            }
        }

        public bool DisplayDetailingReinfDiameter
        {
            // Example: with a ReinfCreatorNonUniformRect2Cut creator the group flag is false, so
            // this stays false even when AddBarsForDetailing is true.
            get { return DisplayDetailingReinfGroup && AddBarsForDetailing; }
        }
        #endregion Add bars for detailing.
        #endregion Reinforcement group

        #region StirrupGroup
        #region Diameter mandrel

        public bool DiameterOfMandrelByCode
        {
            get { return Creator.DiameterOfMandrelByCode; }
            set
            {
                // Changing this choice does not clear IsDesignCalculated.
                if (value != Creator.DiameterOfMandrelByCode)
                {
                    Creator.DiameterOfMandrelByCode = value;
                    OnPropertyChanged("DiameterOfMandrelByCode");
                }
            }
        }

        public double StirrupDiameter
        {
            get { return Creator.StirrupDiameter; }
            set
            {
                if (value != Creator.StirrupDiameter)
                {
                    Creator.StirrupDiameter = value;
                    OnPropertyChanged("StirrupDiameter");
                    IsDesignCalculated = false;
                }
            }
        }

        public GALVENO.StructModel.Libraries.Material.IMatReinforcement StirrupMaterial
        {
            get { return Creator.StirrupMaterial; }
            // Like LongReinfMaterial, this has no equality check and no notification under its own
            // name. The assignment always clears IsDesignCalculated.
            set
            {
                Creator.StirrupMaterial = value;
                IsDesignCalculated = false;
            }
        }

        public double InnerDiameterOfMandrel
        {
            get { return Creator.InnerDiameterOfMandrel; }
            set
            {
                if (value != Creator.InnerDiameterOfMandrel)
                {
                    Creator.InnerDiameterOfMandrel = value;
                    OnPropertyChanged("InnerDiameterOfMandrel");
                    IsDesignCalculated = false;
                }
            }
        }

        #endregion Diameter mandrel

        #region Torsion
        public bool TorsionCheck
        {
            get { return Creator.TorsionCheck; }
            set
            {
                if (value != Creator.TorsionCheck)
                {
                    Creator.TorsionCheck = value;
                    OnPropertyChanged("TorsionCheck");
                    IsDesignCalculated = false;
                }
            }
        }
        #endregion Torsion

        #region StirrupDistance

        public double StirrupCover
        {
            get { return Creator.StirrupCover; }
            set
            {
                if (value != Creator.StirrupCover)
                {
                    Creator.StirrupCover = value;
                    OnPropertyChanged("StirrupCover");
                    IsDesignCalculated = false;
                }
            }
        }

        public double BaseStirrupDistance
        {
            get { return Creator.BaseStirrupDistance; }
            set
            {
                if (value != Creator.BaseStirrupDistance)
                {
                    Creator.BaseStirrupDistance = value;
                    OnPropertyChanged("BaseStirrupDistance");
                    IsDesignCalculated = false;
                }
            }
        }
        #endregion StirrupDistance

        #region Max shear reinf. distance
        public bool MaxShearReinfDistanceByCode
        {
            get { return Creator.MaxShearReinfDistanceByCode; }
            set
            {
                if (value != Creator.MaxShearReinfDistanceByCode)
                {
                    Creator.MaxShearReinfDistanceByCode = value;
                    OnPropertyChanged("MaxShearReinfDistanceByCode");
                    IsDesignCalculated = false;
                }
            }
        }

        #endregion Max shear reinf. distance

        #region Stirrup edge length
        public double StirrupEdgeLength
        {
            get { return Creator.StirrupEdgeLength; }
            set
            {
                if (value != Creator.StirrupEdgeLength)
                {
                    Creator.StirrupEdgeLength = value;
                    OnPropertyChanged("StirrupEdgeLength");
                    IsDesignCalculated = false;
                }
            }
        }

        /// <summary>
        /// Set once in the constructor. It is false only when Creator's StirrupEdgeLength was NaN
        /// at that moment.
        /// </summary>
        public bool DisplayStirrupEdgeLength
        { get; set; }
        #endregion Stirrup edge length
        #endregion StirrupGroup

        #region Design areas

        #region Upper
        public double UpperDesignArea
        {
            get { return Creator.UpperDesignArea; }
            set
            {
                // UpperRatio divides this value, but this setter announces only UpperDesignArea.
                // The ratio is re-announced by StartDesign or when IsDesignCalculated is cleared.
                if (value != Creator.UpperDesignArea)
                {
                    Creator.UpperDesignArea = value;
                    OnPropertyChanged("UpperDesignArea");
                    // Design area does not affect the area and ratio
                }
            }
        }

        public double UpperArea
        {
            // Computed by Creator on every read. The empty setter discards any assigned value.
            get { return Creator.GetUpperArea(); }
            set { }
        }

        public double UpperRatio
        {
            // Example: design area 4.0 and provided area 5.0 give 0.8. A provided area that IsZero
            // treats as zero at the 1e-9 tolerance gives 0 instead of a division.
            get { return !UpperArea.IsZero(1e-9) ? UpperDesignArea / UpperArea : 0; }
            set { }
        }

        #endregion Upper

        #region Lower
        public double LowerDesignArea
        {
            get { return Creator.LowerDesignArea; }
            set
            {
                if (value != Creator.LowerDesignArea)
                {
                    // As on the upper side, LowerRatio uses this value, but only StartDesign or
                    // clearing IsDesignCalculated re-announces it.
                    Creator.LowerDesignArea = value;
                    OnPropertyChanged("LowerDesignArea");
                    // Design area does not affect the area and ratio
                }
            }
        }

        public double LowerArea
        {
            get { return Creator.GetLowerArea(); }
            set { }
        }

        public double LowerRatio
        {
            // Example: design area 3.0 over provided area 6.0 gives 0.5. A provided area of zero
            // gives 0.
            get { return !LowerArea.IsZero(1e-9) ? LowerDesignArea / LowerArea : 0; }
            set { }
        }
        #endregion Lower

        #region Stirrup

        /// <summary>
        /// Changing cuts clears IsDesignCalculated, which also refreshes StirrupsArea and
        /// StirrupsRatio.
        /// </summary>
        public double StirrupsCuts
        {
            get { return Creator.StirrupsCuts; }
            set
            {
                if (value != Creator.StirrupsCuts)
                {
                    Creator.StirrupsCuts = value;
                    OnPropertyChanged("StirrupsCuts");
                    // Stirrups cuts change the provided area and ratio
                    IsDesignCalculated = false;
                }
            }
        }

        public double StirrupsDesignArea
        {
            get { return Creator.StirrupsDesignArea; }
            set
            {
                if (value != Creator.StirrupsDesignArea)
                {
                    // StirrupsRatio uses this value, but this setter announces only
                    // StirrupsDesignArea.
                    Creator.StirrupsDesignArea = value;
                    OnPropertyChanged("StirrupsDesignArea");
                    // Design area does not affect the area and ratio
                }
            }
        }

        public double StirrupsArea
        {
            get
            {
                // The spacing check stops a division by zero. A spacing within 1e-6 of zero, or no
                // Creator, gives an area of 0.
                if (Creator != null && !BaseStirrupDistance.IsZero(1e-6)) // Stirrups failed etc.
                    return StirrupsCuts * StirrupDiameter * StirrupDiameter * System.Math.PI / (4 * BaseStirrupDistance);
                return 0;
            }
            set { }
        }

        public double StirrupsRatio
        {
            // Example: a design value of 0.5 over a provided 0.785 gives ≈ 0.64. When StirrupsArea
            // is zero the ratio is 0.
            get { return !StirrupsArea.IsZero(1e-9) ? StirrupsDesignArea / StirrupsArea : 0; }
            set { }
        }
        #endregion
        #endregion

        #region Design

        public bool IsDesignCalculated
        {
            // This is the one place where input changes make the computed areas and ratios
            // refresh. Every call announces them, whether or not the flag's value changed.
            set
            {
                Creator.IsDesignCalculated = value;
                OnPropertyChanged("IsDesignCalculated");

                // Invalidate areas and ratios
                OnPropertyChanged("UpperArea");
                OnPropertyChanged("UpperRatio");
                OnPropertyChanged("LowerArea");
                OnPropertyChanged("LowerRatio");
                OnPropertyChanged("StirrupsArea");
                OnPropertyChanged("StirrupsRatio");
            }
            get { return Creator.IsDesignCalculated; }
        }

        public bool IsDesignAvailable
        {
            // The value comes only from Creator. The empty setter ignores assignments, and nothing
            // in this class announces the property.
            get { return Creator.IsDesignAvailable; }
            set
            {
            }
        }

        #region StartDesign
        /// <summary>
        /// Returns false when there is no Creator; otherwise it returns Creator.StartDesign's
        /// result. The announcements below run on success and on failure. Only the first layer of
        /// each side is re-announced; layers 2 to 5 and the visibility flags are not.
        /// </summary>
        public bool StartDesign()
        {
            if (Creator != null)
            {
                bool success = Creator.StartDesign();
                OnPropertyChanged("UpperLayer1");
                OnPropertyChanged("LowerLayer1");
                OnPropertyChanged("UpperDesignArea");
                OnPropertyChanged("UpperArea");
                OnPropertyChanged("UpperRatio");
                OnPropertyChanged("LowerDesignArea");
                OnPropertyChanged("LowerArea");
                OnPropertyChanged("LowerRatio");
                OnPropertyChanged("StirrupsDesignArea");
                OnPropertyChanged("StirrupsArea");
                OnPropertyChanged("StirrupsRatio");
                OnPropertyChanged("IsDesignCalculated");
                return success;
            }
            return false;
        }

        #endregion StartDesign

        #endregion Design

        private bool GetDisplayDetailingReinfGroup()
        {
            // False only for a ReinfCreatorNonUniformRect2Cut. A null Creator or any other subtype
            // gives true, so the detailing group is shown.
            return !(Creator != null && (Creator as ReinfCreatorNonUniformRect2Cut) != null);
        }

        private bool GetDisplayStirrupEdgeLength()
        {
            // A NaN edge length hides the edge length input. A null Creator or any real number
            // shows it.
            return !(Creator != null && double.IsNaN(Creator.StirrupEdgeLength));
        }
    }
}

/*
 * Holds the settings for one analysis run as a serializable data object, grouped into mesh
 * geometry, load increments, bond, reinforcement ratio, 2D topology, concrete material and solver
 * options. The constructor fills in defaults, and every member is a plain auto-property with no
 * validation, so callers can set any value and nothing here checks ranges or consistency between
 * related settings. Because the class is marked [DataContract], serialization is opt-in, and only
 * properties carrying [DataMember] are written and read.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.DRDesign.Data
{
    [DataContract]
    public class AnalysisSetupData : DRDesignCmdData
    {
        /// <summary>
        /// Sets the defaults a new instance starts with. Properties it does not assign keep the
        /// language defaults: UseNonEquidistantIncrements, UseAveragingOnConcreteStrain and
        /// UseAveragingOnConcreteSoftening start false, while TopoNlMinVolumeFraction,
        /// TopoNlNumberDirection, MinRelativeCircleDiameter and MaxRelativeCircleDiameter start at
        /// 0.
        /// </summary>
        public AnalysisSetupData()
        {
            MaxMassiveElementSize = 0.2;
            MinNumMassiveElement = 15;
            MeshDensity = 1.0;
            MeshAdvancedRestriction = true;
            UseBondModel = false;
            NumberOfIncrementPrestressing = 1;
            NumberOfIncrementVariable = 1;
            NumberOfIncrement = 1;
            // Each increment list starts with a single entry of 1, matching the increment counts
            // of 1 set just above. The class does not keep a count and its list in step, so
            // changing one later leaves the other as it was.
            NonEquidistantIncrementPrestressing = new List<double>() { 1 };
            NonEquidistantIncrement = new List<double>() { 1 };
            NonEquidistantIncrementVariable = new List<double>() { 1 };
            StopAtLimitStrain = true;
            CrackNonAutomaticTensStiff = true;
            // Both coefficient maps start empty rather than null, so no end type has a coefficient
            // until entries are added, and a lookup by key on a fresh instance finds nothing.
            BarEndCoeffs = new Dictionary<LongReinfEndType, double>();
            StirrupEndCoeffs = new Dictionary<StirrupEndType, double>();
            BondCoeffKg = 0.2;
            BondCoeffRf = 1.0;
            BondFbdCoeff = 0.1;
            BondStrainLimitCoeff = 10.0;
            AlphaBondStrainLimitCoeff = 1e-5;
            BarEndKSNCoeff = 0.01;
            BarEndStrainLimitCoeff = 0.1;
            BondTndCoeffKg = 5.0;
            BondTndCoeffRf = 0.3;
            BondTndFbdCoeff = 1.5;
            BondTndStrainLimitCoeff = 0.1;
            AlphaBondTndStrainLimitCoeff = 10.0;
            BondTndCoeffTL = 1e-5;
            BondTndCoeffTL2 = 8.0;
            HaunchElementsNumber = 6;
            ReinfRationCircleDiam = 0.0;
            ReinfRationMinOverlapping = 0.5;
            ReinfRatioUseGroupAveraging = true;
            ReinfRatioDiameterForGroup = 0.8;
            ReinfRatioOverallWeightForOtherReinfInGroup = 1.0;
            ReinfRatioGroupMaxDistance = 0.1;
            TopoMinVolumeFraction = 0.2;
            TopoLevelsOfVolumeFraction = 4;
            TopoMinElementVolumeFraction = 0.01;
            TopoMaxElementVolumeFraction = 1.0;
            TopoNlStartVolumeFraction = 0.007;
            TopoNlLevelsOfVolumeFraction = 1;
            TopoNlMinElementVolumeFraction = 0.01;
            TopoNlMaxElementVolumeFraction = 0.0001;
            TensionStiffeningLambda = 0.1;
            TensionStiffeningNs = 2.0;
            CrackSpacingLambda = 1.0;
            // Convert.ToBoolean on a double returns true for any nonzero value, so this sets
            // CrackEpsCm to true; the 15.0 has no other effect.
            CrackEpsCm = Convert.ToBoolean(15.0);
            UseEta_fc = false;
            UseConcreateSoftening = false;
            MultipleFlangeDepth = 0.075;
            MaxAngleDicretization = 0.25;
            AbsoluteCircleDiameter = 0.3;
            AbsoluteEllipseRadiusA = 1.0;
            MinRelativeEllipseRatiusB = 5.0;
            // The enum is qualified through the namespace because the property being assigned has
            // the same name as its enum type.
            SolverCalculationMethod = Data.SolverCalculationMethod.NewtonRaphson;
            StartingArcLengthPrestressing = 0.5;
            MaxChangeArcLengthPrestressing = 0.6;
            StartingArcLengthPermanent = 0.5;
            MaxChangeArcLengthPermanent = 0.6;
            StartingArcLengthVariable = 0.5;
            MaxChangeArcLengthVariable = 0.6;
            MaximumNumberOfIteration = 35;
            // This second assignment overrides the earlier true, so a new instance starts with
            // CrackNonAutomaticTensStiff false. StopAtLimitStrain is also assigned twice below,
            // but both assignments are true, so the second changes nothing.
            CrackNonAutomaticTensStiff = false;
            MaximumDivergedNewtonIteration = 0;
            StopAtLimitStrain = true;
        }

        #region Geometry

        [DataMember]
        public double MaxMassiveElementSize { get; set; }

        [DataMember]
        public int MinNumMassiveElement { get; set; }

        [DataMember]
        public double MeshDensity { get; set; }

        [DataMember]
        public bool MeshAdvancedRestriction { get; set; }

        #endregion Geometry

        #region Increments

        /// <summary>
        /// The three increment counts pair with the three non-equidistant lists below:
        /// Prestressing, the unsuffixed one and Variable.
        /// </summary>
        [DataMember]
        public int NumberOfIncrementPrestressing
        { get; set; }

        [DataMember]
        public int NumberOfIncrement
        { get; set; }

        [DataMember]
        public int NumberOfIncrementVariable
        { get; set; }

        /// <summary>
        /// Not set by the constructor, so it is false by default, while the three non-equidistant
        /// lists exist anyway with their one-entry defaults.
        /// </summary>
        [DataMember]
        public bool UseNonEquidistantIncrements
        { get; set; }

        [DataMember]
        public List<double> NonEquidistantIncrementPrestressing
        { get; set; }

        [DataMember]
        public List<double> NonEquidistantIncrement
        { get; set; }

        [DataMember]
        public List<double> NonEquidistantIncrementVariable
        { get; set; }

        #endregion Increments

        #region Bonds

        [DataMember]
        public bool UseBondModel
        { get; set; }

        [DataMember]
        public bool StopAtLimitStrain
        { get; set; }

        /// <summary>
        /// Keyed by the end-type enum, so each end type holds at most one coefficient, and
        /// assigning to an existing key replaces the old value.
        /// </summary>
        [DataMember]
        public Dictionary<LongReinfEndType, double> BarEndCoeffs
        { get; set; }

        [DataMember]
        public Dictionary<StirrupEndType, double> StirrupEndCoeffs
        { get; set; }

        /// <summary>
        /// The Bond* and BondTnd* settings form two parallel groups, with the same Kg, Rf, Fbd and
        /// strain-limit names in each, and each group has its own defaults.
        /// </summary>
        [DataMember]
        public double BondCoeffKg
        { get; set; }

        [DataMember]
        public double BondCoeffRf
        { get; set; }

        [DataMember]
        public double BondFbdCoeff
        { get; set; }

        [DataMember]
        public double BondStrainLimitCoeff
        { get; set; }

        [DataMember]
        public double AlphaBondStrainLimitCoeff
        { get; set; }

        [DataMember]
        public double BarEndKSNCoeff
        { get; set; }

        [DataMember]
        public double BarEndStrainLimitCoeff
        { get; set; }

        [DataMember]
        public double BondTndCoeffKg
        { get; set; }

        [DataMember]
        public double BondTndCoeffRf
        { get; set; }

        [DataMember]
        public double BondTndFbdCoeff
        { get; set; }

        [DataMember]
        public double BondTndStrainLimitCoeff
        { get; set; }

        [DataMember]
        public double AlphaBondTndStrainLimitCoeff
        { get; set; }

        [DataMember]
        public double BondTndCoeffTL
        { get; set; }

        [DataMember]
        public double BondTndCoeffTL2
        { get; set; }

        /// <summary>
        /// Defaults to 6 and is grouped with the bond settings, although nothing in this class
        /// links it to UseBondModel.
        /// </summary>
        [DataMember]
        public int HaunchElementsNumber
        { get; set; }

        #endregion Bonds

        #region Reinforcement Ratio

        [DataMember]
        public double ReinfRationCircleDiam
        { get; set; }

        [DataMember]
        public double ReinfRationMinOverlapping
        { get; set; }

        [DataMember]
        public bool ReinfRatioUseGroupAveraging
        { get; set; }

        [DataMember]
        public double ReinfRatioDiameterForGroup
        { get; set; }

        [DataMember]
        public double ReinfRatioOverallWeightForOtherReinfInGroup
        { get; set; }

        [DataMember]
        public double ReinfRatioGroupMaxDistance
        { get; set; }

        #endregion Reinforcement Ratio

        #region Topology 2D

        [DataMember]
        public double TopoMinVolumeFraction
        { get; set; }

        [DataMember]
        public int TopoLevelsOfVolumeFraction
        { get; set; }

        [DataMember]
        public double TopoMinElementVolumeFraction
        { get; set; }

        [DataMember]
        public double TopoMaxElementVolumeFraction
        { get; set; }

        [DataMember]
        public double TopoNlStartVolumeFraction
        { get; set; }

        /// <summary>
        /// Unlike the other nonlinear topology fractions, this one gets no constructor default and
        /// starts at 0.
        /// </summary>
        [DataMember]
        public double TopoNlMinVolumeFraction
        { get; set; }

        [DataMember]
        public int TopoNlLevelsOfVolumeFraction
        { get; set; }

        [DataMember]
        public double TopoNlMinElementVolumeFraction
        { get; set; }

        [DataMember]
        public double TopoNlMaxElementVolumeFraction
        { get; set; }

        /// <summary>
        /// Not assigned in the constructor, so it starts at 0.
        /// </summary>
        [DataMember]
        public int TopoNlNumberDirection
        { get; set; }

        #endregion Topology 2D

        #region Material Concrete

        [DataMember]
        public double TensionStiffeningLambda
        { get; set; }

        [DataMember]
        public double TensionStiffeningNs
        { get; set; }

        [DataMember]
        public double CrackSpacingLambda
        { get; set; }

        [DataMember]
        public bool CrackEpsCm
        { get; set; }

        [DataMember]
        public bool UseEta_fc
        { get; set; }

        [DataMember]
        public double MultipleFlangeDepth
        { get; set; }

        /// <summary>
        /// Has no [DataMember], so under the [DataContract] opt-in model it is neither written nor
        /// read. Only the constructor default of 0.25 or a value set in code applies to it.
        /// </summary>
        public double MaxAngleDicretization
        { get; set; }

        /// <summary>
        /// This flag and the one below have no constructor defaults and start false.
        /// </summary>
        [DataMember]
        public bool UseAveragingOnConcreteStrain
        { get; set; }

        [DataMember]
        public bool UseAveragingOnConcreteSoftening
        { get; set; }

        [DataMember]
        public double AbsoluteCircleDiameter
        { get; set; }

        [DataMember]
        public double AbsoluteEllipseRadiusA
        { get; set; }

        [DataMember]
        public double MinRelativeEllipseRatiusB
        { get; set; }

        /// <summary>
        /// The minimum and maximum relative circle diameters have no constructor defaults and both
        /// start at 0, while the absolute circle diameter defaults to 0.3.
        /// </summary>
        [DataMember]
        public double MinRelativeCircleDiameter
        { get; set; }

        [DataMember]
        public double MaxRelativeCircleDiameter
        { get; set; }

        #endregion Material Concrete

        #region Solver

        /// <summary>
        /// Defaults to NewtonRaphson. The arc-length settings below come in start and
        /// maximum-change pairs for the prestressing, permanent and variable categories.
        /// </summary>
        [DataMember]
        public SolverCalculationMethod SolverCalculationMethod
        { get; set; }

        [DataMember]
        public double StartingArcLengthPrestressing
        { get; set; }

        [DataMember]
        public double MaxChangeArcLengthPrestressing
        { get; set; }

        [DataMember]
        public double StartingArcLengthPermanent
        { get; set; }

        [DataMember]
        public double MaxChangeArcLengthPermanent
        { get; set; }

        [DataMember]
        public double StartingArcLengthVariable
        { get; set; }

        [DataMember]
        public double MaxChangeArcLengthVariable { get; set; }

        /// <summary>
        /// Defaults to 35; nothing in this class limits it to positive values.
        /// </summary>
        [DataMember]
        public int MaximumNumberOfIteration { get; set; }

        [DataMember]
        public bool CrackNonAutomaticTensStiff { get; set; }

        /// <summary>
        /// Defaults to 0 in the constructor.
        /// </summary>
        [DataMember]
        public int MaximumDivergedNewtonIteration { get; set; }

        /// <summary>
        /// Placed in the Solver region but set together with the concrete options; it defaults to
        /// false in the constructor.
        /// </summary>
        [DataMember]
        public bool UseConcreateSoftening
        {
            get; set;
        }

        #endregion Solver
    }
}

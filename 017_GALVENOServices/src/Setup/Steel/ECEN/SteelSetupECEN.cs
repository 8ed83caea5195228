namespace GALVENO.Services.Setup.Steel.ECEN
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using CI.DataModel;
    using GALVENO.Services.NonConformity;
    using GALVENO.Services.SteelSetup.Ec3;
    using GALVENO.Services.SteelSetup.SetupEC;

    using Common;
    using SWCCCheckData;

    /// <summary>
    /// Class definition of SteelSetupECEN.
    /// </summary>
    [Serializable]
    public partial class SteelSetupECEN : CalculationSetup, ISteelSetupECEN
    {
        #region Fields

        /// <summary>
        /// NAD strategy of this class
        /// </summary>
        private NadStrategy nad;

        /// <summary>
        /// Version id of this class
        /// </summary>
        private int version;
        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SteelSetupECEN"/> class. Sets up
        /// the Non-Conformities to default.
        /// </summary>
        public SteelSetupECEN()
        {
            // InitValues fills the array before anything reads it; every getter casts a slot and
            // would fail on a null entry.
            this.InitValues();
            this.NonConformity = new NonConformitySetupEc2Steel();
            // A new setup starts at the current layout, so VersionUpdate leaves it as it is.
            this.version = (int)History.Current;
        }

        #endregion Constructors

        /// <summary>
        /// The member order sets the stored version numbers. New versions must be inserted before
        /// Current, never reordered, or older files would be compared against the wrong thresholds.
        /// </summary>
        private enum History : int
        {
            ver0,
            ver1,
            ver2,
            ver3,
            ver4,
            ver5,
            ver6,
            ver7,

            /// <summary>
            /// Current is always one past the newest named version, ver7 here, so it equals 8.
            /// </summary>
            Current,
        }

        #region Enums

        /// <summary>
        /// Lists all setup values
        /// </summary>
        public enum SetupValue
        {
            /// <summary>Limit fot deflection check</summary>
            LimitsForDeflectionCheck,

            /// <summary>Gamma M0</summary>
            GammaM0,

            /// <summary>Gamma M1</summary>
            GammaM1,

            /// <summary>Gamma M2</summary>
            GammaM2,

            /// <summary>Sway</summary>
            SwayYY,

            /// <summary>Sway</summary>
            SwayZZ,

            /// <summary>Max ratio of bucling length</summary>
            MaxRatioBucklingLength,

            /// <summary>Max slenderness</summary>
            MaxSlenderness,

            /// <summary>LTB buckling curves</summary>
            LTB_BucklingCurves,

            /// <summary>Interaction method</summary>
            InteractionMethod,

            /// <summary>Suppress plastic check</summary>
            SuppressPlasticCheck,

            /// <summary>
            /// Suppress buckling check
            /// </summary>
            SuppressStabilityCheck,

            /// <summary>
            /// Suppress deflections check
            /// </summary>
            SuppressDeflectionCheck,

            /// <summary>
            /// Suppress buckling investigation
            /// </summary>
            SupressBucklingInvestigation,

            /// <summary>
            /// Lambda Ln_0 , 6.3.2.3(1) lambdaLT0
            /// </summary>
            LambdaLT0,

            /// <summary>
            /// NedNcrMaxRatio , 6.3.1.2 (4)
            /// </summary>
            NedNcrMaxRatio,

            /// <summary>
            /// Ignore Class 4
            /// </summary>
            IgnoreClass4,

            /// <summary>
            /// Ignore shear buckling
            /// </summary>
            IgnoreShearBuckling,

            /// <summary>
            /// Use LTB also for ZZ and YZ
            /// </summary>
            UseLTBForZZandYZ,

            /// <summary>
            /// Use EQ 6.3.2.3 for LTB
            /// </summary>
            Use6323ForLTB,

            /// <summary>
            /// MzEd/MzRd Limit
            /// </summary>
            MzEdMzRdLimit,

            /// <summary>
            /// Use EQ 6.3.3 if necessary
            /// </summary>
            Use633IfNecessary,

            /// <summary>
            /// Ignore Mz for 6346
            /// </summary>
            IgnoreMzFor634,

            /// <summary>
            /// Use Eq 6.2 always
            /// </summary>
            UseAlwaysEq62,

            /// <summary>Fire design setup</summary>
            ExecuteFireDesignCheck,

            /// <summary>Calculation model</summary>
            CalcModel,

            /// <summary>Fire design safety factor</summary>
            GammaMfi,

            /// <summary>Critical temperature</summary>
            CriticalTemperature,

            /// <summary>Required time of fire resistance</summary>
            RequiredTimeOfFireResistance,

            /// <summary>Deflection of steel before reaching of critical temperature</summary>
            DeltaTUnprotect,

            /// <summary>Deflection of protection wich is before reaching of critical temperature</summary>
            DeltaTProtect,

            /// <summary>Type of fire exposion</summary>
            FireExposion,

            /// <summary>Protection material type</summary>
            Protection,

            /// <summary>Temperature curve</summary>
            TempCurve,

            /// <summary>Heat transfer coefficient(EN 1991-1-2), [W/m2.K]</summary>
            HeatTransferCoeff,

            /// <summary>Configuration factor according to EN 1991-1-2, Fi inches.</summary>
            ConfigFactor,

            /// <summary>Surface emissivity of the member(EN 1993-1-2), [-]</summary>
            SurfaceEmissivity,

            /// <summary>Emissivity of the fire(EN 1991 - 1 - 2), [-]</summary>
            FireEmisivity,

            /// <summary>Temperature independent specific heat(non-temperature dependent heat flux), [-]</summary>
            TempIndependentSpecHeat,

            /// <summary>Thickness</summary>
            Thickness,

            /// <summary>Thermal conductivity</summary>
            ThermalConduct,

            /// <summary>Unit mass</summary>
            UnitMass,

            /// <summary>Execute the slenderness check for the Appendix D and E for Memberto resist fire on two sides if fire source is at the outside of the building.</summary>
            ExecuteSlendernessCheck,

            /// <summary>The limit for member slenderness.</summary>
            SlendernessLimit,

            /// <summary>
            /// Number of values
            /// </summary>
            Size,
        }

        #endregion Enums

        #region Properties

        /// <summary>
        /// Gets or sets the set of values needed for Deflection check.
        /// </summary>
        /// <value>The limits for deflection check.</value>
        public IDeflectionLimits LimitsForDeflectionCheck
        {
            get
            {
                IDeflectionLimits result;
                this.GetValue((int)SetupValue.LimitsForDeflectionCheck, out result);
                return result;
            }

            set
            {
                this.SetValue((int)SetupValue.LimitsForDeflectionCheck, value);
            }
        }

        /// <summary>
        /// 3.1 (1), Partial factor for resistance of cross-sections whatever the class is
        /// </summary>
        public double GammaM0
        {
            get { double result; this.GetValue((int)SetupValue.GammaM0, out result); return result; }
            set { this.SetValue((int)SetupValue.GammaM0, value); }
        }

        /// <summary>
        /// 3.1 (1), Partial factor for resistance of members to instability assessed by member
        /// checks
        /// </summary>
        public double GammaM1
        {
            get { double result; this.GetValue((int)SetupValue.GammaM1, out result); return result; }
            set { this.SetValue((int)SetupValue.GammaM1, value); }
        }

        /// <summary>
        /// 3.1 (2), Partial factor for resistance of tension members to fracture
        /// </summary>
        public double GammaM2
        {
            get { double result; this.GetValue((int)SetupValue.GammaM2, out result); return result; }
            set { this.SetValue((int)SetupValue.GammaM2, value); }
        }

        /// <summary>
        /// 5.2.1 (4)B NOTE 2,Interaction Method
        /// </summary>
        public InteractionMethod InteractionMethod
        {
            get
            {
                InteractionMethod result;
                this.GetValue((int)SetupValue.InteractionMethod, out result);
                return result;
            }

            set
            {
                this.SetValue((int)SetupValue.InteractionMethod, value);
            }
        }

        /// <summary>
        /// 5.2.2 (4), Gets or sets a value indicating whether sway
        /// </summary>
        public bool SwayYY
        {
            get { bool result; this.GetValue((int)SetupValue.SwayYY, out result); return result; }
            set { this.SetValue((int)SetupValue.SwayYY, value); }
        }

        /// <summary>
        /// 5.2.2 (4), Gets or sets a value indicating whether sway
        /// </summary>
        public bool SwayZZ
        {
            get { bool result; this.GetValue((int)SetupValue.SwayZZ, out result); return result; }
            set { this.SetValue((int)SetupValue.SwayZZ, value); }
        }

        /// <summary>
        /// 5.3.4 (5)B NOTE 2 Table E, LimitKb, k = 1.0 , Max ratio between buckling length and actual distance
        /// </summary>
        public double MaxRatioBucklingLength
        {
            get { double result; this.GetValue((int)SetupValue.MaxRatioBucklingLength, out result); return result; }
            set { this.SetValue((int)SetupValue.MaxRatioBucklingLength, value); }
        }

        /// <summary>
        /// 5.3.5 (2), LimitLc Level of demand – Maximum slenderness = 0.9* 200, Max slenderness for memebers in compression
        /// </summary>
        public double MaxSlenderness
        {
            get { double result; this.GetValue((int)SetupValue.MaxSlenderness, out result); return result; }
            set { this.SetValue((int)SetupValue.MaxSlenderness, value); }
        }

        /// <summary>
        /// Suppress Plastic Check
        /// </summary>
        public bool SuppressPlasticCheck
        {
            get
            {
                bool result;
                this.GetValue((int)SetupValue.SuppressPlasticCheck, out result);
                return result;
            }

            set
            {
                this.SetValue((int)SetupValue.SuppressPlasticCheck, value);
                this.NotifyPropertyChanged("SuppressPlasticCheck");
            }
        }

        /// <summary>
        /// Suppress Stability Check
        /// </summary>
        public bool SuppressStabilityCheck
        {
            get
            {
                bool result;
                this.GetValue((int)SetupValue.SuppressStabilityCheck, out result);
                return result;
            }

            set
            {
                this.SetValue((int)SetupValue.SuppressStabilityCheck, value);
                this.NotifyPropertyChanged("SuppressStabilityCheck");
            }
        }

        /// <summary>
        /// Suppress Deflection Check
        /// </summary>
        public bool SuppressDeflectionCheck
        {
            get
            {
                bool result;
                this.GetValue((int)SetupValue.SuppressDeflectionCheck, out result);
                return result;
            }

            set
            {
                this.SetValue((int)SetupValue.SuppressDeflectionCheck, value);
                this.NotifyPropertyChanged("SuppressDeflectionCheck");
            }
        }

        /// <summary>
        /// Shall the investigation for buckling be skipped?
        /// </summary>
        public bool SupressBucklingInvestigation
        {
            get
            {
                bool result;
                this.GetValue((int)SetupValue.SupressBucklingInvestigation, out result);
                return result;
            }

            set
            {
                // The dialog appears on every assignment, including programmatic ones, so this
                // setter must run on the UI thread. If the user answers No, the stored value and
                // its notification stay unchanged.
                if (System.Windows.MessageBox.Show(Services.SteelSetup.Properties.Resources.Question01, Services.SteelSetup.Properties.Resources.Question, System.Windows.MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.Yes)
                {
                    this.SetValue((int)SetupValue.SupressBucklingInvestigation, value);
                    this.NotifyPropertyChanged("SupressBucklingInvestigation");
                }
            }
        }

        /// <summary>
        /// LambdaLT0 for acc. 6.3.2.3(1)
        /// </summary>
        public double LambdaLT0
        {
            get { double result; this.GetValue((int)SetupValue.LambdaLT0, out result); return result; }
            set { this.SetValue((int)SetupValue.LambdaLT0, value); }
        }

        /// <summary>
        /// NedNcrMaxRatio for acc. 6.3.1.2(4)
        /// </summary>
        public double NedNcrMaxRatio
        {
            get { double result; this.GetValue((int)SetupValue.NedNcrMaxRatio, out result); return result; }
            set { this.SetValue((int)SetupValue.NedNcrMaxRatio, value); }
        }

        /// <summary>
        /// Ignore Class 4
        /// </summary>
        public bool IgnoreClass4
        {
            get
            {
                bool result;
                this.GetValue((int)SetupValue.IgnoreClass4, out result);
                return result;
            }

            set
            {
                this.SetValue((int)SetupValue.IgnoreClass4, value);
                this.NotifyPropertyChanged("IgnoreClass4");
            }
        }

        /// <summary>
        /// Ignore Shear Buckling
        /// </summary>
        public bool IgnoreShearBuckling
        {
            get
            {
                bool result;
                this.GetValue((int)SetupValue.IgnoreShearBuckling, out result);
                return result;
            }

            set
            {
                this.SetValue((int)SetupValue.IgnoreShearBuckling, value);
                this.NotifyPropertyChanged("IgnoreShearBuckling");
            }
        }

        /// <summary>
        /// Use LTB also for ZZ and YZ
        /// </summary>
        public bool UseLTBForZZandYZ
        {
            get
            {
                bool result;
                this.GetValue((int)SetupValue.UseLTBForZZandYZ, out result);
                return result;
            }

            set
            {
                this.SetValue((int)SetupValue.UseLTBForZZandYZ, value);
                this.NotifyPropertyChanged("UseLTBForZZandYZ");
            }
        }

        /// <summary>
        /// Use EQ 6.3.2.3 for LTB
        /// </summary>
        public bool Use6323ForLTB
        {
            get
            {
                bool result;
                this.GetValue((int)SetupValue.Use6323ForLTB, out result);
                return result;
            }

            set
            {
                this.SetValue((int)SetupValue.Use6323ForLTB, value);
                this.NotifyPropertyChanged("Use6323ForLTB");
            }
        }

        /// <summary>
        /// MzEd/MzRd Limit
        /// </summary>
        public double MzEdMzRdLimit
        {
            get
            {
                double result;
                this.GetValue((int)SetupValue.MzEdMzRdLimit, out result);
                return result;
            }

            set
            {
                this.SetValue((int)SetupValue.MzEdMzRdLimit, value);
                this.NotifyPropertyChanged("MzEdMzRdLimit");
            }
        }

        /// <summary>
        /// Use EQ 6.3.3 if necessary
        /// </summary>
        public bool Use633IfNecessary
        {
            get
            {
                bool result;
                this.GetValue((int)SetupValue.Use633IfNecessary, out result);
                return result;
            }

            set
            {
                this.SetValue((int)SetupValue.Use633IfNecessary, value);
                this.NotifyPropertyChanged("Use633IfNecessary");
            }
        }

        /// <summary>
        /// Ignore Mz for 6346
        /// </summary>
        public bool IgnoreMzFor634
        {
            get
            {
                bool result;
                this.GetValue((int)SetupValue.IgnoreMzFor634, out result);
                return result;
            }

            set
            {
                this.SetValue((int)SetupValue.IgnoreMzFor634, value);
                this.NotifyPropertyChanged("IgnoreMzFor634");
            }
        }

        /// <summary>
        /// Use EQ 6.2 allways
        /// </summary>
        public bool UseAlwaysEq62
        {
            get
            {
                bool result;
                this.GetValue((int)SetupValue.UseAlwaysEq62, out result);
                return result;
            }

            set
            {
                this.SetValue((int)SetupValue.UseAlwaysEq62, value);
            }
        }

        /// <summary>
        /// Gets or sets NAD strategy for class.
        /// </summary>
        /// <value>The nad.</value>
        public NadStrategy Nad
        {
            get
            {
                return this.nad;
            }

            set
            {
                // UpdateNadValues must run before the field is replaced, because it reads the old
                // strategy from this.nad to clear that strategy's values first.
                this.UpdateNadValues(value);
                this.nad = value;
            }
        }

        /// <inheritdoc/>
        public NationalAnnexCode AnnexCode
        {
            get
            {
                // With no NAD strategy assigned, the setup reports BSP as its annex.
                return this.Nad != null ?
                    this.Nad.AnnexCode :
                    GALVENO.Services.Setup.NationalAnnexCode.BSP;
            }
        }

        /// <summary>
        /// Gets or sets the flag of Execution of fire design code check in ..D and ..E.
        /// </summary>
        /// <value>The execute fire design check.</value>
        public bool ExecuteFireDesignCheck
        {
            get
            {
                bool result;
                this.GetValue((int)SetupValue.ExecuteFireDesignCheck, out result);
                return result;
            }

            set
            {
                this.SetValue((int)SetupValue.ExecuteFireDesignCheck, value);
            }
        }

        /// <summary>
        /// Gets or sets the calculation model used.
        /// </summary>
        /// <value>The calculation model.</value>
        public CalculationModel CalcModel
        {
            get
            {
                CalculationModel result;
                this.GetValue((int)SetupValue.CalcModel, out result);
                return result;
            }

            set
            {
                this.SetValue((int)SetupValue.CalcModel, value);
            }
        }

        /// <summary>
        /// Gets or sets the Safety factor for fire.
        /// </summary>
        /// <value>The gamma mfi.</value>
        public double GammaMfi
        {
            get
            {
                double result;
                this.GetValue((int)SetupValue.GammaMfi, out result);
                return result;
            }

            set
            {
                this.SetValue((int)SetupValue.GammaMfi, value);
            }
        }

        /// <summary>
        /// Gets or sets the critical temperature of steel.
        /// </summary>
        /// <value>The critical temperature.</value>
        public CriticalTemperature CriticalTemperature
        {
            get
            {
                CriticalTemperature result;
                this.GetValue((int)SetupValue.CriticalTemperature, out result);
                return result;
            }

            set
            {
                this.SetValue((int)SetupValue.CriticalTemperature, value);
            }
        }

        /// <summary>
        /// Gets or sets the required time of fire resistance[min].
        /// </summary>
        /// <value>The time of fire resistance.</value>
        public double RequiredTimeOfFireResistance
        {
            get
            {
                double result;
                this.GetValue((int)SetupValue.RequiredTimeOfFireResistance, out result);
                return result;
            }

            set
            {
                this.SetValue((int)SetupValue.RequiredTimeOfFireResistance, value);
            }
        }

        /// <summary>
        /// Gets or sets the time interval between start of fire and when critical temperature is reached by unprotected steel.
        /// </summary>
        /// <value>The delta T unprotect.</value>
        public double DeltaTUnprotect
        {
            get
            {
                double result;
                this.GetValue((int)SetupValue.DeltaTUnprotect, out result);
                return result;
            }

            set
            {
                this.SetValue((int)SetupValue.DeltaTUnprotect, value);
            }
        }

        /// <summary>
        /// Gets or sets the time interval between start of fire and when critical temperature is reached by protected steel.
        /// </summary>
        /// <value>The delta T protect.</value>
        public double DeltaTProtect
        {
            get
            {
                double result;
                this.GetValue((int)SetupValue.DeltaTProtect, out result);
                return result;
            }

            set
            {
                this.SetValue((int)SetupValue.DeltaTProtect, value);
            }
        }

        /// <summary>
        /// Gets or sets the type of the fire exposion.
        /// </summary>
        /// <value>The type of the fire exposion.</value>
        public FireExposionType FireExposion
        {
            get
            {
                FireExposionType result;
                this.GetValue((int)SetupValue.FireExposion, out result);
                return result;
            }

            set
            {
                this.SetValue((int)SetupValue.FireExposion, value);
            }
        }

        /// <summary>
        /// Gets or sets the type of the protection.
        /// </summary>
        /// <value>The type of the protection.</value>
        public FireProtectionType Protection
        {
            get
            {
                FireProtectionType result;
                this.GetValue((int)SetupValue.Protection, out result);
                return result;
            }

            set
            {
                this.SetValue((int)SetupValue.Protection, value);
            }
        }

        /// <summary>
        /// Gets or sets the temp curve.
        /// </summary>
        /// <value>The temp curve.</value>
        public TemperatureCurve TempCurve
        {
            get
            {
                TemperatureCurve result;
                this.GetValue((int)SetupValue.TempCurve, out result);
                return result;
            }

            set
            {
                this.SetValue((int)SetupValue.TempCurve, value);
            }
        }

        /// <summary>
        /// Gets or sets the heat transfer coefficient of wall.
        /// </summary>
        /// <value>The heat transfer coeff.</value>
        public double HeatTransferCoeff
        {
            get
            {
                double result;
                this.GetValue((int)SetupValue.HeatTransferCoeff, out result);
                return result;
            }

            set
            {
                this.SetValue((int)SetupValue.HeatTransferCoeff, value);
            }
        }

        /// <summary>
        /// Gets or sets the configuration factor of wall.
        /// </summary>
        /// <value>The config factor.</value>
        public double ConfigFactor
        {
            get
            {
                double result;
                this.GetValue((int)SetupValue.ConfigFactor, out result);
                return result;
            }

            set
            {
                this.SetValue((int)SetupValue.ConfigFactor, value);
            }
        }

        /// <summary>
        /// Gets or sets the surface emissivity.
        /// </summary>
        /// <value>The surface emissivity.</value>
        public double SurfaceEmissivity
        {
            get
            {
                double result;
                this.GetValue((int)SetupValue.SurfaceEmissivity, out result);
                return result;
            }

            set
            {
                this.SetValue((int)SetupValue.SurfaceEmissivity, value);
            }
        }

        /// <summary>
        /// Gets or sets the fire emisivity.
        /// </summary>
        /// <value>The fire emisivity.</value>
        public double FireEmisivity
        {
            get
            {
                double result;
                this.GetValue((int)SetupValue.FireEmisivity, out result);
                return result;
            }

            set
            {
                this.SetValue((int)SetupValue.FireEmisivity, value);
            }
        }

        /// <summary>
        /// Gets or sets the temp independent spec heat.
        /// </summary>
        /// <value>The temp independent spec heat.</value>
        public double TempIndependentSpecHeat
        {
            get
            {
                double result;
                this.GetValue((int)SetupValue.TempIndependentSpecHeat, out result);
                return result;
            }

            set
            {
                this.SetValue((int)SetupValue.TempIndependentSpecHeat, value);
            }
        }

        /// <summary>
        /// Gets or sets the thickness.
        /// </summary>
        /// <value>The thickness.</value>
        public double Thickness
        {
            get
            {
                double result;
                this.GetValue((int)SetupValue.Thickness, out result);
                return result;
            }

            set
            {
                this.SetValue((int)SetupValue.Thickness, value);
            }
        }

        /// <summary>
        /// Gets or sets the thermal conduct.
        /// </summary>
        /// <value>The thermal conduct.</value>
        public double ThermalConduct
        {
            get
            {
                double result;
                this.GetValue((int)SetupValue.ThermalConduct, out result);
                return result;
            }

            set
            {
                this.SetValue((int)SetupValue.ThermalConduct, value);
            }
        }

        /// <summary>
        /// Gets or sets the unit mass.
        /// </summary>
        /// <value>The unit mass.</value>
        public double UnitMass
        {
            get
            {
                double result;
                this.GetValue((int)SetupValue.UnitMass, out result);
                return result;
            }

            set
            {
                this.SetValue((int)SetupValue.UnitMass, value);
            }
        }

        /// <summary>
        /// 6.1 Gets or sets a value.
        /// </summary>
        /// <value>The execute slenderness check.</value>
        public bool ExecuteSlendernessCheck
        {
            get
            {
                bool result;
                this.GetValue((int)SetupValue.ExecuteSlendernessCheck, out result);
                return result;
            }

            set
            {
                this.SetValue((int)SetupValue.ExecuteSlendernessCheck, value);
            }
        }

        /// <summary>
        /// Gets or sets the slenderness limit.
        /// </summary>
        /// <value>The slenderness limit.</value>
        public double SlendernessLimit
        {
            get
            {
                double result;
                this.GetValue((int)SetupValue.SlendernessLimit, out result);
                return result;
            }

            set
            {
                this.SetValue((int)SetupValue.SlendernessLimit, value);
            }
        }

        /// <summary>
        /// Sets a new Non-Conformity.
        /// </summary>
        /// <remarks>Required by data transfer interface</remarks>
        INonConformitySetup ISteelSetupECEN.NonConformity { set { this.NonConformity = value; } }

        #endregion Properties

        #region Public Methods

        /// <summary>
        ///  Deletes obsolete values.
        /// </summary>
        public override void RestoreValues()
        {
            // Restoring rebuilds every slot from its defaults and reuses the existing array, so it
            // has the same length as before.
            this.InitValues();
            this.UpdateNadValues(this.nad);
        }

        /// <summary>
        /// Checks the values of this instance and updates accordingly
        /// </summary>
        public override void CheckValues()
        {
        }

        /// <summary>
        ///  Consistency Check, if NCI cause some trouble
        /// </summary>
        public override void OnLoad()
        {
            // The base load runs first, then the non-conformity setup is rebuilt fresh and is
            // never taken from the stored object, and only then are the values upgraded.
            base.OnLoad();
            // The same non-conformity type is assigned in the constructor, so loaded and new
            // setups start alike here.
            this.NonConformity = new NonConformitySetupEc2Steel();
            // The upgrade runs after base.OnLoad, so the stored values and version must already be
            // in place when VersionUpdate reads them.
            this.VersionUpdate();
        }

        /// <summary>
        ///  Overrides version
        /// </summary>
        public override void OnStore()
        {
            // The version is stamped before the base store writes the object, so the saved data
            // always claims the current layout.
            this.version = (int)History.Current;
            base.OnStore();
        }

        /// <summary>
        /// Tests the annex licences.
        /// </summary>
        /// <returns>
        /// True, if annex licences
        /// </returns>
        public override bool TestAnnexLicences()
        {
            object symbolData;
            // Key 1004 is read from the shared data table; if the key is missing, symbolData stays
            // null and the annex check below is skipped.
            CI.Common.DE.Instance.Data.TryGetValue(1004, out symbolData);

            // The cast to uint throws if the stored object is not a boxed uint. Because the value
            // is unsigned, "<= 0" holds only when it equals zero.
            if (null != symbolData && (uint)symbolData <= 0 && this.AnnexCode != GALVENO.Services.Setup.NationalAnnexCode.BSP)
            {
                // Falling back to BSP happens only when a non-BSP annex is selected, so a setup
                // already on BSP is left alone and the method still returns true.
                this.SetNationalAnnexCode(GALVENO.Services.Setup.NationalAnnexCode.BSP);
                // False tells the caller that the annex choice was withdrawn.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Updates the concrete setup.
        /// </summary>
        /// <param name="projectData">The project data.</param>
        /// <param name="projectDataService">The project data service.</param>
        public override void UpdateConcreteSetup(object projectData, object projectDataService)
        {
        }

        /// <summary>
        /// Sets the National Annex Code.
        /// </summary>
        /// <param name="code">The Code to set</param>
        public void SetNationalAnnexCode(GALVENO.Services.Setup.NationalAnnexCode code)
        {
        }

        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <param name="inx">Index of value</param>
        /// <param name="value">Value got</param>
        protected override void GetValue(int inx, out bool value)
        {
            // Each typed getter casts the slot to the generic type it was created with. Reading a
            // slot through a different type than InitValues used throws InvalidCastException.
            value = ((SetupValueEc<bool>)this.values[inx]).Value;
        }

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="inx">Index of value</param>
        /// <param name="value">Value to set.</param>
        protected override void SetValue(int inx, bool value)
        {
            ((SetupValueEc<bool>)this.values[inx]).Value = value;
            ((SetupValueEc<bool>)this.values[inx]).NotifyAllChanges();
            // Only the bool setter also notifies the value object itself before notifying the
            // whole setup; the other typed setters notify only the setup.
            this.NotifyAllChanges();
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <param name="inx">Index of value</param>
        /// <param name="value">Value got</param>
        protected override void GetValue(int inx, out short value)
        {
            value = ((SetupValueEc<short>)this.values[inx]).Value;
        }

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="inx">Index of value</param>
        /// <param name="value">Value to set</param>
        protected override void SetValue(int inx, short value)
        {
            ((SetupValueEc<short>)this.values[inx]).Value = value;
            this.NotifyAllChanges();
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <param name="inx">Index of value</param>
        /// <param name="value">Value got</param>
        protected override void GetValue(int inx, out int value)
        {
            value = ((SetupValueEc<int>)this.values[inx]).Value;
        }

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="inx">Index of value</param>
        /// <param name="value">Value to set</param>
        protected override void SetValue(int inx, int value)
        {
            ((SetupValueEc<int>)this.values[inx]).Value = value;
            this.NotifyAllChanges();
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <param name="inx">Index of value</param>
        /// <param name="value">Value got</param>
        protected override void GetValue(int inx, out long value)
        {
            value = ((SetupValueEc<long>)this.values[inx]).Value;
        }

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="inx">Index of value</param>
        /// <param name="value">Value to set</param>
        protected override void SetValue(int inx, long value)
        {
            ((SetupValueEc<long>)this.values[inx]).Value = value;
            this.NotifyAllChanges();
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <param name="inx">Index of value</param>
        /// <param name="value">Value got</param>
        protected override void GetValue(int inx, out float value)
        {
            value = ((SetupValueEc<float>)this.values[inx]).Value;
        }

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="inx">Index of value</param>
        /// <param name="value">Value to set</param>
        protected override void SetValue(int inx, float value)
        {
            ((SetupValueEc<float>)this.values[inx]).Value = value;
            this.NotifyAllChanges();
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <param name="inx">Index of value</param>
        /// <param name="value">Value got</param>
        protected override void GetValue(int inx, out double value)
        {
            value = ((SetupValueEc<double>)this.values[inx]).Value;
        }

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="inx">Index of value</param>
        /// <param name="value">Value to set</param>
        protected override void SetValue(int inx, double value)
        {
            ((SetupValueEc<double>)this.values[inx]).Value = value;
            this.NotifyAllChanges();
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <typeparam name="T">Value type</typeparam>
        /// <param name="inx">Index of value</param>
        /// <param name="value">Value got</param>
        protected override void GetValue<T>(int inx, out T value)
        {
            // Enum and interface properties go through this generic form, so T must match the type
            // used for the slot in InitValues exactly.
            value = ((SetupValueEc<T>)this.values[inx]).Value;
        }

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <typeparam name="T">Value type</typeparam>
        /// <param name="inx">Index of value</param>
        /// <param name="value">Value to set</param>
        protected override void SetValue<T>(int inx, T value)
        {
            ((SetupValueEc<T>)this.values[inx]).Value = value;
            this.NotifyAllChanges();
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Initialize all SteelSetup values
        /// </summary>
        private void InitValues()
        {
            int inx;

            // The array is allocated only when missing. Otherwise slots are overwritten in place,
            // and slots not set below keep whatever they held.
            if (this.values == null)
                this.values = new SetupValueBaseEc[(int)SetupValue.Size];

            inx = (int)SetupValue.GammaM0;
            // Only slots created with a Clause carry one; VersionUpdate copies this text over
            // loaded values, and slots without a Clause leave it unset.
            this.values[inx] = new SetupValueEc<double>(inx, 1.0) { Clause = "6.1 (1)" };

            inx = (int)SetupValue.GammaM1;
            this.values[inx] = new SetupValueEc<double>(inx, 1.0) { Clause = "6.1 (1)" };

            inx = (int)SetupValue.GammaM2;
            this.values[inx] = new SetupValueEc<double>(inx, 1.25) { Clause = "6.1 (1)" };

            inx = (int)SetupValue.SwayYY;
            this.values[inx] = new SetupValueEc<bool>(inx, false);

            inx = (int)SetupValue.SwayZZ;
            this.values[inx] = new SetupValueEc<bool>(inx, false);

            inx = (int)SetupValue.InteractionMethod;
            this.values[inx] = new SetupValueEc<InteractionMethod>(inx, InteractionMethod.Method2) { Clause = "6.3.3 (5)" };

            inx = (int)SetupValue.MaxRatioBucklingLength;
            this.values[inx] = new SetupValueEc<double>(inx, 10.0);

            inx = (int)SetupValue.MaxSlenderness;
            this.values[inx] = new SetupValueEc<double>(inx, .2) { Clause = "6.3.1.2 (4)" };

            inx = (int)SetupValue.NedNcrMaxRatio;
            this.values[inx] = new SetupValueEc<double>(inx, .04) { Clause = "6.3.1.2 (4)" };

            inx = (int)SetupValue.LambdaLT0;
            this.values[inx] = new SetupValueEc<double>(inx, .4) { Clause = "6.3.2.3 (1)" };

            inx = (int)SetupValue.SuppressPlasticCheck;
            this.values[inx] = new SetupValueEc<bool>(inx, false);

            inx = (int)SetupValue.SuppressStabilityCheck;
            this.values[inx] = new SetupValueEc<bool>(inx, false);

            inx = (int)SetupValue.IgnoreClass4;
            this.values[inx] = new SetupValueEc<bool>(inx, false);

            inx = (int)SetupValue.IgnoreShearBuckling;
            this.values[inx] = new SetupValueEc<bool>(inx, false) { Clause = "6.2.6 (8)" };

            inx = (int)SetupValue.SuppressDeflectionCheck;
            this.values[inx] = new SetupValueEc<bool>(inx, false);

            inx = (int)SetupValue.SupressBucklingInvestigation;
            this.values[inx] = new SetupValueEc<bool>(inx, false);

            inx = (int)SetupValue.UseLTBForZZandYZ;
            this.values[inx] = new SetupValueEc<bool>(inx, true);

            inx = (int)SetupValue.Use6323ForLTB;
            this.values[inx] = new SetupValueEc<bool>(inx, true) { Clause = "6.3.2" };

            inx = (int)SetupValue.Use633IfNecessary;
            this.values[inx] = new SetupValueEc<bool>(inx, false) { Clause = "6.3.4, 6.3.3" };

            inx = (int)SetupValue.MzEdMzRdLimit;
            this.values[inx] = new SetupValueEc<double>(inx, 0.01) { Clause = "6.3.4, 6.3.3" };

            inx = (int)SetupValue.IgnoreMzFor634;
            this.values[inx] = new SetupValueEc<bool>(inx, false) { Clause = "6.3.4, 6.3.3" };

            inx = (int)SetupValue.LimitsForDeflectionCheck;
            // Each deflection item pairs a member type with a limit number, for example 250 for
            // beams and 400 for cantilevers, and a zero as the third argument.
            DeflectionLimits dLimits = new DeflectionLimits(
                new List<DeflectionLimitItem>(4)
                {
                    new DeflectionLimitItem(MemberTypeForDeflectionCheck.Beam,     250, 0),
                    new DeflectionLimitItem(MemberTypeForDeflectionCheck.Cantiliver, 400, 0),
                    new DeflectionLimitItem(MemberTypeForDeflectionCheck.Column,     250, 0),
                    new DeflectionLimitItem(MemberTypeForDeflectionCheck.Truss, 250, 0),
                });
            this.values[inx] = new SetupValueEc<IDeflectionLimits>(inx, dLimits) { Clause = "7.2.1" };

            inx = (int)SetupValue.UseAlwaysEq62;
            this.values[inx] = new SetupValueEc<bool>(inx, false) { Clause = "6.2.1" };

            inx = (int)SetupValue.ExecuteFireDesignCheck;
            this.values[inx] = new SetupValueEc<bool>(inx, false);

            inx = (int)SetupValue.CalcModel;
            this.values[inx] = new SetupValueEc<CalculationModel>(inx, CalculationModel.Engineering);

            inx = (int)SetupValue.GammaMfi;
            this.values[inx] = new SetupValueEc<double>(inx, 1.0);

            inx = (int)SetupValue.CriticalTemperature;
            this.values[inx] = new SetupValueEc<CriticalTemperature>(inx, CriticalTemperature.Poutre);

            inx = (int)SetupValue.RequiredTimeOfFireResistance;
            // This default is 900.0 in whatever unit the fire check uses; the getter and setter
            // pass it through without any conversion.
            this.values[inx] = new SetupValueEc<double>(inx, 900.0);

            inx = (int)SetupValue.DeltaTUnprotect;
            this.values[inx] = new SetupValueEc<double>(inx, 5.0);

            inx = (int)SetupValue.DeltaTProtect;
            this.values[inx] = new SetupValueEc<double>(inx, 30.0);

            inx = (int)SetupValue.FireExposion;
            this.values[inx] = new SetupValueEc<FireExposionType>(inx, FireExposionType.OneSide);

            inx = (int)SetupValue.Protection;
            this.values[inx] = new SetupValueEc<FireProtectionType>(inx, FireProtectionType.NO);

            inx = (int)SetupValue.TempCurve;
            this.values[inx] = new SetupValueEc<TemperatureCurve>(inx, TemperatureCurve.Cellulosic);

            inx = (int)SetupValue.HeatTransferCoeff;
            this.values[inx] = new SetupValueEc<double>(inx, 25.0);

            inx = (int)SetupValue.ConfigFactor;
            this.values[inx] = new SetupValueEc<double>(inx, 1.0);

            inx = (int)SetupValue.SurfaceEmissivity;
            this.values[inx] = new SetupValueEc<double>(inx, 0.7);

            inx = (int)SetupValue.FireEmisivity;
            this.values[inx] = new SetupValueEc<double>(inx, 1.0);

            inx = (int)SetupValue.TempIndependentSpecHeat;
            this.values[inx] = new SetupValueEc<double>(inx, 1.1);

            inx = (int)SetupValue.Thickness;
            this.values[inx] = new SetupValueEc<double>(inx, 0.01);

            inx = (int)SetupValue.ThermalConduct;
            this.values[inx] = new SetupValueEc<double>(inx, 0.12);

            inx = (int)SetupValue.UnitMass;
            this.values[inx] = new SetupValueEc<double>(inx, 550.0);

            inx = (int)SetupValue.ExecuteSlendernessCheck;
            this.values[inx] = new SetupValueEc<bool>(inx, false);

            inx = (int)SetupValue.SlendernessLimit;
            // SlendernessLimit and ExecuteSlendernessCheck defaults are repeated in the ver7
            // upgrade and must be kept in step with it.
            this.values[inx] = new SetupValueEc<double>(inx, 200.0);
        }

        /// <summary>
        /// Updates the NAD values to be stored in the values array
        /// </summary>
        /// <param name="newNad">The new nad file</param>
        private void UpdateNadValues(NadStrategy newNad)
        {
            // Remove the current NAD values
            if (this.nad != null)
            {
                // Every value Id supplied by a NAD strategy must be a valid index into values with
                // a non-null entry; otherwise the indexing or the "as" cast followed by the call
                // throws.
                foreach (var value in this.nad.Values)
                {
                    (this.values[value.Id] as SetupValueBaseEc).SetNadValue(null);
                }
            }

            // Add the new NAd values
            if (newNad != null)
            {
                // The new annex values are attached per slot. A later strategy that covers fewer
                // Ids leaves the remaining slots on their plain defaults, because the old ones
                // were cleared above.
                foreach (var value in newNad.Values)
                {
                    (this.values[value.Id] as SetupValueBaseEc).SetNadValue(value);
                }
            }
        }

        /// <summary>
        /// Updates from file version to current version
        /// </summary>
        private void VersionUpdate()
        {
            // Stored settings are upgraded only when their saved version is older than
            // History.Current; OnStore stamps Current, so a setup saved by this layout is loaded
            // unchanged.
            if (this.version < (int)History.Current)
            {
                // The loaded array is kept aside so that every slot can be rebuilt with current
                // defaults first and then overwritten by whatever the file still holds.
                SetupValueBase[] oldvalues = this.values;
                // InitValues only allocates a new array when values is null, so clearing it here
                // makes the array take the current SetupValue.Size length instead of the stored,
                // possibly shorter one.
                this.values = null;
                this.InitValues();
                // The loop runs over the old length. Slots added after the file was written keep
                // their fresh defaults, because no old entry reaches them. If a stored array were
                // longer than Size, indexing values[i] would throw.
                for (int i = 0; i < oldvalues.Length; i++)
                {
                    // Slots that InitValues does not fill stay null and are skipped, so no old
                    // entry is copied into an index that has no default today.
                    if (this.values[i] != null)
                    {
                        // The clause text is taken from the new default rather than from the file,
                        // so clause references always follow the current code even when the stored
                        // value is kept.
                        string clause = this.values[i].Clause;
                        // The stored object replaces the default, so the user's value survives the
                        // upgrade and only its clause is refreshed.
                        this.values[i] = oldvalues[i];
                        this.values[i].Clause = clause;
                        this.values[i].Modify();
                    }
                }

                // Files older than ver4 get MaxSlenderness reset to its default even though it was
                // copied in the loop above. This step must come after the loop, or the copy would
                // overwrite the reset.
                if (this.version < (int)History.ver4)
                {
                    int inx = (int)SetupValue.MaxSlenderness;
                    // This default and clause must match the ones in InitValues. Otherwise an
                    // upgraded file and a new setup would start with different values.
                    this.values[inx] = new SetupValueEc<double>(inx, .2) { Clause = "6.3.1.2 (4)" };
                    this.values[inx].Modify();
                }

                // Files older than ver5 get UseAlwaysEq62 forced back to false after the copy,
                // whatever value they had stored.
                if (this.version < (int)History.ver5)
                {
                    int inx = (int)SetupValue.UseAlwaysEq62;
                    this.values[inx] = new SetupValueEc<bool>(inx, false) { Clause = "6.2.1" };
                    this.values[inx].Modify();
                }

                // Files older than ver7 get both slenderness settings reset. For example, a ver6
                // file ends with ExecuteSlendernessCheck false and SlendernessLimit 200, and a
                // ver3 file goes through all three reset blocks.
                if (this.version < (int)History.ver7)
                {
                    // Each replaced entry is marked modified so Perst writes the new object back.
                    // Without that, the old value would come back on the next load.
                    int inx = (int)SetupValue.ExecuteSlendernessCheck;
                    this.values[inx] = new SetupValueEc<bool>(inx, false);
                    this.values[inx].Modify();

                    inx = (int)SetupValue.SlendernessLimit;
                    this.values[inx] = new SetupValueEc<double>(inx, 200.0);
                    this.values[inx].Modify();
                }

                // The owning setup is marked modified too, because its values array now points to
                // a different array object.
                this.Modify();
            }
        }

        #endregion Private Methods

        #region IClonable Implementation

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public override object Clone()
        {
            // Cloning is left entirely to the base class, so the values array and the NAD strategy
            // are copied however the base copies them.
            return base.Clone();
        }

        #endregion IClonable Implementation
    }
}

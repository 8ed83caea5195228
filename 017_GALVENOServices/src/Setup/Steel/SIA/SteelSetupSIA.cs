/*
 * Holds the steel design settings as 39 typed slots in the inherited values array, each slot found
 * by its SetupValue index. These cover deflection limits, partial factors, check switches and
 * fire-design inputs. The constructor fills the defaults through InitValues, creates a new
 * NCSetupSIASteel nonconformity setup and sets version to the Current History value. On load,
 * OnLoad replaces the nonconformity setup and calls VersionUpdate, which rebuilds the defaults for
 * an older stored layout and copies back the old slots that still fit. OnStore raises version to
 * Current before calling base.OnStore.
 */
using System.Collections.Generic;
using CI.Common.Services.Steel;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup.Steel.ECEN;
using GALVENO.Services.Steel;
using GALVENO.Services.Steel.Setup.SIA.Nonconformity;
using GALVENO.Services.SteelSetup.Properties;
using GALVENO.Services.SteelSetup.SetupEC;
using GALVENO.ServicesCommon.Steel;

namespace GALVENO.Services.Setup.Steel.SIA
{
	public class SteelSetupSIA : CalculationSetup, ISteelSetupSIA
	{
		#region History
		/// <summary>
		/// Each member's number is a layout version: ver0 to ver2 are 0 to 2 and Current is 3.
		/// VersionUpdate remaps any stored version below 3, so a further layout change needs a new
		/// member placed before Current.
		/// </summary>
		private enum History
		{
			ver0,
			ver1,
			ver2,
			/// <summary>
			/// New values were added to ConfigClass.
			/// ExecuteFireDesignCheck
			/// SlendernessLimit
			/// LambdaD
			/// CalcModel
			/// GammaMfi
			/// CriticalTemperature
			/// RequiredTimeOfFireResistance
			/// DeltaTUnprotect
			/// DeltaTProtect
			/// FireExposion
			/// Protection
			/// TempCurve
			/// HeatTransferCoeff
			/// ConfigFactor
			/// SurfaceEmissivity
			/// FireEmisivity
			/// TempIndependentSpecHeat
			/// Thickness
			/// ThermalConduct
			/// UnitMass
			/// 
			/// All configuration values have been reinitialized.
			/// </summary>
			Current,
		}
		#endregion

		#region Values
		/// <summary>
		/// Member numbers are slot indices and Ids, and a stored array follows this order. Moving
		/// or inserting a member shifts the old slot positions, which VersionUpdate must then map;
		/// it already does this for the two members that begin at SlendernessLimit. Size (39) must
		/// stay last because it sets the array length.
		/// </summary>
		public enum SetupValue
		{
			LimitsForDeflectionCheck,
			GammaM1,
			GammaM2,
			SwayYY,
			SwayZZ,
			SlendernessLimit,
			LambdaD,
			SuppressPlasticCheck,
			SuppressStabilityCheck,
			SuppressDeflectionCheck,
			IgnoreClass4,
			UseLTBForZZandYZ,
			MaxBucklingCoefficient,
			UseEN1993Art634ForNonuniformMember,
			MzEdMzRdLimit,
			Use4533IfNecessary,
			IgnoreMzFor634,
			Use4461ForNVStrong,
			Use4452ForNVMM,
			Use5142ForNVM,
			SupressBucklingInvestigation,
			ExecuteFireDesignCheck,
			CalcModel,
			GammaMfi,
			CriticalTemperature,
			RequiredTimeOfFireResistance,
			DeltaTUnprotect,
			DeltaTProtect,
			FireExposion,
			Protection,
			TempCurve,
			HeatTransferCoeff,
			ConfigFactor,
			SurfaceEmissivity,
			FireEmisivity,
			TempIndependentSpecHeat,
			Thickness,
			ThermalConduct,
			UnitMass,
			Size
		}
		#endregion

		#region Fields
		/// <summary>
		/// Holds the History number of the slot layout. The constructor and OnStore set it to
		/// Current, and VersionUpdate compares against it after a load.
		/// </summary>
		private int version;
		#endregion

		#region Constructors
		public SteelSetupSIA()
		{
			InitValues();

			NonConformity = new NCSetupSIASteel();
			// A new object starts with default slots and version 3, so a later VersionUpdate
			// leaves its values alone.
			version = (int)History.Current;
		}
		#endregion

		#region Properties
		public double GammaM1
		{
			get
			{
				double value;
				// Example: GammaM1 is index 1, which InitValues fills with 1.05, so a fresh object
				// returns 1.05.
				GetValue((int)SetupValue.GammaM1, out value);
				return value;
			}
			set { SetValue((int)SetupValue.GammaM1, value); }
		}

		public double GammaM2
		{
			get
			{
				double value;
				GetValue((int)SetupValue.GammaM2, out value);
				return value;
			}
			set { SetValue((int)SetupValue.GammaM2, value); }
		}

		public bool SwayYY
		{
			get
			{
				bool value;
				GetValue((int)SetupValue.SwayYY, out value);
				return value;
			}
			set { SetValue((int)SetupValue.SwayYY, value); }
		}

		public bool SwayZZ
		{
			get
			{
				bool value;
				GetValue((int)SetupValue.SwayZZ, out value);
				return value;
			}
			set { SetValue((int)SetupValue.SwayZZ, value); }
		}

		public double SlendernessLimit
		{
			get
			{
				double value;
				GetValue((int)SetupValue.SlendernessLimit, out value);
				return value;
			}
			set { SetValue((int)SetupValue.SlendernessLimit, value); }
		}

		public double LambdaD
		{
			get
			{
				double value;
				GetValue((int)SetupValue.LambdaD, out value);
				return value;
			}
			set { SetValue((int)SetupValue.LambdaD, value); }
		}

		public bool SuppressPlasticCheck
		{
			get
			{
				bool value;
				GetValue((int)SetupValue.SuppressPlasticCheck, out value);
				return value;
			}
			set { SetValue((int)SetupValue.SuppressPlasticCheck, value); }
		}

		public bool SuppressStabilityCheck
		{
			get
			{
				bool value;
				GetValue((int)SetupValue.SuppressStabilityCheck, out value);
				return value;
			}
			set { SetValue((int)SetupValue.SuppressStabilityCheck, value); }
		}

		public bool SuppressDeflectionCheck
		{
			get
			{
				bool value;
				GetValue((int)SetupValue.SuppressDeflectionCheck, out value);
				return value;
			}
			set { SetValue((int)SetupValue.SuppressDeflectionCheck, value); }
		}

		public IDeflectionLimits LimitsForDeflectionCheck
		{
			get
			{
				IDeflectionLimits value;
				// The IDeflectionLimits type goes through the generic accessor. It matches the
				// SetupValue<IDeflectionLimits> that InitValues places in slot 0.
				GetValue((int)SetupValue.LimitsForDeflectionCheck, out value);
				return value;
			}
			set { SetValue((int)SetupValue.LimitsForDeflectionCheck, value); }
		}

		public bool IgnoreClass4
		{
			get
			{
				bool value;
				GetValue((int)SetupValue.IgnoreClass4, out value);
				return value;
			}
			set { SetValue((int)SetupValue.IgnoreClass4, value); }
		}

		public bool UseLTBForZZandYZ
		{
			get
			{
				bool value;
				GetValue((int)SetupValue.UseLTBForZZandYZ, out value);
				return value;
			}
			set { SetValue((int)SetupValue.UseLTBForZZandYZ, value); }
		}

		public double MaxBucklingCoefficient
		{
			get
			{
				double value;
				GetValue((int)SetupValue.MaxBucklingCoefficient, out value);
				return value;
			}
			set { SetValue((int)SetupValue.MaxBucklingCoefficient, value); }
		}

		public bool UseEN1993Art634ForNonuniformMember
		{
			get
			{
				bool value;
				GetValue((int)SetupValue.UseEN1993Art634ForNonuniformMember, out value);
				return value;
			}
			set { SetValue((int)SetupValue.UseEN1993Art634ForNonuniformMember, value); }
		}

		public double MzEdMzRdLimit
		{
			get
			{
				double value;
				GetValue((int)SetupValue.MzEdMzRdLimit, out value);
				return value;
			}
			set { SetValue((int)SetupValue.MzEdMzRdLimit, value); }
		}

		public bool Use4533IfNecessary
		{
			get
			{
				bool value;
				GetValue((int)SetupValue.Use4533IfNecessary, out value);
				return value;
			}
			set { SetValue((int)SetupValue.Use4533IfNecessary, value); }
		}

		public bool IgnoreMzFor634
		{
			get
			{
				bool value;
				GetValue((int)SetupValue.IgnoreMzFor634, out value);
				return value;
			}
			set { SetValue((int)SetupValue.IgnoreMzFor634, value); }
		}

		public bool Use4461ForNVStrong
		{
			get
			{
				bool value;
				GetValue((int)SetupValue.Use4461ForNVStrong, out value);
				return value;
			}
			set { SetValue((int)SetupValue.Use4461ForNVStrong, value); }
		}

		public bool Use4452ForNVMM
		{
			get
			{
				bool value;
				GetValue((int)SetupValue.Use4452ForNVMM, out value);
				return value;
			}
			set { SetValue((int)SetupValue.Use4452ForNVMM, value); }
		}

		public bool Use5142ForNVM
		{
			get
			{
				bool value;
				GetValue((int)SetupValue.Use5142ForNVM, out value);
				return value;
			}
			set { SetValue((int)SetupValue.Use5142ForNVM, value); }
		}

		public bool SupressBucklingInvestigation
		{
			get
			{
				bool value;
				GetValue((int)SetupValue.SupressBucklingInvestigation, out value);
				return value;
			}
			set { SetValue((int)SetupValue.SupressBucklingInvestigation, value); }
		}

		public bool ExecuteFireDesignCheck
		{
			get
			{
				bool value;
				GetValue((int)SetupValue.ExecuteFireDesignCheck, out value);
				return value;
			}
			set { SetValue((int)SetupValue.ExecuteFireDesignCheck, value); }
		}

		public CalculationModel CalcModel
		{
			get
			{
				CalculationModel value;
				// Enum-typed settings such as this one also go through the generic accessor, so
				// the slot must hold exactly the matching SetupValue type.
				GetValue((int)SetupValue.CalcModel, out value);
				return value;
			}
			set { SetValue((int)SetupValue.CalcModel, value); }
		}

		public double GammaMfi
		{
			get
			{
				double value;
				GetValue((int)SetupValue.GammaMfi, out value);
				return value;
			}
			set { SetValue((int)SetupValue.GammaMfi, value); }
		}

		public CriticalTemperature CriticalTemperature
		{
			get
			{
				CriticalTemperature value;
				GetValue((int)SetupValue.CriticalTemperature, out value);
				return value;
			}
			set { SetValue((int)SetupValue.CriticalTemperature, value); }
		}

		public double RequiredTimeOfFireResistance
		{
			get
			{
				double value;
				GetValue((int)SetupValue.RequiredTimeOfFireResistance, out value);
				return value;
			}
			set { SetValue((int)SetupValue.RequiredTimeOfFireResistance, value); }
		}

		public double DeltaTUnprotect
		{
			get
			{
				double value;
				GetValue((int)SetupValue.DeltaTUnprotect, out value);
				return value;
			}
			set { SetValue((int)SetupValue.DeltaTUnprotect, value); }
		}

		public double DeltaTProtect
		{
			get
			{
				double value;
				GetValue((int)SetupValue.DeltaTProtect, out value);
				return value;
			}
			set { SetValue((int)SetupValue.DeltaTProtect, value); }
		}

		public FireExposionType FireExposion
		{
			get
			{
				FireExposionType value;
				GetValue((int)SetupValue.FireExposion, out value);
				return value;
			}
			set { SetValue((int)SetupValue.FireExposion, value); }
		}

		public FireProtectionType Protection
		{
			get
			{
				FireProtectionType value;
				GetValue((int)SetupValue.Protection, out value);
				return value;
			}
			set { SetValue((int)SetupValue.Protection, value); }
		}

		public TemperatureCurve TempCurve
		{
			get
			{
				TemperatureCurve value;
				GetValue((int)SetupValue.TempCurve, out value);
				return value;
			}
			set { SetValue((int)SetupValue.TempCurve, value); }
		}

		public double HeatTransferCoeff
		{
			get
			{
				double value;
				GetValue((int)SetupValue.HeatTransferCoeff, out value);
				return value;
			}
			set { SetValue((int)SetupValue.HeatTransferCoeff, value); }
		}

		public double ConfigFactor
		{
			get
			{
				double value;
				GetValue((int)SetupValue.ConfigFactor, out value);
				return value;
			}
			set { SetValue((int)SetupValue.ConfigFactor, value); }
		}

		public double SurfaceEmissivity
		{
			get
			{
				double value;
				GetValue((int)SetupValue.SurfaceEmissivity, out value);
				return value;
			}
			set { SetValue((int)SetupValue.SurfaceEmissivity, value); }
		}

		public double FireEmisivity
		{
			get
			{
				double value;
				GetValue((int)SetupValue.FireEmisivity, out value);
				return value;
			}
			set { SetValue((int)SetupValue.FireEmisivity, value); }
		}

		public double TempIndependentSpecHeat
		{
			get
			{
				double value;
				GetValue((int)SetupValue.TempIndependentSpecHeat, out value);
				return value;
			}
			set { SetValue((int)SetupValue.TempIndependentSpecHeat, value); }
		}

		public double Thickness
		{
			get
			{
				double value;
				GetValue((int)SetupValue.Thickness, out value);
				return value;
			}
			set { SetValue((int)SetupValue.Thickness, value); }
		}

		public double ThermalConduct
		{
			get
			{
				double value;
				GetValue((int)SetupValue.ThermalConduct, out value);
				return value;
			}
			set { SetValue((int)SetupValue.ThermalConduct, value); }
		}

		public double UnitMass
		{
			get
			{
				double value;
				GetValue((int)SetupValue.UnitMass, out value);
				return value;
			}
			set { SetValue((int)SetupValue.UnitMass, value); }
		}
		#endregion

		#region Methods

		#region GALVENO.Services.Setup.CalculationSetup
		public override void RestoreValues()
		{
			// Every slot is replaced with a new default object. The version field and the
			// nonconformity setup are left unchanged.
			InitValues();
		}

		public override void CheckValues()
		{
		}

		public override void OnLoad()
		{
			base.OnLoad();

			// A new NCSetupSIASteel replaces whatever nonconformity setup the object held after
			// base.OnLoad. Only then does VersionUpdate adjust the values for an older layout.
			NonConformity = new NCSetupSIASteel();
			VersionUpdate();
		}

		public override void OnStore()
		{
			// VersionUpdate does not change version. After an upgrade on load, version stays at
			// the old number until this line runs on the next store.
			version = (int)History.Current;
			base.OnStore();
		}

		public override void UpdateConcreteSetup(object projectData, object projectDataService)
		{
		}

		public override bool TestAnnexLicences()
		{
			// Returns true without examining any licence data.
			return true;
		}
		#endregion
		#endregion

		#region Internal and Private Methods
		private void InitValues()
		{
			// The array is allocated only when values is null. VersionUpdate clears values first
			// so that this line creates a new array of 39 slots.
			if (values == null)
				values = new SetupValueBase[(int)SetupValue.Size];

			// Slot 0 holds a DeflectionLimits built from six items with indices 0 to 5. Its Clause
			// text starts with the localized Table resource string.
			values[(int)SetupValue.LimitsForDeflectionCheck] = new SetupValue<IDeflectionLimits>(
				(int)SetupValue.LimitsForDeflectionCheck,
				new DeflectionLimits(new List<IDeflectionLimitItem>(6) {
					new DeflectionLimitItem(0, 500),
					new DeflectionLimitItem(1, 350),
					new DeflectionLimitItem(2, 350),
					new DeflectionLimitItem(3, 350),
					new DeflectionLimitItem(4, 300),
					new DeflectionLimitItem(5, 350),
				})) { Clause = Resources.Table + " 3, SIA 260" };

			values[(int)SetupValue.GammaM1] = new SetupValue<double>(
				(int)SetupValue.GammaM1, 1.05) { Clause = "4.1.3" };

			values[(int)SetupValue.GammaM2] = new SetupValue<double>(
				(int)SetupValue.GammaM2, 1.25) { Clause = "4.1.3" };

			// The sway and suppress switches carry no Clause text, unlike the factors above them.
			values[(int)SetupValue.SwayYY] = new SetupValue<bool>(
				(int)SetupValue.SwayYY, false);


			values[(int)SetupValue.SwayZZ] = new SetupValue<bool>(
				(int)SetupValue.SwayZZ, false);

			values[(int)SetupValue.SlendernessLimit] = new SetupValue<double>(
				(int)SetupValue.SlendernessLimit, 200) { Clause = "4.5.1.8" };

			values[(int)SetupValue.LambdaD] = new SetupValue<double>(
				(int)SetupValue.LambdaD, 0.4) { Clause = "4.5.2.3 (18)" };

			values[(int)SetupValue.SuppressDeflectionCheck] = new SetupValue<bool>(
				(int)SetupValue.SuppressDeflectionCheck, false);

			values[(int)SetupValue.SuppressStabilityCheck] = new SetupValue<bool>(
				(int)SetupValue.SuppressStabilityCheck, false);

			values[(int)SetupValue.SuppressPlasticCheck] = new SetupValue<bool>(
				(int)SetupValue.SuppressPlasticCheck, false);

			values[(int)SetupValue.IgnoreClass4] = new SetupValue<bool>(
				(int)SetupValue.IgnoreClass4, false);

			values[(int)SetupValue.UseLTBForZZandYZ] = new SetupValue<bool>(
				(int)SetupValue.UseLTBForZZandYZ, true);

			values[(int)SetupValue.MaxBucklingCoefficient] = new SetupValue<double>(
				(int)SetupValue.MaxBucklingCoefficient, 10.0);

			values[(int)SetupValue.UseEN1993Art634ForNonuniformMember] = new SetupValue<bool>(
				(int)SetupValue.UseEN1993Art634ForNonuniformMember, false);

			values[(int)SetupValue.MzEdMzRdLimit] = new SetupValue<double>(
				(int)SetupValue.MzEdMzRdLimit, 0.01);

			values[(int)SetupValue.Use4533IfNecessary] = new SetupValue<bool>(
				(int)SetupValue.Use4533IfNecessary, false);

			values[(int)SetupValue.IgnoreMzFor634] = new SetupValue<bool>(
				(int)SetupValue.IgnoreMzFor634, false);

			values[(int)SetupValue.Use4461ForNVStrong] = new SetupValue<bool>(
				(int)SetupValue.Use4461ForNVStrong, true);

			values[(int)SetupValue.Use4452ForNVMM] = new SetupValue<bool>(
				(int)SetupValue.Use4452ForNVMM, true);

			values[(int)SetupValue.Use5142ForNVM] = new SetupValue<bool>(
				(int)SetupValue.Use5142ForNVM, false);

			values[(int)SetupValue.SupressBucklingInvestigation] = new SetupValue<bool>(
				(int)SetupValue.SupressBucklingInvestigation, false);

			// The fire-design slots from here to UnitMass always receive defaults, whatever
			// ExecuteFireDesignCheck holds.
			values[(int)SetupValue.ExecuteFireDesignCheck] = new SetupValue<bool>(
				(int)SetupValue.ExecuteFireDesignCheck, false);

			values[(int)SetupValue.CalcModel] = new SetupValue<CalculationModel>(
				(int)SetupValue.CalcModel, CalculationModel.BoundedSolution);

			values[(int)SetupValue.GammaMfi] = new SetupValue<double>(
				(int)SetupValue.GammaMfi, 1.00);

			values[(int)SetupValue.CriticalTemperature] = new SetupValue<CriticalTemperature>(
				(int)SetupValue.CriticalTemperature, Services.Setup.Steel.ECEN.CriticalTemperature.UserDefined);

			values[(int)SetupValue.RequiredTimeOfFireResistance] = new SetupValue<double>(
				(int)SetupValue.RequiredTimeOfFireResistance, 900.0);

			values[(int)SetupValue.DeltaTUnprotect] = new SetupValue<double>(
				(int)SetupValue.DeltaTUnprotect, 5.0);

			values[(int)SetupValue.DeltaTProtect] = new SetupValue<double>(
				(int)SetupValue.DeltaTProtect, 30.0);

			values[(int)SetupValue.FireExposion] = new SetupValue<FireExposionType>(
				(int)SetupValue.FireExposion, Services.Setup.Steel.ECEN.FireExposionType.Fully);

			values[(int)SetupValue.Protection] = new SetupValue<FireProtectionType>(
				(int)SetupValue.Protection, Services.Setup.Steel.ECEN.FireProtectionType.Unprotected);

			values[(int)SetupValue.TempCurve] = new SetupValue<TemperatureCurve>(
				(int)SetupValue.TempCurve, Services.Setup.Steel.ECEN.TemperatureCurve.Standard);

			values[(int)SetupValue.HeatTransferCoeff] = new SetupValue<double>(
				(int)SetupValue.HeatTransferCoeff, 25.0);

			values[(int)SetupValue.ConfigFactor] = new SetupValue<double>(
				(int)SetupValue.ConfigFactor, 1.00);

			values[(int)SetupValue.SurfaceEmissivity] = new SetupValue<double>(
				(int)SetupValue.SurfaceEmissivity, 0.7);

			values[(int)SetupValue.FireEmisivity] = new SetupValue<double>(
				(int)SetupValue.FireEmisivity, 1.00);

			values[(int)SetupValue.TempIndependentSpecHeat] = new SetupValue<double>(
				(int)SetupValue.TempIndependentSpecHeat, 1.1);

			values[(int)SetupValue.Thickness] = new SetupValue<double>(
				(int)SetupValue.Thickness, 0.01);

			values[(int)SetupValue.ThermalConduct] = new SetupValue<double>(
				(int)SetupValue.ThermalConduct, 0.12);

			values[(int)SetupValue.UnitMass] = new SetupValue<double>(
				(int)SetupValue.UnitMass, 550.0);
		}

		private void VersionUpdate()
		{
			// Only a stored version below 3 enters this branch. A new object, or one last stored
			// through OnStore, has version 3 and keeps its values.
			if (version < (int)History.Current) // in case of updating all setup values should be restored
			{
				// The old array is kept aside and values is cleared, so InitValues builds a new
				// full-length array instead of overwriting the old slots in place.
				SetupValueBase[] tempValues = values;
				values = null;
				InitValues();
				// The loop runs over the old array's length, so slots that exist only in the new
				// layout keep their defaults. Old slots from SlendernessLimit on are moved past the
				// two settings inserted there, and only slots of matching type are copied.
				for (int i = 0, count = tempValues.Length; i < count; i++)
				{
					// Worked example: old index 4 stays 4, old index 5 becomes 7, and old index 37
					// would become 39, which equals values.Length and is skipped by the next test.
					int j = i < (int)SetupValue.SlendernessLimit ? i : i + 2;
					// GetType compares exact runtime types. An old SetupValue<bool> is therefore
					// dropped rather than placed where a SetupValue<double> now lives, and that
					// slot keeps its default.
					if (j < values.Length && values[j] != null && tempValues[i] != null
						&& tempValues[i].GetType() == values[j].GetType())
					{
						// The old slot object itself is reused. Its Id is reset to the new index
						// and its Clause takes the new default's text, so only the stored value
						// carries over.
						string oldClause = values[j].Clause;
						values[j] = tempValues[i];
						values[j].Id = j;
						values[j].Clause = oldClause;
						// Each moved slot is marked modified here, and the setup as a whole is
						// marked once after the loop.
						values[j].Modify();
					}
				}
				Modify();
			}
		}

		public override object Clone()
		{
			return base.Clone();
		}
		#endregion

		#region Explicit Interface Implementation
		#region ISteelSetupSIA
		INonConformitySetup ISteelSetupSIA.NonConformity
		{
			// The interface exposes only a setter, and it writes the inherited NonConformity.
			set { base.NonConformity = value; }
		}
		#endregion
		#endregion
	}
}

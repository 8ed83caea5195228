/*
 * Exposes reinforcement setup settings as typed properties, each read and written through the base
 * GetProperty and SetProperty under a string key. The base is built with UrClientType.misc.
 * Several keys differ from their property names, so renaming a property keeps its stored key,
 * while editing a key string changes which entry the property reaches.
 */
using SyneLin.Common;
using SyneLin.WsLib;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Implementation of Wrapper pattern - wrapper of the ReinforSetupData class encapsulating connection with UserRegistry
	/// </summary>
	public class ReinforSetupDataWr : UrClientComplex<ReinforSetupData>
	{
        #region Constructors
		/// <inheritdoc />
        public ReinforSetupDataWr()
			: base(UrClientType.misc)
        { }
		#endregion
		#region Properties
		//vysledky
		public eDRSettingsOptimizationDraw DrawOptimizationResults
		{
            // The key here is SettingsOptimizationDraw, not the property name. The getter and
            // setter must keep the same string, or reads will not return what writes stored.
            get { return GetProperty<eDRSettingsOptimizationDraw>("SettingsOptimizationDraw"); }
			set { SetProperty("SettingsOptimizationDraw", value); }
		}

		public eDRReinforcementMode ReinforcementMode
        {
            // Stored under ModeDrawReinforcement. ReinforcementModeColor below uses the same key
            // with a Color suffix, so the two are separate entries.
            get { return GetProperty<eDRReinforcementMode>("ModeDrawReinforcement"); }
            set { SetProperty("ModeDrawReinforcement", value); }
        }

		public bool ReinforcementModeColor
		{
            get { return GetProperty<bool>("ModeDrawReinforcementColor"); }
            set { SetProperty("ModeDrawReinforcementColor", value); }
		}

		// Design 
        public eDRDesignOptimization Optimization
        {
            get { return GetProperty<eDRDesignOptimization>("DesignOptimization"); }
            set { SetProperty("DesignOptimization", value); }
        }

		public CaseCaseSelectType DesignTypeCase
		{
            // The key DesignCaseCaseSelectType differs from the property name DesignTypeCase.
            get { return GetProperty<CaseCaseSelectType>("DesignCaseCaseSelectType"); }
            set { SetProperty("DesignCaseCaseSelectType", value); }
		}

		public int DesignCalcCaseId
		{
            // An int id stored next to DesignTypeCase. The two are separate keys, and neither
            // setter touches the other.
            get { return GetProperty<int>("DesignCalcCaseId"); }
            set { SetProperty("DesignCalcCaseId", value); }
		}

		public ReinforSetupData.DesignPresentationType DesignResultType
		{
            get { return GetProperty<ReinforSetupData.DesignPresentationType>("DesignResultType"); }
            set { SetProperty("DesignResultType", value); }
		}

		// vykreslování směrů
		public bool DrawMainDirections
		{
            get { return GetProperty<bool>("DrawMainDirections"); }
            set { SetProperty("DrawMainDirections", value); }
		}
		
		/// <summary>
		/// A separate flag from the two limit values. Setting it leaves LimitPressureValue and
		/// LimitTensionValue as they were.
		/// </summary>
		public bool LimitDesignValues
		{
            get { return GetProperty<bool>("LimitDesignValues"); }
            set { SetProperty("LimitDesignValues", value); }
		}

		public double LimitPressureValue
		{
            get { return GetProperty<double>("LimitPressureValue"); }
            set { SetProperty("LimitPressureValue", value); }
		}

		public double LimitTensionValue
		{
            get { return GetProperty<double>("LimitTensionValue"); }
            set { SetProperty("LimitTensionValue", value); }
		}

		public double DirectionScale
		{
			get { return GetProperty<double>("DirectionScale"); }
			set { SetProperty("DirectionScale", value); }
		}

		// Topo
		public int ActualTopoDensityIndex
		{
            // Read as an int index; its valid range is not enforced here.
            get { return GetProperty<int>("ActualTopoDensityIndex"); }
            set { SetProperty("ActualTopoDensityIndex", value); }
		}
		#endregion
	}
}

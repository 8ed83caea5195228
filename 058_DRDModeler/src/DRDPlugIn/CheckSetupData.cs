using System.Runtime.Serialization;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// What the check task shows: the table of results and its item, the case and increment, the
	/// result limits, scales and labels. The client keeps the same values by name (CheckSetupDataWr).
	/// </summary>
	[DataContract]
	public class CheckSetupData
	{
		/// <summary>
		/// The tables of check results.
		/// </summary>
		public enum TypeTable
		{
			Unknown,
			Analysis,
			Auxiliary,
			AuxiliaryResults,
			Bond,
			BondCheck,
			BondCheckResults,
			BondLength,
			BondModel,
			Bond_Model,
			CCSTEEL,
			CalculationPresumption,
			CheckBasic,
			CheckDeflection,
			Concrete,
			CrackControl,
			CrackWidth,
			CrackWidthCheck,
			Crack_Width,
			Deflection,
			Detailing,
			Fatigue,
			JOINT_RESULTS,
			POST_RESULTS,
			PRE_RESULTS,
			Reaction,
			Reinforcement,
			SLSCrackwidth,
			SLSStressLimits,
			SLSStressStrain,
			SlsCrackWidth,
			SlsDeflection,
			SlsLimitMaterial,
			SlsStressLimitation,
			SlsStressLimitationConcreteStrain,
			SlsStressLimitationStrainSteel,
			SlsStressLimitationStressSteel,
			StaticCheck,
			StrengthCheck,
			Stress,
			StressLimitation,
			StressLimitationControl,
			Stresses,
			Summary,
			SummaryCheck,
			ULSStrength,
			ULS_Stregth,
			UNITY_CHECK_COMBINATION,
			UNITY_CHECK_CUMULATIVE,
			UNITY_CHECK_EN_STRUCTURAL,
			UlsConcreteStrain,
			UlsConcreteStrength,
			UlsDeflection,
			UlsReinforcementStressFinal,
			UlsStrength,
		}

		/// <summary>
		/// The kind of item listed in a table of check results.
		/// </summary>
		public enum ItemTableType
		{
			None,
			List,
			Concrete,
			Reinforcement,
			Tendon,
			Design,
			Limit,
			LimitSLS,
			SLSSummary,
			Comparison,
		}

		/// <summary>Gets or sets the task whose results are shown.</summary>
		[DataMember]
		public TaskIdent ActualTaskID { get; set; }

		/// <summary>Gets or sets the table of check results shown.</summary>
		[DataMember]
		public TypeTable SelectedTable { get; set; }

		[DataMember]
		public int ActualItemTable { get; set; }

		[DataMember]
		public ItemTableType ActualItemTableType { get; set; }

		[DataMember]
		public int ActualItemSecondTable { get; set; }

		/// <summary>Gets or sets whether the current case, the extreme case or all cases are shown.</summary>
		[DataMember]
		public CaseCaseSelectType CurrentExtremCaseItemData { get; set; }

		[DataMember]
		public int ActualIdLoadCase { get; set; }

		/// <summary>Gets or sets the load increment shown; -1 takes the last one.</summary>
		[DataMember]
		public int ActualIncrementIndex { get; set; }

		[DataMember]
		public double LowerLimitSatisfyCheck { get; set; }

		[DataMember]
		public int ActualDetailResultConcrete { get; set; }

		[DataMember]
		public int ActualDetailResultConcreteType { get; set; }

		[DataMember]
		public int ActualDetailResultReinforcement { get; set; }

		[DataMember]
		public int ActualDetailResultTendon { get; set; }

		[DataMember]
		public int ActualDetailResultReinforcementType { get; set; }

		[DataMember]
		public int ActualDetailResultTendonType { get; set; }

		[DataMember]
		public double LimitPressureValue { get; set; }

		[DataMember]
		public double LimitTensionValue { get; set; }

		[DataMember]
		public ReinforSetupData.DesignPresentationType StrutAndTieResultType { get; set; }

		[DataMember]
		public double StrutAndTieConcreteScale { get; set; }

		[DataMember]
		public double StrutAndTieReinforcementScale { get; set; }

		[DataMember]
		public double CrackWidthLimitTension { get; set; }

		[DataMember]
		public double ReinforcementResultScale { get; set; }

		[DataMember]
		public double ConcreteDirectionsScale { get; set; }

		[DataMember]
		public bool LineSupportResultant { get; set; }

		[DataMember]
		public bool DrawSectionResults { get; set; }

		[DataMember]
		public double SectionResultsScale { get; set; }

		/// <summary>What the labels of the section results show.</summary>
		[DataMember]
		public SyneLin.DRDesignPresenter.TypeLabel SectionResultsTypeLabel { get; set; }

		[DataMember]
		public int ActualDetailResultULS { get; set; }

		[DataMember]
		public int ActualDetailResultSLS { get; set; }

		[DataMember]
		public LabelValueType ResultLabelExtreme { get; set; }

		[DataMember]
		public LabelValueType ResultTableExtreme { get; set; }

		[DataMember]
		public SLSModelType SLSModelType { get; set; }

		[DataMember]
		public ArcLengthIncremetType ArcLengthIncremetType { get; set; }

		[DataMember]
		public bool DrawReinfStressAboveYeild { get; set; }

		[DataMember]
		public bool DrawBondStressAboveLimit { get; set; }

		/// <summary>Gets or sets the text height of the extreme value labels.</summary>
		[DataMember]
		public double LabelExtremeTextHeight { get; set; }
	}
}

using System.Runtime.Serialization;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// How the reinforcement task designs and draws: the mode, the cases the design takes, the
	/// result shown and its limits and scales. The client keeps the same values by name
	/// (ReinforSetupDataWr).
	/// </summary>
	[DataContract]
	public class ReinforSetupData
	{
		/// <summary>
		/// What the designed reinforcement is drawn as.
		/// </summary>
		public enum DesignPresentationType
		{
			DesignRequired,
			MainReinforcement,
			AdditionalReinforcement,
			Elements,
			Arrows,
			Diagram,
			Hybrid,
		}

		/// <summary>
		/// What the topology optimisation result is drawn as.
		/// </summary>
		public enum TopologyPresentationType
		{
			Density,
			Stress,
		}

		[DataMember]
		public eDRSettingsOptimizationDraw DrawOptimizationResults { get; set; }

		[DataMember]
		public eDRReinforcementMode ReinforcementMode { get; set; }

		[DataMember]
		public bool ReinforcementModeColor { get; set; }

		[DataMember]
		public eDRDesignOptimization Optimization { get; set; }

		/// <summary>Gets or sets which cases the design takes.</summary>
		[DataMember]
		public CaseCaseSelectType DesignTypeCase { get; set; }

		/// <summary>Gets or sets the id of the case designed for, when one case is taken.</summary>
		[DataMember]
		public int DesignCalcCaseId { get; set; }

		[DataMember]
		public DesignPresentationType DesignResultType { get; set; }

		[DataMember]
		public TopologyPresentationType TopologyResultType { get; set; }

		[DataMember]
		public bool DrawMainDirections { get; set; }

		/// <summary>Gets or sets whether the drawn values are cut at the limits below.</summary>
		[DataMember]
		public bool LimitDesignValues { get; set; }

		[DataMember]
		public double LimitPressureValue { get; set; }

		[DataMember]
		public double LimitTensionValue { get; set; }

		[DataMember]
		public double DirectionScale { get; set; }

		/// <summary>Gets or sets the index of the density result of the topology optimisation shown.</summary>
		[DataMember]
		public int ActualTopoDensityIndex { get; set; }
	}
}

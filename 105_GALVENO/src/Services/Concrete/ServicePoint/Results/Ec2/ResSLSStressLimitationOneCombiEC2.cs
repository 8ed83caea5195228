namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The EC2 stress limitation check of a section in one combination.
	/// </summary>
	public class ResSLSStressLimitationOneCombiEC2 : ResOneCombiExtended
	{
		public TypeSLSLimitStressCheck TypeCheck { get; set; }

		/// <summary>Gets or sets the concrete point with the highest check value.</summary>
		public ResultCheckPoint ConcreteExtremePoint { get; set; }

		/// <summary>Gets or sets the reinforcement bar with the highest check value.</summary>
		public ResultCheckPoint ReinforcementExtremePoint { get; set; }

		/// <summary>Gets or sets the tendon with the highest check value.</summary>
		public ResultCheckPoint TendonExtremePoint { get; set; }

		/// <summary>Gets or sets the concrete fibre that decides the check.</summary>
		public ResultCheckPoint DecisiveConcreteFiber { get; set; }

		/// <summary>Gets or sets the concrete component (polygon) that holds the decisive fibre.</summary>
		public GALVENO.Concrete.Results.IResultPolygonComponent CheckComponentWithExtremePoint { get; set; }

		/// <summary>Gets or sets the creep of the concrete that the long-term stresses are worked out with.</summary>
		public IResCreepAndShrinkageOneTimeInterval CreepCoefficient { get; set; }
	}
}

using GALVENO.Services.Concrete.ServicePoint.Calculations;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The EC2 crack width check of a section in one combination, with the values of its formulas
	/// (EN 1992-1-1, 7.3).
	/// </summary>
	public class ResSLSCrackWidthOneCombiEC2 : ResOneCombiExtended, IResSLSCrackWidthOneCombiEC2
	{
		/// <summary>Gets or sets what the check compares (crack width, stress, decompression ...).</summary>
		public TypeSLSCrackWidthCheck TypeCheck { get; set; }

		/// <summary>Gets or sets the checked value (crack width, strain or stress).</summary>
		public double ResultValue { get; set; }

		/// <summary>Gets or sets the limit of the checked value.</summary>
		public double LimResultValue { get; set; }

		/// <summary>Gets or sets the stress range of the reinforcement, if checked.</summary>
		public double? DeltaSigma { get; set; }

		/// <summary>Gets or sets the limit of the stress range of the reinforcement, if checked.</summary>
		public double? LimDeltaSigma { get; set; }

		/// <summary>Gets or sets the distance of the tendons from the decompressed zone, if checked.</summary>
		public double? Dist { get; set; }

		/// <summary>Gets or sets the least distance of the tendons from the decompressed zone, if checked.</summary>
		public double? DistLim { get; set; }

		/// <summary>Gets or sets the area of the reinforcement.</summary>
		public double As { get; set; }

		/// <summary>Gets or sets the force in the prestressing reinforcement (its N is shown).</summary>
		public GALVENO.Analysis.IInternalForce Fp { get; set; }

		/// <summary>Gets or sets the depth of the compression zone.</summary>
		public double Xu { get; set; }

		/// <summary>Gets or sets the effective height of the tension zone.</summary>
		public double Hceff { get; set; }

		/// <summary>Gets or sets the effective depth of the section.</summary>
		public double D { get; set; }

		/// <summary>Gets or sets the effective area of concrete in tension.</summary>
		public double Aceff { get; set; }

		/// <summary>Gets or sets the area of reinforcement in the effective tension area.</summary>
		public double Aseff { get; set; }

		/// <summary>Gets or sets the area of prestressing reinforcement in the effective tension area.</summary>
		public double Ap_ { get; set; }

		/// <summary>Gets or sets the effective reinforcement ratio.</summary>
		public double Ros_eff { get; set; }

		/// <summary>Gets or sets the factor of the duration of the load.</summary>
		public double Kt { get; set; }

		/// <summary>Gets or sets the mean strain of the reinforcement less that of the concrete.</summary>
		public double EpssmMinusEpscm { get; set; }

		/// <summary>Gets or sets the bond factor of the bars.</summary>
		public double K1 { get; set; }

		/// <summary>Gets or sets the factor of the strain distribution.</summary>
		public double K2 { get; set; }

		/// <summary>Gets or sets the factor of the cover.</summary>
		public double K3 { get; set; }

		/// <summary>Gets or sets the factor of the bar diameter.</summary>
		public double K4 { get; set; }

		/// <summary>Gets or sets the cover of the longitudinal reinforcement.</summary>
		public double C { get; set; }

		/// <summary>Gets or sets the greater tensile strain at the boundary of the section.</summary>
		public double Eps1 { get; set; }

		/// <summary>Gets or sets the lesser tensile strain at the boundary of the section.</summary>
		public double Eps2 { get; set; }

		/// <summary>Gets or sets the greatest crack spacing.</summary>
		public double Sr_max { get; set; }

		/// <summary>Gets or sets the diameter of the bars.</summary>
		public double Fi { get; set; }

		/// <summary>Gets or sets the greatest stress of the reinforcement in the cracked section.</summary>
		public double Sigmas_max { get; set; }

		/// <summary>Gets or sets the range of strain of the reinforcement.</summary>
		public double RangeOfStrain { get; set; }

		/// <summary>Gets or sets the limit of the range of strain, if checked.</summary>
		public double? RangeOfStrain_lim { get; set; }

		/// <summary>Gets or sets the generation of EN 1992-1-1 the section is checked by.</summary>
		public GALVENO.Services.Setup.Concrete.Ec2.EC2CodeType CodeType { get; set; }

		/// <summary>Gets or sets the member's tightness class; none where the member retains no liquid.</summary>
		public GALVENO.StructModel.Structure.TightnessClass? ClassificationOfTightness { get; set; }

		/// <summary>Gets or sets the depth of the compression zone that the tightness check compares.</summary>
		public double X { get; set; }

		/// <summary>Gets or sets the least depth of the compression zone, if the tightness class asks for one.</summary>
		public double? X_min { get; set; }

		/// <summary>Gets or sets the concrete fibre whose tensile stress or strain the check compares; null for the other checks.</summary>
		public IResultCheckPoint CheckPoint { get; set; }

		/// <summary>Gets the kinds of combination the check needs, each true where the section has no forces of that kind.</summary>
		public System.Collections.Generic.Dictionary<GALVENO.Analysis.CombinationType, bool> NotInputCombinations { get; } = new System.Collections.Generic.Dictionary<GALVENO.Analysis.CombinationType, bool>();

		/// <summary>Gets or sets the strain plane of the cracked section; null for an uncracked one.</summary>
		public CI.Common.PlaneDeformation Plane { get; set; }

		/// <summary>Gets or sets the creep of the concrete that the long-term crack width is worked out with.</summary>
		public IResCreepAndShrinkageOneTimeInterval CreepCoefficient { get; set; }

		/// <summary>Gets or sets whether s_r,max is by (7.11) (true) or by (7.14) (false); null where neither is calculated.</summary>
		public bool? SrMaxAcc_7_11 { get; set; }

		/// <summary>Gets whether the crack depth and the range of strain are shown: the crack width is checked against w_k1 (tightness class).</summary>
		public bool ShowWk1 => this.CalculationWk1;

		/// <summary>Gets or sets whether the crack width is checked against w_k1 instead of w_lim.</summary>
		public bool CalculationWk1 { get; set; }
	}
}

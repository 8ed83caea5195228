using CI.Common;
using CI.Geometry2D;
using GALVENO.Analysis;

namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The stiffnesses of a section in one serviceability combination: the characteristics of the
	/// uncracked (I) and cracked (II) section and their neutral axis depths.
	/// </summary>
	public class ResSLSStiffnessOneCombi : ResOneCombiExtended
	{
		/// <summary>Gets or sets the characteristics of the uncracked section.</summary>
		public ISectModelCalcChar Chars_I { get; set; }

		/// <summary>Gets or sets the characteristics of the cracked section.</summary>
		public ISectModelCalcChar Chars_II { get; set; }

		/// <summary>Gets or sets the depth of the compression zone of the uncracked section.</summary>
		public double Xu_I { get; set; }

		/// <summary>Gets or sets the depth of the compression zone of the cracked section.</summary>
		public double Xu_II { get; set; }

		/// <summary>Gets or sets the depth of the compression zone the resulting stiffness goes with.</summary>
		public double Xu { get; set; }

		/// <summary>Gets or sets the forces the uncracked state is worked out for.</summary>
		public InternalForce Fr { get; set; }

		/// <summary>Gets or sets the characteristics of the section taken as linear elastic.</summary>
		public ISectModelCalcChar LinearChars { get; set; }

		/// <summary>Gets or sets the stiffnesses of the section taken as linear elastic.</summary>
		public ISectStiffnesses LinearStiff { get; set; }

		/// <summary>Gets or sets the stiffnesses of the uncracked section.</summary>
		public ISectStiffnesses Stiff_I { get; set; }

		/// <summary>Gets or sets the stiffnesses of the cracked section.</summary>
		public ISectStiffnesses Stiff_II { get; set; }

		/// <summary>Gets or sets the resulting stiffnesses, between the uncracked and cracked ones by zeta.</summary>
		public ISectStiffnesses Stiff { get; set; }

		/// <summary>Gets or sets the distribution coefficient zeta between the uncracked and cracked states.</summary>
		public double Zeta { get; set; }

		/// <summary>Gets or sets the ratio of the moduli of the reinforcement and the concrete.</summary>
		public double BaseAlfaE { get; set; }

		/// <summary>Gets or sets the shrinkage characteristics of the uncracked section.</summary>
		public ShrinkageState Shrinkage_I { get; set; }

		/// <summary>Gets or sets the shrinkage characteristics of the cracked section, if it cracks.</summary>
		public ShrinkageState Shrinkage_II { get; set; }

		/// <summary>Gets or sets the shrinkage characteristics of the section between its uncracked and cracked states (by zeta).</summary>
		public ShrinkageState Shrinkage { get; set; }

		/// <summary>Gets or sets the creep of the combination's time interval (null for a short term stiffness).</summary>
		public IResCreepAndShrinkageOneTimeInterval CreepCoefficient { get; set; }

		/// <summary>Gets or sets the shrinkage of the combination's time interval (null where shrinkage is not taken).</summary>
		public IResShrinkage ShrinkageCoefficient { get; set; }
	}
}

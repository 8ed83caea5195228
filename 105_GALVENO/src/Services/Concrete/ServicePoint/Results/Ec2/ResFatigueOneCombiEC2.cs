using CI.Common;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The EC2 fatigue check of a section in one combination.
	/// </summary>
	public class ResFatigueOneCombiEC2 : ResOneCombiBase
	{
		/// <summary>
		/// The fatigue check that governs this combination (the one its check value comes from);
		/// None until a calculation decides it.
		/// </summary>
		public FatigueMethod DecissionMethod { get; set; }

		/// <summary>Gets or sets the forces at the upper end of the combination's load cycle (null where not worked out).</summary>
		public InternalForce InternalForceMax { get; set; }

		/// <summary>Gets or sets the forces at the lower end of the combination's load cycle (null where not worked out).</summary>
		public InternalForce InternalForceMin { get; set; }
	}
}

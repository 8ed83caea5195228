namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The SIA shear check of a section in one combination.
	/// </summary>
	public interface IResULSShearOneCombiSIA : IResOneCombiBase
	{
		/// <summary>Gets the design shear force.</summary>
		double ved { get; }

		/// <summary>Gets the shear resistance without shear reinforcement.</summary>
		double vrdc { get; }

		/// <summary>Gets the greatest shear resistance (the compression struts').</summary>
		double vrdmax { get; }

		/// <summary>Gets the checks at the section's joints (none where the section has no joint).</summary>
		System.Collections.Generic.IList<IResShearJoint> JointResults { get; }

		/// <summary>Gets the stirrup branches crossed by the crack.</summary>
		System.Collections.Generic.IList<IResShearStirrupBranch> StirrupBranches { get; }
	}
}

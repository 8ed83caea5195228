namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// One branch of a stirrup crossed by the shear crack: where it crosses, its anchorage lengths
	/// and the factor by which a branch anchored too short is reduced (1 for a fully anchored branch).
	/// The members are named as the report's stirrup branch tables read them.
	/// </summary>
	public interface IResShearStirrupBranch
	{
		/// <summary>Gets the branch's description.</summary>
		string Text { get; }

		/// <summary>Gets the y coordinate of the crossing.</summary>
		double Y { get; }

		/// <summary>Gets the z coordinate of the crossing.</summary>
		double Z { get; }

		/// <summary>Gets the angle of the branch to the crack (γ).</summary>
		double Angle { get; }

		/// <summary>Gets the length of the branch beyond the crossing (lbds).</summary>
		double Lbds { get; }

		/// <summary>Gets the design anchorage length the branch needs (lbd).</summary>
		double Lbd { get; }

		/// <summary>Gets the greatest anchorage length taken into account (lbd,max).</summary>
		double Lbdmax { get; }

		/// <summary>Gets the factor of the branch's capacity (below 1 where it is anchored too short).</summary>
		double ReductionCoeff { get; }

		/// <summary>Gets the design yield strength of the branch as reduced.</summary>
		double Fywd { get; }
	}
}

using GALVENO.Results.Checks;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The second order effects of a column in one direction by the nominal stiffness
	/// (EN 1992-1-1 5.8.7): the stiffness, the buckling load and the moment magnification.
	/// </summary>
	public interface IResNominalStiffnessEc2 : IResultCheckBase
	{
		/// <summary>Gets the factor of cracking and creep on the concrete (Kc).</summary>
		double Kc { get; }

		/// <summary>Gets the moment of inertia of the concrete section.</summary>
		double Ic { get; }

		/// <summary>Gets the moment of inertia of the reinforcement.</summary>
		double Is { get; }

		/// <summary>Gets the factor of the axial force and slenderness (k2).</summary>
		double K2 { get; }

		/// <summary>Gets the nominal stiffness.</summary>
		double EI { get; }

		/// <summary>Gets the buckling load of the nominal stiffness.</summary>
		double Nb { get; }

		/// <summary>Gets the factor of the first order moment distribution (c0).</summary>
		double C0 { get; }

		/// <summary>Gets the moment magnification factor (β).</summary>
		double Beta { get; }
	}
}

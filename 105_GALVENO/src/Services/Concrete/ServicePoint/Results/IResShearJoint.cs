using GALVENO.Results.Checks;

namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The shear check at one joint of a section, between concrete cast at different times
	/// (EN 1992-1-1 6.2.5; SIA 262 4.3.4): vEdi = β VEd / (z bi) against vRdi = c fctd + μ σn + ρ fyd (μ sin α + cos α).
	/// The members are named as the report's joint tables read them.
	/// </summary>
	public interface IResShearJoint
	{
		/// <summary>Gets the joint's name.</summary>
		string Name { get; }

		/// <summary>Gets the design shear stress at the joint.</summary>
		double vedi { get; }

		/// <summary>Gets the ratio of the longitudinal force in the new concrete to the total (β).</summary>
		double beta { get; }

		/// <summary>Gets the factor of the joint's roughness (c).</summary>
		double c { get; }

		/// <summary>Gets the friction factor of the joint's roughness (μ).</summary>
		double mi { get; }

		/// <summary>Gets the resistance of the concrete: cohesion and friction (c fctd + μ σn).</summary>
		double vrdc { get; }

		/// <summary>Gets the resistance of the reinforcement crossing the joint.</summary>
		double vrds { get; }

		/// <summary>Gets the design shear resistance at the joint (vRdi).</summary>
		double vrdi { get; }

		/// <summary>Gets the utilisation, vEdi / vRdi.</summary>
		double CheckValue { get; }

		/// <summary>Gets the outcome of the check.</summary>
		CheckResult Result { get; }
	}
}

namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The second order effects of a column in one direction by the nominal curvature (SIA 262
	/// 4.3.7): the imperfection and the curvature, the moments and eccentricities they give.
	/// </summary>
	public interface IResNominalCurvatureSia
	{
		/// <summary>Gets the length of the column.</summary>
		double Length { get; }

		/// <summary>Gets the buckling length.</summary>
		double Lcr { get; }

		/// <summary>Gets the inclination of the imperfection.</summary>
		double AlphaI { get; }

		/// <summary>Gets the reduction of the inclination for several columns acting together.</summary>
		double AlphaIM { get; }

		/// <summary>Gets the number of columns acting together.</summary>
		int M { get; }

		/// <summary>Gets the static depth of the section.</summary>
		double D { get; }

		/// <summary>Gets the distance of the compression reinforcement from the compressed edge.</summary>
		double D_ { get; }

		/// <summary>Gets the design strain of the tension reinforcement.</summary>
		double EpsSd { get; }

		/// <summary>Gets the design strain of the compression reinforcement.</summary>
		double EpsSd_ { get; }

		/// <summary>Gets the curvature factor.</summary>
		double C { get; }

		/// <summary>Gets the factor of the creep on the curvature.</summary>
		double Kc { get; }

		/// <summary>Gets the nominal curvature.</summary>
		double Curvature { get; }

		/// <summary>Gets the first order moment with the imperfection.</summary>
		double M0 { get; }

		/// <summary>Gets the second order moment.</summary>
		double M2 { get; }

		/// <summary>Gets the first order eccentricity with the imperfection.</summary>
		double Ecc0 { get; }

		/// <summary>Gets the second order eccentricity.</summary>
		double Ecc2 { get; }
	}
}

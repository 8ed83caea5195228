using GALVENO.Services.Setup;

namespace GALVENO.Services.Prestress
{
	/// <summary>
	/// How the short-term losses of a tendon are calculated: the code and its annex, the steps
	/// the tendon is divided by, and the relaxation taken at transfer.
	/// </summary>
	public interface ILossesCalculationSetup
	{
		/// <summary>Gets or sets the code of the project.</summary>
		CountryCode Code { get; set; }

		/// <summary>Gets or sets the national annex of the code.</summary>
		NationalAnnexCode Annex { get; set; }

		/// <summary>Gets or sets the generation of EN 1992-1-1 applied.</summary>
		GALVENO.Services.Setup.Concrete.Ec2.EC2CodeType CodeType { get; set; }

		/// <summary>Gets or sets the largest change of the tangent's angle between two calculated points [rad].</summary>
		double DeltaAngle { get; set; }

		/// <summary>Gets or sets the largest distance between two calculated points [m].</summary>
		double MaxLength { get; set; }

		/// <summary>Gets or sets the relaxation loss at transfer, as a part of the stress after the anchorage set.</summary>
		double RelaxationValue { get; set; }

		/// <summary>Sets the largest distance between two calculated points [m].</summary>
		void SetBreakPoint(double maxLength);
	}
}

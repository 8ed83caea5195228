namespace GALVENO.Services.Common.ServiceOne
{
	/// <summary>
	/// The buckling values of a part of a system length, a direction each: the coefficient and the
	/// buckling length about yy, zz and yz; the kz and kw factors and the critical moment of
	/// lateral-torsional buckling, also for the bottom and the upper side; and the deflection
	/// limits.
	/// </summary>
	public interface IBucklingCoefficients
	{
		double Kyy { get; set; }

		double act_L0Y { get; set; }

		double Kzz { get; set; }

		double act_L0Z { get; set; }

		double Kyz { get; set; }

		double act_L0YZ { get; set; }

		double Kz_ltb { get; set; }

		double Kw { get; set; }

		double Mcr { get; set; }

		double act_L0LTB { get; set; }

		double KzzBottomSide { get; set; }

		double KwBottomSide { get; set; }

		double McrBottomSide { get; set; }

		double Act_L0LTBBottomSide { get; set; }

		double KzzUpperSide { get; set; }

		double KwUpperSide { get; set; }

		double McrUpperSide { get; set; }

		double Act_L0LTBUpperSide { get; set; }

		double DefYY { get; set; }

		double DefZZ { get; set; }
	}
}

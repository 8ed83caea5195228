namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The quantity of one row of the tabulated fire resistance data (EN 1992-1-2 5.3 to 5.7): the
	/// dimensions, axis distances, reinforcement areas, eccentricities, slenderness and ratios a
	/// member's row is checked by.
	/// </summary>
	public enum TableValueType
	{
		b,
		b1,
		b_h,
		b_w,
		h,
		h_s,
		d_eff,
		A_c,
		A_s,
		As,
		Ap,
		AsD,
		ApD,
		AmS,
		AmP,
		e_y,
		e_z,
		f_cd,
		f_yd,
		l_0_fi,
		lambda,
		lambda_fi,
		n,
		omega,
	}
}

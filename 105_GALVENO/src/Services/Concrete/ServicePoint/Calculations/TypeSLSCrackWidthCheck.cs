namespace GALVENO.Services.Concrete.ServicePoint.Calculations
{
	/// <summary>
	/// The quantity that one row of a crack-width (SLS) check gives: a crack width or distance, a
	/// stress, or a strain, and the explanation of the case.
	/// </summary>
	public enum TypeSLSCrackWidthCheck
	{
		CW_w_k,
		CW_a_cr,
		CW_sig_s,
		CW_bond,
		CW_sigP,
		CW_s_rm,
		CW_sigP_shear,
		CW_s_rm_shear,
		CW_shear,
		CW_punching,
		CW_epsilon_m,
		WkFinal,
		CRACK_WIDTH_NO_TENSION,
		CRACK_WIDTH_K_CALC,
		CRACK_WIDTH_DECOMPRESSION_DISTANCE,
		CRACK_WIDTH_EPS_DECOMPRESSION_NA_3_2_4_3_2,
		CRACK_WIDTH_STRESS_INC_AT_REBAR_DECOMPRESSION,
		CRACK_WIDTH_TENSILE_STRAIN_AT_NEUTRAL_FIBER,
		CRACK_WIDTH_TENSILE_STRAIN_CONCRETE,
		CRACK_WIDTH_TENSILE_STRENGTH_CONCRETE,
		CRACK_WIDTH_TENSILE_STRENGTH_CONCRETE_AT_DECOMPRESSION,
		CRACK_WIDTH_TENSILE_STRENGTH_CONCRETE_AT_NEUTRAL_FIBER,
	}
}

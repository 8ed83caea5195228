namespace GALVENO.Services.Concrete.ServicePoint.Calculations
{
	/// <summary>
	/// Sorts the kinds of crack-width (SLS) check into the groups whose tables the protocol writes:
	/// the calculated crack width, the decompression distance, the stress increment at the
	/// reinforcement at decompression, the reinforcement stress, and the concrete's tensile stress
	/// and strain.
	/// </summary>
	public static class TypeSLSCrackWidthCheckHelper
	{
		/// <summary>
		/// Gets the group of the protocol's tables that a check of the given kind is written in.
		/// </summary>
		/// <param name="typeCheck">The kind of check.</param>
		/// <returns>The group of the check.</returns>
		public static TypeSLSCrackWidthCheckGroupe Groupe(this TypeSLSCrackWidthCheck typeCheck)
		{
			switch (typeCheck)
			{
				case TypeSLSCrackWidthCheck.CRACK_WIDTH_DECOMPRESSION_DISTANCE:
					return TypeSLSCrackWidthCheckGroupe.Decompression;

				case TypeSLSCrackWidthCheck.CRACK_WIDTH_STRESS_INC_AT_REBAR_DECOMPRESSION:
					return TypeSLSCrackWidthCheckGroupe.Sigma;

				case TypeSLSCrackWidthCheck.CW_sig_s:
					return TypeSLSCrackWidthCheckGroupe.TensileReinforcementSigma;

				case TypeSLSCrackWidthCheck.CRACK_WIDTH_NO_TENSION:
				case TypeSLSCrackWidthCheck.CRACK_WIDTH_TENSILE_STRENGTH_CONCRETE:
				case TypeSLSCrackWidthCheck.CRACK_WIDTH_TENSILE_STRENGTH_CONCRETE_AT_DECOMPRESSION:
				case TypeSLSCrackWidthCheck.CRACK_WIDTH_TENSILE_STRENGTH_CONCRETE_AT_NEUTRAL_FIBER:
					return TypeSLSCrackWidthCheckGroupe.TensileStress;

				case TypeSLSCrackWidthCheck.CRACK_WIDTH_TENSILE_STRAIN_CONCRETE:
				case TypeSLSCrackWidthCheck.CRACK_WIDTH_TENSILE_STRAIN_AT_NEUTRAL_FIBER:
				case TypeSLSCrackWidthCheck.CRACK_WIDTH_EPS_DECOMPRESSION_NA_3_2_4_3_2:
					return TypeSLSCrackWidthCheckGroupe.TensileStrain;

				default:
					// The crack width itself and the quantities it is calculated from.
					return TypeSLSCrackWidthCheckGroupe.SummaryOfSection;
			}
		}

		/// <summary>
		/// Whether the group's tables show a check of one concrete fibre (its tensile stress or
		/// strain), whose rows need the checked point.
		/// </summary>
		/// <param name="groupe">The group of checks.</param>
		/// <returns>True for the tensile stress and the tensile strain group.</returns>
		public static bool IsFiberStressStrainGroupe(this TypeSLSCrackWidthCheckGroupe groupe)
		{
			return groupe == TypeSLSCrackWidthCheckGroupe.TensileStress || groupe == TypeSLSCrackWidthCheckGroupe.TensileStrain;
		}
	}
}

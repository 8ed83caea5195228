namespace GALVENO.Services.MemberData.Concrete
{
	/// <summary>
	/// How the effective cross-section for torsion is taken: the kinds its callers name.
	/// </summary>
	public enum TorsionMethod
	{
		Default,
		Second,
		Third,
		AllTorsionStirrups,
		OriginalCss,
		UserCss,
		SelectedLongBars,
		StirrupTorsion,
		BoundaryCss,
		ReinfTorsion,
		BorderReinfBar,
		crackModel,
	}
}

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Which calculation cases a design, a check or a drawing takes: the current one, the extreme
	/// one, all of them, an envelope, the cases one by one, or a chosen set.
	/// </summary>
	public enum CaseCaseSelectType
	{
		ForCurrent,
		ForExtrem,
		ForAll,
		All,
		AllCases,
		Selected,
		Envelope,
		DecomposeToCases,
		QuasiPermanent,
		CheckerSolution,
		eDRDCST_LoadCase,
		eDRDCST_Combo,
	}
}

namespace GALVENO.StructModel.Libraries.Prestress
{
	/// <summary>Where a tendon is stressed or anchored, and the state of its check, as the parts name them.</summary>
	public enum TendonIndication
	{
		Begin,
		BeginAnchorageEnd,
		BeginAnchoragePrestressed,
		Beginning,
		BeginningOfTendon,
		BothBegin,
		BothEnd,
		Capping,
		Checked,
		CrossChecked,
		End,
		EndAnchorageBegin,
		EndAnchoragePrestressed,
		EndOfTendon,
		HalfChecked,
		Out,
		Overadherence,
		QuestionChecked,
		Subadherence,
		Both,
		Middle
	}
}

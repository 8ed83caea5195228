namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// The direction in which the MN-kappa diagram is drawn: the positive or negative bending, which
	/// the single-check window's toggles name by its axes (YZ or ZY).
	/// </summary>
	public enum CalculateDirection
	{
		Positive,
		Negative,
		YZ = Positive,
		ZY = Negative,
	}
}

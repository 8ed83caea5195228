namespace PrideZa.SMember.Wizard.WizardModel
{
	/// <summary>
	/// A direction of the wizard's node topology: an axis (a member along it, or a restrained end),
	/// its minus or plus side (a member connected on that side) or its continuous member.
	/// </summary>
	public enum Direction
	{
		None,
		X,
		Xminus,
		Xplus,
		Xcont,
		Y,
		Yminus,
		Yplus,
		Ycont,
		Z,
		Zminus,
		Zplus,
		Zcont,
	}
}

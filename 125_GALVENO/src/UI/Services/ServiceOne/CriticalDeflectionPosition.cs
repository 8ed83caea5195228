namespace GALVENO.UI.Services.ServiceOne
{
	/// <summary>
	/// Where the critical deflection of a member is looked for, as the tools' list offers it.
	/// </summary>
	public enum CriticalDeflectionPosition
	{
		Normal,
		Lateral,
		NormalTwist,
		LateralTwist,
	}
}

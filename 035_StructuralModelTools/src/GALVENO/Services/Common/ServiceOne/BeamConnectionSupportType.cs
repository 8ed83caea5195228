namespace GALVENO.Services.Common.ServiceOne
{
	/// <summary>
	/// How a beam's end is held by what it is connected to: as a joint, or fully fixed.
	/// </summary>
	public enum BeamConnectionSupportType
	{
		Joint,
		FullFixed,
	}
}

namespace GALVENO.Services.Concrete.ServicePoint
{
	/// <summary>
	/// The position of a checked section for its fire resistance check. No line names its values;
	/// only the default is here.
	/// </summary>
	public enum FireSectionPosition
	{
		Unknown
	}
}

namespace GALVENO.Services.Concrete.ServicePoint
{
	/// <summary>
	/// A single-check section of a beam or column checked for the loads of its extremes, with no
	/// construction stages.
	/// </summary>
	public interface IStandardSection : ISingleCheckSection
	{
	}
}

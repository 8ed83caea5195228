namespace GALVENO.Services.Concrete.ServicePoint
{
	/// <summary>
	/// A single-check section of a slab checked for the loads of its extremes.
	/// </summary>
	public interface IStandardSlab : ISingleCheckSection
	{
	}
}

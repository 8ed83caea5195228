namespace GALVENO.Services.Concrete.ServicePoint
{
	/// <summary>
	/// A checked section that lies in a zone of its member (the section data page disables the
	/// reinforced section's choice for a tapered one in a zone). No built section is one.
	/// </summary>
	public interface ISectionInZone : ISingleCheckSection
	{
	}
}

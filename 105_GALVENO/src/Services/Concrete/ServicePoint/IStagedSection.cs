namespace GALVENO.Services.Concrete.ServicePoint
{
	/// <summary>
	/// A single-check section whose checks follow the construction stages of its member.
	/// </summary>
	public interface IStagedSection : ISingleCheckSection
	{
	}
}

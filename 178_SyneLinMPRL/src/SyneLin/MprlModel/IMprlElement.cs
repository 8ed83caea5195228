namespace SyneLin.MprlModel
{
	/// <summary>
	/// One element of an MPRL table (a material, a cross-section, a fastener...).
	/// </summary>
	public interface IMprlElement
	{
		string Name { get; }
	}
}

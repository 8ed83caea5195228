namespace SyneLin.MprlModel
{
	/// <summary>
	/// One element of an MPRL table (a material, a cross-section, a fastener...).
	/// </summary>
	public interface IMprlElement
	{
		string Name { get; }

		/// <summary>The id of the table the element stands in.</summary>
		System.Guid DatabaseTableUniqueId { get; }
	}
}

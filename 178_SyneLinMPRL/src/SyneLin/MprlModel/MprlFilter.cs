namespace SyneLin.MprlModel
{
	/// <summary>
	/// Narrows a search in the MPRL tables to one kind of table; Unknown (the default) searches them all.
	/// </summary>
	public class MprlFilter : IMprlFilter
	{
		/// <summary>Gets or sets the kind of table searched.</summary>
		public TableContainerType ContainerType { get; set; }
	}
}

namespace PrideZa.Plugin
{
	/// <summary>
	/// One item of the BIM model: its id in the host program and its kind.
	/// </summary>
	public class BIMItemId
	{
		public int Id { get; set; }

		public BIMItemType Type { get; set; }
	}
}

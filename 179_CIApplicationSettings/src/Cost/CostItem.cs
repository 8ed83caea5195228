namespace CI.ApplicationSettings.Cost
{
	/// <summary>
	/// One unit cost: its title (a material, a size or "DefaultValueHeader") and its value; the
	/// meta data holds the size parsed from the title.
	/// </summary>
	public class CostItem
	{
		public string Title { get; set; }

		public double Value { get; set; }

		public double MetaData { get; set; }
	}
}

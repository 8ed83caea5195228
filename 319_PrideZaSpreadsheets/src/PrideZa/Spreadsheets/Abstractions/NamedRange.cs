namespace PrideZa.Spreadsheets.Abstractions
{
	/// <summary>
	/// A block of cells under a name that formulas can use.
	/// </summary>
	public class NamedRange
	{
		public NamedRange(CellRange range, string name)
		{
			Range = range;
			Name = name;
		}

		public CellRange Range { get; }

		public string Name { get; }
	}
}

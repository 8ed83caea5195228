namespace SyneLin.Connections.Data
{
	/// <summary>
	/// Distances beyond the four sides of an outline (a foundation block around its base plate, a
	/// lid around its tongue).
	/// </summary>
	public class Offset
	{
		public double Left { get; set; }

		public double Right { get; set; }

		public double Top { get; set; }

		public double Bottom { get; set; }
	}
}

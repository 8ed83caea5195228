namespace SyneLin.MprlModel.PlateThickness
{
	/// <summary>
	/// A steel plate that is not read from a table: its name and thickness [m] as given.
	/// </summary>
	public class SteelPlateThickness : ISteelPlateThickness
	{
		public SteelPlateThickness(string name, double thickness)
		{
			Name = name;
			Thickness = thickness;
		}

		public string Name { get; }

		public double Thickness { get; }
	}
}

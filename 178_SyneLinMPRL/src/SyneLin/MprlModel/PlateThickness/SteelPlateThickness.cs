namespace SyneLin.MprlModel.PlateThickness
{
	/// <summary>
	/// A steel plate: its name and thickness [m] as given (read from its name, or from its plate table).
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

		/// <summary>The plate table the plate was read from; empty for a plate read from its name.</summary>
		public System.Guid DatabaseTableUniqueId { get; set; }
	}
}

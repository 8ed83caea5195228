namespace GALVENO.Services.Common
{
	/// <summary>
	/// The bars of one diameter, material and kind in a bill of material: their total length and
	/// weight.
	/// </summary>
	public class ReinfBarsLength
	{
		public double Diameter { get; set; }

		public int MaterialId { get; set; }

		public string MaterialName { get; set; }

		/// <summary>
		/// True for reinforcement bars, false for prestressing reinforcement.
		/// </summary>
		public bool ReinfBar { get; set; }

		public bool Stirrup { get; set; }

		/// <summary>
		/// The kind of the bars as the bill of material's table shows it.
		/// </summary>
		public string ReinforcementType { get; set; }

		public double Length { get; set; }

		public double Weight { get; set; }

		/// <summary>
		/// Tells whether the other bars are of the same diameter, material and kind, so that they
		/// can be counted together.
		/// </summary>
		public bool IsSameKind(ReinfBarsLength other)
		{
			return other != null && System.Math.Abs(this.Diameter - other.Diameter) <= 1e-5 && this.MaterialId == other.MaterialId
				&& this.ReinfBar == other.ReinfBar && this.Stirrup == other.Stirrup;
		}
	}
}

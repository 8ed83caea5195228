namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// Reinforcing steel: its characteristic yield strength, ultimate strain and bar surface.
	/// </summary>
	public interface IMatReinforcement : IMaterial
	{
		/// <summary>Characteristic yield strength.</summary>
		double Fyk { get; set; }

		/// <summary>Characteristic strain at maximum force.</summary>
		double Epsuk { get; set; }

		ReinfBarSurface BarSurface { get; set; }
	}
}

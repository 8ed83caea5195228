namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// Reinforcing steel: its bar surface.
	/// </summary>
	public interface IMatReinforcement : IMaterial
	{
		ReinfBarSurface BarSurface { get; set; }
	}
}

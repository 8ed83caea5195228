namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// Reinforcing steel: the surface of its bars.
	/// </summary>
	public interface IMatReinforcement : IMaterial
	{
		ReinfBarSurface BarSurface { get; set; }
	}
}

namespace GALVENO.StructModel.Libraries.Material
{
	public interface IWeldingMaterial
	{
		/// <summary>The ultimate strength of the weld metal; it governs the weld over the base steel's.</summary>
		double fu { get; }
	}
}

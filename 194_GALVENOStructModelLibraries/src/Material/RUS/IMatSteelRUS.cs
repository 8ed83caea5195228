namespace GALVENO.StructModel.Libraries.Material.RUS
{
	/// <summary>
	/// Structural steel of the Russian codes.
	/// </summary>
	public interface IMatSteelRUS : IMatSteel
	{
	}
}

namespace GALVENO.StructModel.Structure
{
	/// <summary>A tendon stressed on a stressing bed before the concrete is cast.</summary>
	public interface IPretensionedTendon : ITendon
	{
	}
}

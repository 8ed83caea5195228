namespace GALVENO.StructModel.Structure
{
	/// <summary>A post-tensioned tendon, stressed in its duct after the concrete has hardened.</summary>
	public interface IBondedTendon : ITendon
	{
	}
}

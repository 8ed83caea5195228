namespace GALVENO.StructModel.Structure
{
	/// <summary>A post-tensioned tendon, stressed in its duct after the concrete has hardened.</summary>
	public interface IBondedTendon : ITendon
	{
		/// <summary>Gets the duct the tendon runs in.</summary>
		ITendonDuct Duct { get; }
	}
}

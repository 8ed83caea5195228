namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The geometry of a tendon: the members it runs along and its path, worked out from its
	/// source geometry.
	/// </summary>
	public interface ITendonGeometry
	{
		/// <summary>Gets a value indicating whether the geometry gives a path the tendon can follow.</summary>
		bool IsValid { get; }
	}
}

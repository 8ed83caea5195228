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

		/// <summary>Gets or sets what the tendon is laid along.</summary>
		ITendonReferenceGeometry ReferenceGeometry { get; set; }

		/// <summary>Gets or sets the source geometry the tendon's path is worked out from.</summary>
		ITendonSourceGeometry SourceGeometry { get; set; }
	}
}

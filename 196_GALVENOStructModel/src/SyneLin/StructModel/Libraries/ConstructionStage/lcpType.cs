namespace SyneLin.StructModel.Libraries.ConstructionStage
{
	/// <summary>
	/// The kind of prestressing that a load case of a stage brings in.
	/// </summary>
	public enum lcpType
	{
		/// <summary>No prestressing.</summary>
		ltNone,

		/// <summary>Pretensioned tendons.</summary>
		pretensioned,

		/// <summary>Post-tensioned tendons.</summary>
		postensioned,

		/// <summary>Both pretensioned and post-tensioned tendons.</summary>
		both,

		/// <summary>Pretensioned tendons (the same as <see cref="pretensioned"/>).</summary>
		PRETENSIONING = pretensioned,

		/// <summary>Post-tensioned tendons (the same as <see cref="postensioned"/>).</summary>
		POSTTENSIONING = postensioned,
	}
}

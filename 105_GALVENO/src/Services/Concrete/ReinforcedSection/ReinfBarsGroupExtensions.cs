namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// What a group of bars of a reinforced section belongs to, as the section's views read it.
	/// </summary>
	public static class ReinfBarsGroupExtensions
	{
		/// <summary>
		/// The id of the duct row that holds a row of tendons (above zero for a post-tensioned row,
		/// as <see cref="ITendonLayerUniform.IdTendonDuctLayer"/> keeps it); null for a group that is
		/// no such row of tendons.
		/// </summary>
		public static int? GetParentTendonDuct(this IReinfBarsGroupBase group)
		{
			if (group is ITendonLayerUniform tendons)
			{
				return tendons.IdTendonDuctLayer;
			}

			return null;
		}
	}
}

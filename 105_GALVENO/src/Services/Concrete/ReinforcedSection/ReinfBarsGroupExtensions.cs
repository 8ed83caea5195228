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

		/// <summary>Where the section keeps one diameter in all its longitudinal layers, gives every one of their bars the diameter.</summary>
		internal static void SetIdenticalDiameter(IReinforcedSection section, double diameter)
		{
			if (section == null || !section.LongReinf.AllLayersIdenticalDiameter)
			{
				return;
			}

			foreach (IReinfBarsGroupBase group in section.LongReinf.Groups)
			{
				if (group is IReinfBarsGroupUniform uniform)
				{
					uniform.BarsDiameter = diameter;
					continue;
				}

				foreach (IReinfBarBase bar in group.Bars)
				{
					bar.Diameter = diameter;
				}
			}
		}
	}
}

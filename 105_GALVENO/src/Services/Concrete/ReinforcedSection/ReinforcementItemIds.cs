namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// The ids of a section's bar groups and stirrups, read as 020's reducer reads them.
	/// </summary>
	public static class ReinforcementItemIds
	{
		extension(IReinfBarsGroupBase group)
		{
			public int GetId() => group.Id;
		}

		extension(IOneStirrup stirrup)
		{
			public int GetId() => stirrup.Id;
		}
	}
}

namespace GALVENO.Services.Concrete.SectionModel
{
	/// <summary>
	/// Builds the calculation model of a reinforced section.
	/// </summary>
	public interface IReinforcedSectModelFactory
	{
	}
}

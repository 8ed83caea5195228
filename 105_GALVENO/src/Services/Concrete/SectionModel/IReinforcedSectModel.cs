namespace GALVENO.Services.Concrete.SectionModel
{
	/// <summary>
	/// The calculation model of a reinforced section: its components (concrete, bars, tendons) in one plane.
	/// </summary>
	public interface IReinforcedSectModel
	{
	}
}

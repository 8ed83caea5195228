namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// A reinforced section whose cross-section changes along the member (a tapered one); the
	/// protocol names each of its places apart.
	/// </summary>
	public interface ITaperedReinfSection : IReinforcedSection
	{
	}
}

using GALVENO.Services.Concrete.ReinforcedSection;

namespace GALVENO.Concrete.ReinforcedSection.Proxy
{
	/// <summary>
	/// A reinforced section that stands for another one (its real subject) at a place of a zone;
	/// the single-check window lists and draws the real subject in its place.
	/// </summary>
	public interface IReinfSectionProxy
	{
		/// <summary>Gets the reinforced section this one stands for.</summary>
		IReinforcedSection RealSubject { get; }
	}
}

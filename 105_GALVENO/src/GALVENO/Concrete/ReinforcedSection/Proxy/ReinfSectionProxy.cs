using GALVENO.Services.Concrete.ReinforcedSection;

namespace GALVENO.Concrete.ReinforcedSection.Proxy
{
	/// <summary>
	/// The proxy of a reinforced section: it hands on its real subject, which the single-check
	/// window and its protocol list once for all of its proxies.
	/// </summary>
	public class ReinfSectionProxy : IReinfSectionProxy
	{
		/// <summary>Initializes a proxy of the reinforced section.</summary>
		public ReinfSectionProxy(IReinforcedSection realSubject)
		{
			this.RealSubject = realSubject;
		}

		/// <inheritdoc/>
		public IReinforcedSection RealSubject { get; }
	}
}

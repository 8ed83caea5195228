using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Setup;

namespace GALVENO.Services.Concrete.ServicePoint
{
	/// <summary>
	/// The reinforced section a single-check section is really checked with.
	/// </summary>
	public static class ISectionExtensions
	{
		/// <summary>
		/// Gets the reinforced section the section is checked with: the section's own (an extreme's is
		/// its section's); a shared section's proxy is handed back as it is, for the callers tell its
		/// tendons from its subject's. Null where there is no section.
		/// </summary>
		public static IReinforcedSection GetRealReinfSection(this ISingleCheckSection section, ICalculationSetup concSetup)
		{
			return section?.ReinfSection;
		}
	}
}

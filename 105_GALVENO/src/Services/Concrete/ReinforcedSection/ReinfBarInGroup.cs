using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// A bar of a group whose layout places it: its centre is set by the group.
	/// </summary>
	public class ReinfBarInGroup : ReinfBar
	{
		public ReinfBarInGroup(double diameter, IMaterial material, IReinforcedSectionObserver observer)
			: base(diameter, material, observer)
		{
		}
	}
}

using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Concrete.ServicePoint;

namespace GALVENO.Concrete.Calculations.CalculationControl
{
	/// <summary>
	/// Gives the loads a calculation of a section extreme takes: those of a section, a slab or a
	/// staged section, as the extreme holds them.
	/// </summary>
	public static class LoadsInSectionFactory
	{
		public static object GetLoadsObject(ISingleCheckSection section)
		{
			switch (section)
			{
				case StandardSectionExtreme extreme:
					return extreme.LoadingInSection;
				case StandardSlabExtreme slab:
					return slab.LoadingInSlab;
				case StagedSectionExtreme staged:
					return staged.LoadingInSection;
				default:
					return null;
			}
		}
	}
}

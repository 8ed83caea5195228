using GALVENO.StructModel;

namespace PrideZa.SMember
{
	/// <summary>
	/// Brings the presentation's structural model up to date with its storage before the report is
	/// written (the module's automated run).
	/// </summary>
	public static class PresentationHelper
	{
		public static void Refresh(IStructuralModel model, bool refreshModel)
		{
			if (model != null && refreshModel)
			{
				model.Refresh();
			}
		}
	}
}

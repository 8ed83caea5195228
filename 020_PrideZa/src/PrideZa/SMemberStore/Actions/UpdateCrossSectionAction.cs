using GALVENO.StructModel.Libraries.CrossSection;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>
	/// Replaces the stored cross-section that has the same id by the changed one.
	/// </summary>
	public class UpdateCrossSectionAction : IChangeModelAction
	{
		public UpdateCrossSectionAction(ICrossSection crossSection)
		{
			UpdatedCrossSection = crossSection;
		}

		public ICrossSection UpdatedCrossSection { get; }

		public override string ToString() => UpdatedCrossSection?.Name;
	}
}

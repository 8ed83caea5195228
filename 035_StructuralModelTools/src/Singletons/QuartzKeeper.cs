using SyneLin.OpenModel.CrossSection;

namespace Singletons
{
	/// <summary>
	/// Sets the kind of an exchange-format section. A holder of the open-model section writers (StructuralModelTools.Creator.OpenModelCssFactory).
	/// </summary>
	internal static class QuartzKeeper
	{
		internal static void Apply(CrossSectionParameter crossSection, CrossSectionType type)
		{
			crossSection.CrossSectionType = type;
		}
	}
}

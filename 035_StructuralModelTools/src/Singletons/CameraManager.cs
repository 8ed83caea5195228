using SyneLin.OpenModel.CrossSection;

namespace Singletons
{
	/// <summary>
	/// Names an exchange-format section. A holder of the open-model section writers (StructuralModelTools.Creator.OpenModelCssFactory).
	/// </summary>
	internal static class CameraManager
	{
		internal static void Apply(CrossSectionParameter crossSection, string name)
		{
			crossSection.Name = name;
		}
	}
}

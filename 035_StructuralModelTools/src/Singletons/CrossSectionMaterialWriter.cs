using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;

namespace Singletons
{
	/// <summary>
	/// Points an exchange-format section at its material. A holder of the open-model section writers (StructuralModelTools.Creator.OpenModelCssFactory).
	/// </summary>
	internal static class CrossSectionMaterialWriter
	{
		internal static void Apply(CrossSectionParameter crossSection, ReferenceElement material)
		{
			crossSection.Material = material;
		}
	}
}

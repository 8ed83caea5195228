using System.Collections.Generic;
using SyneLin.OpenModel.CrossSection;

namespace Singletons
{
	/// <summary>
	/// Reads an exchange-format section's parameter list. A holder of the open-model section writers (StructuralModelTools.Creator.OpenModelCssFactory).
	/// </summary>
	internal static class SingletonHolder1439
	{
		internal static List<Parameter> Read(CrossSectionParameter crossSection)
		{
			return crossSection.Parameters;
		}
	}
}

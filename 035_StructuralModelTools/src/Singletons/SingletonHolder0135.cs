using System.Collections.Generic;
using SyneLin.OpenModel.CrossSection;

namespace Singletons
{
	/// <summary>
	/// Appends a parameter to a section's parameter list. A holder of the open-model section writers (StructuralModelTools.Creator.OpenModelCssFactory).
	/// </summary>
	internal static class SingletonHolder0135
	{
		internal static void Add(List<Parameter> parameters, Parameter parameter)
		{
			parameters.Add(parameter);
		}
	}
}

using SyneLin.OpenModel.CrossSection;

namespace Singletons
{
	/// <summary>
	/// Names an exchange-format section parameter (the open model's parameter name). A holder of the open-model section writers (StructuralModelTools.Creator.OpenModelCssFactory).
	/// </summary>
	internal static class LegendPanel
	{
		internal static void Apply(Parameter parameter, string name)
		{
			parameter.Name = name;
		}
	}
}

using SyneLin.OpenModel.CrossSection;

namespace Singletons
{
	/// <summary>
	/// Sets a double parameter's value. A holder of the open-model section writers (StructuralModelTools.Creator.OpenModelCssFactory).
	/// </summary>
	internal static class InstanceHolder352
	{
		internal static void Apply(ParameterDouble parameter, double value)
		{
			parameter.Value = value;
		}
	}
}

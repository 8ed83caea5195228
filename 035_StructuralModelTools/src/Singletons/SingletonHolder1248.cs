using SyneLin.OpenModel.CrossSection;

namespace Singletons
{
	/// <summary>
	/// Creates an empty double parameter. A holder of the open-model section writers (StructuralModelTools.Creator.OpenModelCssFactory).
	/// </summary>
	internal static class SingletonHolder1248
	{
		internal static ParameterDouble Create()
		{
			return new ParameterDouble();
		}
	}
}

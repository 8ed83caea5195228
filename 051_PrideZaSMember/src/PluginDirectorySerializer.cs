using System.Collections.Generic;
using System.Windows.Data;
using SyneLin.Common;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: puts a unit's converter into a unit converter table.</summary>
	internal static class PluginDirectorySerializer
	{
		internal static void UpdateDirectory(Dictionary<TypeUnit, IValueConverter> converters, TypeUnit unit, IValueConverter converter)
		{
			converters[unit] = converter;
		}
	}
}

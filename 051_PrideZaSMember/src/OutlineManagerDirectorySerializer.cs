using System.Collections.Generic;
using System.Windows.Data;
using SyneLin.Common;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives a unit's converter from a unit converter table.</summary>
	internal static class OutlineManagerDirectorySerializer
	{
		internal static IValueConverter UpdateDirectory(Dictionary<TypeUnit, IValueConverter> converters, TypeUnit unit)
		{
			return converters[unit];
		}
	}
}

using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using SyneLin.Common;

namespace PrideZa.SMember
{
	/// <summary>
	/// A holder of the member app's report: makes the base table of the unit converters that the
	/// report's project settings convert their values with, from the Ws units' converters (UnitsProvider).
	/// </summary>
	internal static class AddinFactoryDirectorySerializer
	{
		internal static Dictionary<TypeUnit, IValueConverter> UpdateDirectory()
		{
			return UnitsProvider.Instance.Units.ToDictionary(unit => unit.Key, unit => unit.Value.Converter);
		}
	}
}

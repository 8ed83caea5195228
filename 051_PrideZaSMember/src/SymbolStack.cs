using PrideZa.Structure.Presentation.CalculationSettings;
using SyneLin.Common;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the unit of a setting.</summary>
	internal static class SymbolStack
	{
		internal static TypeUnit? UpdateDirectory(CalculationSettingItem item)
		{
			return item.Unit;
		}
	}
}

using System.Collections.Generic;
using System.Linq;
using PrideZa.Structure.Presentation.CalculationSettings;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: groups the calculation settings' rows by their category, in the categories' order.</summary>
	internal static class AssistantLayout
	{
		internal static IEnumerable<IGrouping<int, CalculationSettingItem>> UpdateDirectory(IEnumerable<CalculationSettingItem> items)
		{
			return items.ForPresentation();
		}
	}
}

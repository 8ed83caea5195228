using System.Collections.Generic;
using PrideZa.Structure.Presentation.CalculationSettings;
using PrideZa.Structure.Services.CalculationSettings;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: makes the rows of the calculation settings (with the advanced ones in the expert mode).</summary>
	internal static class MemoryTree
	{
		internal static IEnumerable<CalculationSettingItem> UpdateDirectory(ICalculationSettings settings, bool isAdvancedMode)
		{
			return CalculationSettingsDataBuilder.CreateData(settings, isAdvancedMode);
		}
	}
}

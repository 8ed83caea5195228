using PrideZa.Structure.Presentation.CalculationSettings;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the object that holds a setting's value.</summary>
	internal static class DiskTree
	{
		internal static object UpdateDirectory(CalculationSettingItem item)
		{
			return item.Source;
		}
	}
}

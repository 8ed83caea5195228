using PrideZa.Structure.Presentation.CalculationSettings;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the name of the property that holds a setting's value.</summary>
	internal static class StubCollection
	{
		internal static string UpdateDirectory(CalculationSettingItem item)
		{
			return item.PropertyName;
		}
	}
}

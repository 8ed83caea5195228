using PrideZa.Structure.Presentation.CalculationSettings;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the name of a setting as it is shown.</summary>
	internal static class ResourceEventArgs
	{
		internal static string UpdateDirectory(CalculationSettingItem item)
		{
			return item.DisplayName;
		}
	}
}

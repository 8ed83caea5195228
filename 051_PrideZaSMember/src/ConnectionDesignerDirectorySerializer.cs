using CI.Common.UnitConverters;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the converter of stresses.</summary>
	internal static class ConnectionDesignerDirectorySerializer
	{
		internal static StressConverter UpdateDirectory()
		{
			return StressConverter.GetConverter();
		}
	}
}

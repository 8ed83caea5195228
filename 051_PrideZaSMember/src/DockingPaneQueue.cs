using CI.Common.UnitConverters;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the converter of check values.</summary>
	internal static class DockingPaneQueue
	{
		internal static CheckValueConverter UpdateDirectory()
		{
			return new CheckValueConverter();
		}
	}
}

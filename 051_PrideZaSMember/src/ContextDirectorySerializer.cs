using System.Windows.Data;
using CI.Common.UnitConverters;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the converter of a force per unit length.</summary>
	internal static class ContextDirectorySerializer
	{
		internal static IValueConverter UpdateDirectory()
		{
			return new F_LConverter();
		}
	}
}

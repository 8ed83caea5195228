using PrideZa.SMember.Services.Report;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: makes a row of the settings' table (name, value, unit).</summary>
	internal static class SelectionTypeDirectorySerializer
	{
		internal static f<string, object, object> UpdateDirectory(string name, object value, object unit)
		{
			return new f<string, object, object>(name, value, unit);
		}
	}
}

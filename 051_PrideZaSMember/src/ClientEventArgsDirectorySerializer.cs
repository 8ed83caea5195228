using System.Collections.Generic;
using System.Windows.Data;
using PrideZa.SMember.Services.Report;
using SyneLin.Common;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the unit converters of the report's project settings.</summary>
	internal static class ClientEventArgsDirectorySerializer
	{
		internal static Dictionary<TypeUnit, IValueConverter> UpdateDirectory()
		{
			return ProjectSettingsSection.UnitConverters;
		}
	}
}

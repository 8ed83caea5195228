using System.Globalization;
using PrideZa.SMember.Services;
using PrideZa.SMember.Services.Report;

namespace PrideZa.SMember
{
	/// <summary>
	/// The holder call of <see cref="VectorServiceDirectorySerializer"/> (declared in SerializeExtensions.cs with its field only), given to it as a
	/// static extension member: makes the report's project settings section (ReportSectionFactory files it
	/// under the key that this section's header reads).
	/// </summary>
	internal static class VectorServiceDirectorySerializerHolder
	{
		extension(VectorServiceDirectorySerializer)
		{
			internal static ReportSection UpdateDirectory(CultureInfo culture)
			{
				return new ProjectSettingsSection(culture);
			}
		}
	}
}

using System.IO;
using System.Xml.Serialization;
using PrideZa.Diagnostics;
using PrideZa.License.Tools;

namespace Licensing
{
	/// <summary>
	/// Keeps the user's seat configuration (keep the seat reserved, the features to reserve) in an XML file
	/// beside the seat's other files; no file means no configuration yet.
	/// </summary>
	internal class SeatConfigurationXmlStorage : ISeatConfigurationXmlStorage
	{
		private static readonly IIdeaLogger Logger = IdeaDiagnostics.GetLogger("LicenseProtocol");

		private const string XmlConfigurationFile = "SeatConfiguration.xml";

		public SeatConfigurationV2 LoadLicenseOptions()
		{
			var (_, filePath) = PathPairs.GetFilesAppDataPath(FeatureLicenseStore.SeatDirectory, XmlConfigurationFile);
			if (!File.Exists(filePath))
			{
				Logger.LogDebug($"LoadLicenseOptions() found no file {filePath}");
				return null;
			}

			using (StreamReader reader = new StreamReader(filePath))
			{
				return (SeatConfigurationV2)new XmlSerializer(typeof(SeatConfigurationV2)).Deserialize(reader);
			}
		}

		public void StoreLicenseOptions(SeatConfigurationV2 seatConfiguration)
		{
			var (folder, filePath) = PathPairs.GetFilesAppDataPath(FeatureLicenseStore.SeatDirectory, XmlConfigurationFile);
			Directory.CreateDirectory(folder);
			using (StreamWriter writer = new StreamWriter(filePath))
			{
				new XmlSerializer(typeof(SeatConfigurationV2)).Serialize(writer, seatConfiguration);
			}

			Logger.LogDebug($"StoreLicenseOptions() written {filePath}");
		}
	}
}

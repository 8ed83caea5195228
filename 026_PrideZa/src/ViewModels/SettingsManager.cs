/*
 * Reads and writes the project settings as XML at AppPaths.SettingsFilePath through XmlSerializer,
 * wrapping any failure in an ApplicationException whose message is localized.
 */
using GALVENO;
using PrideZa.Store;
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace PrideZa.ViewModels
{
	public static class SettingsManager
	{
		public static ProjectSettingsCBT LoadSettings()
		{
			try
			{
				string settingsXml = File.ReadAllText(AppPaths.SettingsFilePath);
				// An empty file yields null; a missing or unreadable file throws and is wrapped
				// below.
				if (string.IsNullOrEmpty(settingsXml))
				{
					return null;
				}
				XmlReader xmlReader = XmlReader.Create(new StringReader(settingsXml));
				try
				{
					XmlSerializer xmlSerializer = new XmlSerializer(typeof(ProjectSettingsCBT));
					// The as cast yields null if the deserialized object is not a
					// ProjectSettingsCBT.
					return xmlSerializer.Deserialize(xmlReader) as ProjectSettingsCBT;
				}
				finally
				{
					xmlReader?.Dispose();
				}
			}
			catch (Exception innerException)
			{
				// The caught exception's text is embedded in the message, not attached as
				// InnerException.
				throw new ApplicationException(LocalizationHelper.Translate(string.Format("Failed to load ProjectSettingsCBT! {0}", innerException)));
			}
		}

		public static void SaveSettngs(IProjectSettingsCBT settings)
		{
			try
			{
				StringBuilder stringBuilder = new StringBuilder();
				StringWriter stringWriter = new StringWriter(stringBuilder);
				try
				{
					// The serializer is built for the concrete type although the parameter is an
					// interface, so the object passed must serialize as a ProjectSettingsCBT. The
					// whole XML is built in memory before the file is written, so a serialization
					// failure leaves the file as it was.
					XmlSerializer xmlSerializer = new XmlSerializer(typeof(ProjectSettingsCBT));
					xmlSerializer.Serialize(stringWriter, settings);
					File.WriteAllText(AppPaths.SettingsFilePath, stringBuilder.ToString());
					FileEx.Touch(AppPaths.SettingsFilePath);
				}
				finally
				{
					stringWriter?.Dispose();
				}
			}
			catch (Exception innerException)
			{
				throw new ApplicationException(LocalizationHelper.Translate(string.Format("Failed to save ProjectSettingsCBT! {0}", innerException)));
			}
		}
	}
}

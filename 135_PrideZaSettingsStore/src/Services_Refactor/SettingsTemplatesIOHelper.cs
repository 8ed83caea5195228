/*
 * Writes any object to a file as XML, using a serializer for the object's runtime type. It creates
 * the target folder first and replaces any existing content, since FileMode.Create truncates the
 * file.
 */
namespace PrideZa.SettingsStore.Services_Refactor
{
    using PrideZa.Diagnostics;
    using System;
    using System.IO;
    using System.Xml.Serialization;

    public class SettingsTemplatesIOHelper : ISettingsTemplatesIOHelper
    {
        private readonly IIdeaLogger ideaLogger;

        public SettingsTemplatesIOHelper()
        {
            this.ideaLogger = IdeaDiagnostics.GetLogger("prideza.settingsstore.services.templatesondisk");
        }

        public bool SerializeData(object data, string filePath)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            ideaLogger.LogDebug("method:SerializeData; saving to file '" + filePath + "'");
            // Errors while opening or serializing, including a null data argument, are logged and
            // turned into a false result; errors from creating the directory are not caught.
            try
            {
                using (PrideZa.FileLocking.ExclusiveFileStream fs = new PrideZa.FileLocking.ExclusiveFileStream(filePath, FileMode.Create))
                {
                    var xmlSerializer = new XmlSerializer(data.GetType());
                    using (TextWriter writer = new StreamWriter(fs))
                    {
                        xmlSerializer.Serialize(writer, data);
                    }
                }
                return true;
            }
            catch (Exception)
            {
                ideaLogger.LogError("method:SerializeData; saving to file '" + filePath + "' failed");
                return false;
            }
        }
    }
}

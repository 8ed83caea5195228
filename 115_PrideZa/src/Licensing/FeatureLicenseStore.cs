/*
 * Stores the licensed features as an XML-serialized list of feature id strings in a file under the
 * seat folder of application data. SetFeatures writes each feature's Id text, or deletes the file
 * when given null, and GetFeatures reads those strings back and turns each into a Feature. The
 * text written must therefore be a name that the Feature string constructor can parse. Both
 * methods resolve the same path through PathPairs.GetFilesAppDataPath. When no current file
 * exists, GetFeatures also deletes any file found at the legacy path.
 */
using PrideZa.Diagnostics;
using PrideZa.License.Seat;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace Licensing

{
    /// <summary>
    /// NOTE: the implementation of this service is not thread safe!!
    /// </summary>
    internal partial class FeatureLicenseStore : IFeatureHolder
    {
        private static readonly IIdeaLogger Logger = LoggerManager.CreateLogger(LoggerDomains.CommonInterfaces, LoggerCreationOptions.ForceFileOnly);

        /// <summary>
        /// The folder of the seat's files under the user's application data, and the file of the
        /// features that the licence grants.
        /// </summary>
        internal const string SeatDirectory = "Seat";
        private const string XmlseatfilePath = "LicenseFeatures.xml";

       

        public List<IFeature> GetFeatures()
        {
            var (baseAppdataPath, filePath) = PathPairs.GetFilesAppDataPath(SeatDirectory, XmlseatfilePath);
            if (File.Exists(filePath))
            {
                try
                {
                    Logger.LogDebug($"ReadFeatures({filePath})");
                    XmlSerializer deserializer = new XmlSerializer(typeof(List<string>));
                    using (StreamReader reader = new StreamReader(filePath))
                    {
                        var parsedFeatures = deserializer.Deserialize(reader) as List<string>;
                       
                        Logger.LogDebug(string.Concat(new string[] { "ReadFeatures:", string.Join("; ", parsedFeatures), " from ", filePath }));

                        // Each string that can't become a Feature is logged and mapped to null,
                        // then filtered out, so one bad entry doesn't discard the rest; for
                        // example, three stored names with one unknown yield a two-item list.
                        return parsedFeatures.Select(f => {

                            try
                            {
                                return (IFeature)new Feature(f);
                            }
                            catch (Exception ex)
                            {
                                Logger.LogError($"TryCreateFromFeatureIdString failed for feature_cc:{f}", ex);
                                return null;
                            }
                            
                        }).Where(f => f != null).ToList();
                    }
                }
                catch (Exception ex)
                {
                    // Any failure opening or parsing the file returns null, the same value as a
                    // missing file, and skips the legacy cleanup below.
                    Logger.LogError($"Reading features from file failed ({filePath}).", ex);
                    return null;
                }
            }
            else
            {
                Logger.LogDebug($"ReadFeatures() found no file {filePath}");
            }

            // remove the old file
            try
            {
                // Reached only when the current file is absent; the legacy copy is deleted rather
                // than read, and a failure here is only logged.
                string oldPath = PathPairs.GetLegacyFilesAppDataPath(XmlseatfilePath).Item2;
                // remove
                if (File.Exists(oldPath))
                {
                    File.Delete(oldPath);
                    Logger.LogDebug($"ReadFeatures() removing file with old seat_cc:{oldPath}");
                }
            }
            catch (Exception ex)
            {
                Logger.LogError($"Reading features from old file failed.", ex);
            }


           
            // Null rather than an empty list is what callers get when no stored features were
            // read.
            return null;
        }

        public void SetFeatures(List<IFeature> features)
        {
            var (baseAppdataPath, featuresFilePath) = PathPairs.GetFilesAppDataPath(SeatDirectory, XmlseatfilePath);
            // A non-null list is written even when empty; only null removes the stored file.
            if (features != null)
            {
                // Ids are stored as their enum name text, which GetFeatures reads back through
                // Feature's string constructor.
                var featuresStr = features.Select(f => f.Id.ToString()).ToList();
                Logger.LogDebug(string.Concat(new string[] { "WriteFeatures(", string.Join("; ", featuresStr), ") ", featuresFilePath }));

                XmlSerializer serializer = new XmlSerializer(typeof(List<string>));

                // The seat folder may not exist before the first write, and opening the writer
                // fails without it.
                if (!Directory.Exists(baseAppdataPath))
                {
                    DirectoryInfo di = Directory.CreateDirectory(baseAppdataPath);
                }

                // The writer replaces any existing file, and IO errors here aren't caught, so they
                // reach the caller.
                using (StreamWriter writer = new StreamWriter(featuresFilePath))
                {
                    serializer.Serialize(writer, featuresStr);
                }

                Logger.LogDebug("WriteFeatures() seat_cc:write done");
            }
            else if (File.Exists(featuresFilePath))
            {
                Logger.LogDebug($"WriteFeatures() deleting seat_cc:{featuresFilePath}");

                File.Delete(featuresFilePath);
            }
            else
            {
                Logger.LogDebug($"WriteFeatures() nothing to do seat_cc:{featuresFilePath}");
            }
        }
    }
}

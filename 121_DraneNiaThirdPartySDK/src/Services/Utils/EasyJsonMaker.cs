/*
 * Reads and writes one JSON file per object of type TInputOutClass with Newtonsoft.Json, using the
 * default serializer settings.
 */
using System;
using System.IO;
using Newtonsoft.Json;

namespace DraneNia.ThirdParty.SDK.Services.Utils
{
    internal sealed class EasyJsonMaker<TInputOutClass> : IEasyJsonMaker<TInputOutClass> where TInputOutClass : class
    {
        public void WriteJson(string fullFilepath ,TInputOutClass data)
        {
            if (string.IsNullOrWhiteSpace(fullFilepath))
            {
                throw new ArgumentException("Invalid fullFilepath: " + fullFilepath);
            }

            var json = JsonConvert.SerializeObject(data);

            // Creates the target folder if it is missing, so a writer can be given a folder that
            // does not exist yet.
            if (!Directory.Exists(Path.GetDirectoryName(fullFilepath)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(fullFilepath) ?? string.Empty);
            }

            File.WriteAllText(fullFilepath, json);
        }

        public string GetJsonString(TInputOutClass data)
        {
            var json = JsonConvert.SerializeObject(data);
            return json;
        }

        public TInputOutClass ReadJson(string fullFilepath)
        {
            if (string.IsNullOrWhiteSpace(fullFilepath))
            {
                throw new ArgumentException("Invalid fullFilepath: " + fullFilepath);
            }
            // Read failures, such as a missing or locked file, throw to the caller; the folder
            // watchers call this through the IUntilConditionWorker, which retries them.
            var jsonString = File.ReadAllText(fullFilepath);
            
            var result = JsonConvert.DeserializeObject<TInputOutClass>(jsonString);
            return result;
        }
    }
}

/*
 * Holds the exchange folders and a communicator process id; the private [JsonConstructor] sets
 * defaults of ReadFolder, WriteFolder and Temp under the current directory with id -1, and the
 * JSON keys then override them. ApiCommunicator3RdParty reads from ReadFolder and writes to
 * WriteFolder, while ApiCommunicatorEndPoint does the reverse, so one configuration serves both
 * sides. ApiCommunicatorBase creates and checks only the read and write folders, not TempFolder.
 */
using System;
using System.IO;
using Newtonsoft.Json;

namespace DraneNia.ThirdParty.SDK.Models.Configuration {
    public sealed class ApiConfiguration {

        public ApiConfiguration(string readFolder, string writeFolder, string tempFolder, int communicatorProcessId) {
            ReadFolder = readFolder;
            WriteFolder = writeFolder;
            CommunicatorProcessId = communicatorProcessId;
            TempFolder = tempFolder;
        }

        //Default constructor required by json serializer
        [JsonConstructor]
        private ApiConfiguration() : this(
            Path.Combine(Environment.CurrentDirectory, "ReadFolder"),
            Path.Combine(Environment.CurrentDirectory, "WriteFolder"),
            Path.Combine(Environment.CurrentDirectory, "Temp"), -1) {
        }
        internal static ApiConfiguration CreateDefault() {
            return new ApiConfiguration();
        }

        [JsonProperty("read-folder")]
        public string ReadFolder { get; private set; }


        [JsonProperty("write-folder")]
        public string WriteFolder { get; private set; }

        [JsonProperty("temp-folder")]
        public string TempFolder { get; private set; }

        [JsonProperty("communicator-process-id")]
        public int CommunicatorProcessId { get; private set; }
    }
}

/*
 * Stamps each message with its local creation time, month-first with milliseconds, as JSON
 * time-stamp.
 */
using System;
using Newtonsoft.Json;

namespace DraneNia.ThirdParty.SDK.Models.Commands {
    public abstract class ApiBase : IApiBase {
        [JsonProperty("time-stamp")]
        public string TimeStamp { get; private set; } = DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss.fff");
    }
}

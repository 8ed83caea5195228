using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Common
{
    /// <summary>
    /// The changes made to a model's data since its last commit: which item of which kind was
    /// changed and how. It goes to the data manager together with the committed data.
    /// </summary>
    [DataContract, Serializable]
    public class WsDataRecorderInfo
    {
        /// <summary>The recorded changes, in the order they were made.</summary>
        [DataMember]
        public List<WsDataRecord> Records { get; set; } = new List<WsDataRecord>();

        /// <summary>A new, empty record of changes; each read gives its own instance.</summary>
        public static WsDataRecorderInfo Default => new WsDataRecorderInfo();

        /// <summary>Records that the item <paramref name="id"/> of kind <paramref name="type"/> was changed.</summary>
        public void AddRecord(string type, int id, WsDataRecordAction action)
        {
            Records.Add(new WsDataRecord { Type = type, Id = id, Action = action });
        }

        /// <summary>Records the changes that the given data records make.</summary>
        public void DataRecorderUpdate(List<WsDataRecord> data)
        {
            if (data == null)
            {
                return;
            }
            foreach (WsDataRecord record in data)
            {
                Records.Add(new WsDataRecord { Type = record.Type, Id = record.Id, Action = record.Action, Value = record.Value });
            }
        }
    }
}

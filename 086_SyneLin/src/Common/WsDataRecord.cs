using System;
using System.Runtime.Serialization;

namespace SyneLin.Common
{
    /// <summary>
    /// One change of a model's data sent to or from a service: what to do, to which item (its id
    /// and the name of its kind) and the item's value.
    /// </summary>
    [DataContract, Serializable]
    public class WsDataRecord
    {
        /// <summary>What to do with the item.</summary>
        [DataMember]
        public WsDataRecordAction Action { get; set; }

        /// <summary>The item's id.</summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>The name of the item's kind ("drdParameters", ...).</summary>
        [DataMember]
        public string Type { get; set; }

        /// <summary>The item.</summary>
        [DataMember]
        public object Value { get; set; }
    }
}

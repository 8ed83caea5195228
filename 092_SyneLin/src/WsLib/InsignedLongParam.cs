using System;
using System.Runtime.Serialization;

namespace SyneLin.WsLib
{
    /// <summary>
    /// An unsigned long value handed to and from the services (a parameter or a result).
    /// </summary>
    [DataContract, Serializable]
    public class InsignedLongParam
    {
        /// <summary>The value.</summary>
        [DataMember]
        public ulong Value { get; set; }

        public override string ToString() => Convert.ToString(Value);
    }
}

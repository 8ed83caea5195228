using System;
using System.Runtime.Serialization;

namespace SyneLin.WsLib
{
    /// <summary>
    /// A bool value handed to and from the services (a parameter or a result).
    /// </summary>
    [DataContract, Serializable]
    public class BoolParam
    {
        public BoolParam()
        {
        }

        public BoolParam(bool value)
        {
            Value = value;
        }

        /// <summary>The value.</summary>
        [DataMember]
        public bool Value { get; set; }

        /// <summary>The value under the name the older clients set it by.</summary>
        [IgnoreDataMember]
        public bool value { get => Value; set => Value = value; }

        public override string ToString() => Convert.ToString(Value);
    }
}

using System;
using System.Runtime.Serialization;

namespace SyneLin.WsLib
{
    /// <summary>
    /// A int value handed to and from the services (a parameter or a result).
    /// </summary>
    [DataContract, Serializable]
    public class IntParam
    {
        public IntParam()
        {
        }

        public IntParam(int value)
        {
            Value = value;
        }

        /// <summary>The value.</summary>
        [DataMember]
        public int Value { get; set; }

        /// <summary>The value under the name the older clients set it by.</summary>
        [IgnoreDataMember]
        public int value { get => Value; set => Value = value; }

        public override string ToString() => Convert.ToString(Value);
    }
}

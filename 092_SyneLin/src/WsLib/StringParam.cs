using System;
using System.Runtime.Serialization;

namespace SyneLin.WsLib
{
    /// <summary>
    /// A string value handed to and from the services (a parameter or a result).
    /// </summary>
    [DataContract, Serializable]
    public class StringParam
    {
        public StringParam()
        {
        }

        public StringParam(string value)
        {
            Value = value;
        }

        /// <summary>The value.</summary>
        [DataMember]
        public string Value { get; set; }

        public override string ToString() => Convert.ToString(Value);
    }
}

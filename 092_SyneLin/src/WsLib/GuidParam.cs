using System;
using System.Runtime.Serialization;

namespace SyneLin.WsLib
{
    /// <summary>
    /// A Guid value handed to and from the services (a parameter or a result).
    /// </summary>
    [DataContract, Serializable]
    public class GuidParam
    {
        public GuidParam()
        {
        }

        public GuidParam(Guid value)
        {
            Value = value;
        }

        /// <summary>The value.</summary>
        [DataMember]
        public Guid Value { get; set; }

        public override string ToString() => Convert.ToString(Value);
    }
}

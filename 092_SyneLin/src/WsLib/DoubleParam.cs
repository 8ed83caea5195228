using System;
using System.Runtime.Serialization;

namespace SyneLin.WsLib
{
    /// <summary>
    /// A double value handed to and from the services (a parameter or a result).
    /// </summary>
    [DataContract, Serializable]
    public class DoubleParam
    {
        public DoubleParam()
        {
        }

        public DoubleParam(double value)
        {
            Value = value;
        }

        /// <summary>The value.</summary>
        [DataMember]
        public double Value { get; set; }

        public override string ToString() => Convert.ToString(Value);
    }
}

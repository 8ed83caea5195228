using System;
using System.Runtime.Serialization;

namespace SyneLin.WsLib
{
    /// <summary>
    /// A value of any serializable type handed to and from the services (a parameter or a result);
    /// the receiver knows the type to cast it to.
    /// </summary>
    [DataContract, Serializable]
    public class ObjectParam
    {
        /// <summary>The value.</summary>
        [DataMember]
        public object Value { get; set; }

        public override string ToString() => Convert.ToString(Value);
    }
}

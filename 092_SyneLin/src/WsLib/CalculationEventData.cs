using System;
using System.Runtime.Serialization;

namespace SyneLin.WsLib
{
    /// <summary>
    /// The result of a service's calculation: whether it succeeded and, when not, why.
    /// </summary>
    [DataContract, Serializable]
    public class CalculationEventData
    {
        /// <summary>True when the calculation succeeded.</summary>
        [DataMember]
        public bool Result { get; set; }

        /// <summary>The failure's message; null on success.</summary>
        [DataMember]
        public string Message { get; set; }
    }
}

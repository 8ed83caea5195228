using System;
using System.Runtime.Serialization;

namespace SyneLin.WsLib
{
    /// <summary>
    /// The result of a service's check whether its project can be synchronized with the outer
    /// program: the answer, its message, and whether the user may be asked to go on.
    /// </summary>
    [DataContract, Serializable]
    public class SynchronizeEventData
    {
        /// <summary>True when the project can be synchronized.</summary>
        [DataMember]
        public bool Result { get; set; }

        /// <summary>The check's message.</summary>
        [DataMember]
        public string Message { get; set; }

        /// <summary>True when the user may be asked to continue despite the message.</summary>
        [DataMember]
        public bool AskContinue { get; set; }
    }
}

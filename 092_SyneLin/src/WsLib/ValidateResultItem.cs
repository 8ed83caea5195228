using System;
using System.Runtime.Serialization;

namespace SyneLin.WsLib
{
    /// <summary>
    /// One item of a validation result: the state a parameter of the library item is left in
    /// (null: unchanged).
    /// </summary>
    [DataContract, Serializable]
    public class ValidateResultItem
    {
        [DataMember]
        public bool? Enabled { get; set; }
    }
}

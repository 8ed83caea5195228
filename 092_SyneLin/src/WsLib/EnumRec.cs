using System;
using System.Runtime.Serialization;

namespace SyneLin.WsLib
{
    /// <summary>
    /// One choice of an enumerated parameter: its code and the text shown for it.
    /// </summary>
    [DataContract, Serializable]
    public class EnumRec<T>
    {
        public EnumRec()
        {
        }

        public EnumRec(T id, string name)
        {
            Id = id;
            Name = name;
        }

        /// <summary>The code.</summary>
        [DataMember]
        public T Id { get; set; }

        /// <summary>The text shown.</summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>The code.</summary>
        public T Value => Id;

        /// <summary>The text shown.</summary>
        public string Description => Name;

        public override string ToString() => Name;
    }
}

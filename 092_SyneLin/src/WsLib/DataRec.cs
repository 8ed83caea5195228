using System;
using System.Runtime.Serialization;

namespace SyneLin.WsLib
{
    /// <summary>
    /// One parameter of a library item or an editor: its number, name, the name of its data type,
    /// the kind of value and the value in binary form (read and written through
    /// <see cref="DataWrapper{T}"/>).
    /// </summary>
    [DataContract, Serializable]
    public class DataRec
    {
        public DataRec()
        {
        }

        /// <summary>Copies the record, the value's bytes included.</summary>
        public DataRec(DataRec src)
        {
            Id = src.Id;
            DefineId = src.DefineId;
            Name = src.Name;
            Type = src.Type;
            TypeName = src.TypeName;
            TypeValue = src.TypeValue;
            Data = src.Data?.Clone() as byte[];
        }

        /// <summary>Parameter number.</summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>Number of the definition that describes the parameter.</summary>
        [DataMember]
        public int DefineId { get; set; }

        /// <summary>Parameter name.</summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>Name of the data type the record holds ("PlateEditorData", ...).</summary>
        [DataMember]
        public string Type { get; set; }

        /// <summary>Full name of the data type.</summary>
        [DataMember]
        public string TypeName { get; set; }

        /// <summary>Kind of the value.</summary>
        [DataMember]
        public TypeValue TypeValue { get; set; }

        /// <summary>The value, serialized (<see cref="SyneLin.Common.DataSerializer"/>).</summary>
        [DataMember]
        public byte[] Data { get; set; }

        /// <summary>The name of the data type the record holds.</summary>
        public string GetDataTypeName()
        {
            return Type;
        }
    }
}

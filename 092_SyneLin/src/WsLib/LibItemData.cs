using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Diagnostics;

namespace SyneLin.WsLib
{
    /// <summary>
    /// Universal data container for datalib items.
    /// </summary>
    [DataContract, Serializable, SyneLin.Common.WsDataRecord]
    public class WsLibData
    {
        public WsLibData()
        {
            TypeId = Guid.Empty;
            LibData = null;
        }
        /// <summary>
        /// Type guid
        /// </summary>
        [DataMember]
        public Guid TypeId { get; set; }
        /// <summary>
        /// Item data on fly
        /// </summary>
        [DataMember]
        public LibItemData LibData { get; set; }
        /// <summary>
        /// Clone data
        /// </summary>
        /// <returns>Clone of this data</returns>
        public WsLibData Clone()
        {
            // Deep copy: LibData is cloned, not shared. A null LibData stays null.
            WsLibData retval = new WsLibData();
            retval.TypeId = TypeId;
            if (LibData!=null)
                retval.LibData = LibData.Clone();
            return retval;
        }
        /// <summary>
        /// Copy data
        /// </summary>
        /// <param name="from">From which is going to copy</param>
        /// <param name="to">Destination</param>
        public static void Copy(WsLibData from, WsLibData to)
        {
            // Overwrites both members of to. LibData is replaced by a clone, never shared with
            // from.
            to.TypeId = from.TypeId;
            to.LibData = from.LibData != null ? from.LibData.Clone() : null;
        }
    }
    /// <summary>
    /// Universal item data - data bag
    /// </summary>
    [DataContract, Serializable]
    public class LibItemData
    {
        public LibItemData()
        { 
        }
        /// <summary>
        /// Item name
        /// </summary>
        [DataMember]
        public String ShortName {get; set; }
        /// <summary>
        /// Additional data buffer
        /// </summary>
        [DataMember]
        public byte[] AddData { get; set; }
        /// <summary>
        /// Dictionary of item parameters.
        /// </summary>
        [DataMember]
        public Dictionary<int, DataRec> Data { get; set; }
        /// <summary>
        /// Clone LibItemData
        /// </summary>
        /// <returns>Deep copy of this data</returns>
        public LibItemData Clone()
        {
            // MemberwiseClone copies ShortName, which is an immutable string. The array and
            // dictionary are then replaced, so the clone shares neither with this instance. Each
            // DataRec is copied through its copy constructor.
            LibItemData retval = MemberwiseClone() as LibItemData;
            if (AddData != null)
            {
                retval.AddData = AddData.Clone() as byte[];
            }
            if (Data != null)
            {
                retval.Data = new Dictionary<int, DataRec>(Data.Count);
                foreach (KeyValuePair<int, DataRec> node in Data)
                    retval.Data.Add(node.Key, new DataRec(node.Value));
            }
            return retval;
        }
        /// <summary>
        /// Only the keys of this instance are checked, so a src holding extra keys still compares
        /// equal. Both Data dictionaries must be non-null.
        /// </summary>
        public bool Equals(LibItemData src)
        {
            foreach (var node in Data)
            {
                if (!src.Data.ContainsKey(node.Key))
                    return false;
                if (!node.Value.Equals(src.Data[node.Key]))
                    return false;

            }
            return true;
        }
        #region Read/Write methods
        
        /// <summary>
        /// Find the data record of a parameter.
        /// </summary>
        /// <param name="id">Parameter number.</param>
        /// <returns>Matching DataRec or null if not found.</returns>
        private DataRec ReadData(int id, TypeValue type, bool btry = false)
        {
            DataRec rec;
            Data.TryGetValue(id, out rec);
            return rec;
        }
        /// <summary>
        /// value is left as passed in when the id is absent.
        /// </summary>
        public bool TryReadDouble(int id, ref double value)
        {
            DataRec data = ReadData(id, TypeValue.DOUBLE, true);
            if (data != null)
                value = new DataWrapper<DoubleParam>(data).Value.Value;
            return data != null;
        }
        /// <summary>
        /// Read data of double type.
        /// </summary>
        /// <param name="id">Parameter number.</param>
        /// <returns>Requested parameter value as double.</returns>
        public double ReadDouble(int id)
        {
            // The record is handed to DataWrapper even when lookup returned null. What happens
            // then depends on DataWrapper.
            var data = new DataWrapper<DoubleParam>(ReadData(id, TypeValue.DOUBLE, false));
            return data.Value.Value;
        }
        public bool TryReadBool(int id, ref bool value)
        {
            DataRec data = ReadData(id, TypeValue.BOOL, true);
            if (data != null)
                value = new DataWrapper<BoolParam>(data).Value.Value;
            return data != null;
        }
        /// <summary>
        /// Read data of bool type.
        /// </summary>
        /// <param name="id">Parameter number.</param>
        /// <returns>Requested parameter value as bool.</returns>
        public bool ReadBool(int id)
        {
            var data = new DataWrapper<BoolParam>(ReadData(id, TypeValue.BOOL, false));
            return data.Value.Value;
        }
        /// <summary>
        /// Read data of int type.
        /// </summary>
        /// <param name="id">Parameter number.</param>
        /// <returns>Requested parameter value as int.</returns>
        public int ReadInt(int id)
        {
            var data = new DataWrapper<IntParam>(ReadData(id, TypeValue.INT, false));
            return data.Value.Value;
        }
        /// <summary>
        /// Read data of string type.
        /// </summary>
        /// <param name="id">Parameter number.</param>
        /// <returns>Requested parameter value as string.</returns>
        public string ReadString(int id)
        {
            var data = new DataWrapper<StringParam>(ReadData(id, TypeValue.STRING, false));
            return data.Value.Value;
        }
        /// <summary>
        /// Read data of typed T type.
        /// </summary>
        /// <typeparam name="T">Enum type.</typeparam>
        /// <param name="id">Parameter number.</param>
        /// <returns>Requested parameter value instantiated as T.</returns>
        public T ReadObject<T>(int id) where T : class, new()
        {
            var data = new DataWrapper<T>(ReadData(id, TypeValue.XSPECIAL, false));
            return data.Value;
        }
        /// <summary>
        /// Read enumerated data of T type.
        /// </summary>
        /// <typeparam name="T">Enum type.</typeparam>
        /// <param name="id">Parameter number.</param>
        /// <returns>Requested enumerated parameter value instantiated as T.</returns>
        public T ReadEnum<T>(int id)
        {
            var data = new DataWrapper<StringParam>(ReadData(id, TypeValue.ENUM, false));
            // Enums are stored as their ToString text and parsed case-sensitively. A name not in T
            // throws ArgumentException.
            return (T)Enum.Parse(typeof(T), data.Value.Value);
        }

        public object ReadEnum(int id, Type enumType)
        {
            var data = new DataWrapper<StringParam>(ReadData(id, TypeValue.ENUM, false));
            return Enum.Parse(enumType, data.Value.Value);
        }

        public String ReadEnum(int id)
        {
            var data = new DataWrapper<StringParam>(ReadData(id, TypeValue.ENUM, false));
            return data.Value.Value;
        }
        /// <summary>
        /// value is default(T) when the id is absent.
        /// </summary>
        public bool TryReadEnum<T>(int id, out T value)
        {
            value = default(T);
            DataRec data = ReadData(id, TypeValue.ENUM, true);
            if(data != null)
            {
                var DW = new DataWrapper<StringParam>(data);
                value = (T)Enum.Parse(typeof(T), DW.Value.Value);
            }
            return data != null;
        }

        /// <summary>
        /// Obsolete - avoid using it.
        /// </summary>
        /// <typeparam name="T">Enum type.</typeparam>
        /// <param name="id">Parameter number.</param>
        /// <returns>Requested enumerated parameter value instantiated as T.</returns>
        public T ReadSpecialEnum<T>(int id)
        {
            var data = new DataWrapper<StringParam>(ReadData(id, TypeValue.XSPECIAL, false));
            return (T)Enum.Parse(typeof(T), data.Value.Value);
        }

        #region Set methods


        /// <summary>
        /// Set value of double type for parameter.
        /// </summary>
        /// <param name="id">Parameter number.</param>
        /// <param name="value">Parameter value.</param>
        public void WriteDouble(int id, double value)
        {
            // Writes reuse the record found by id, and UpdateData stores the new value back into
            // it. No record is added to Data here.
            new DataWrapper<DoubleParam>(ReadData(id, TypeValue.DOUBLE, false)) { Value = { Value = value } }.UpdateData();
        }
        /// <summary>
        /// Set value of bool type for parameter.
        /// </summary>
        /// <param name="id">Parameter number.</param>
        /// <param name="value">Parameter value.</param>
        public void WriteBool(int id, bool value)
        {
            new DataWrapper<BoolParam>(ReadData(id, TypeValue.BOOL, false)) { Value = { Value = value } }.UpdateData();
        }
        /// <summary>
        /// Set value of int type for parameter.
        /// </summary>
        /// <param name="id">Parameter number.</param>
        /// <param name="value">Parameter value.</param>
        public void WriteInt(int id, int value)
        {
            new DataWrapper<IntParam>(ReadData(id, TypeValue.INT, false)) { Value = { Value = value } }.UpdateData();
        }
        /// <summary>
        /// Set value of string type for parameter.
        /// </summary>
        /// <param name="id">Parameter number.</param>
        /// <param name="value">Parameter value.</param>
        public void WriteString(int id, string value)
        {
            new DataWrapper<StringParam>(ReadData(id, TypeValue.STRING, false)) { Value = { Value = value } }.UpdateData();
        }
        /// <summary>
        /// Set value of enumerated type T for parameter.
        /// </summary>
        /// <typeparam name="T">Enum type.</typeparam>
        /// <param name="id">Parameter number.</param>
        /// <param name="value">Parameter value.</param>
        public void WriteEnum<T>(int id, T value)
        {
            // Enum ToString gives the member name, or the number for undefined values. Enum.Parse
            // in the read methods accepts both forms.
            new DataWrapper<StringParam>(ReadData(id, TypeValue.ENUM, false)) { Value = { Value = value.ToString() } }.UpdateData();
        }
        /// <summary>
        /// Set value of enumerated object (can be casted to specific enumerated type) for parameter.
        /// </summary>
        /// <param name="id">Parameter number.</param>
        /// <param name="value">Parameter value</param>
        public void WriteEnum(int id, object value)
        {
            new DataWrapper<StringParam>(ReadData(id, TypeValue.ENUM, false)){ Value = { Value = value.ToString() } }.UpdateData();
        }
        /// <summary>
        /// Set value of enumerated object (can be casted to specific enumerated type) for parameter.
        /// </summary>
        /// <param name="id">Parameter number.</param>
        /// <param name="value">Parameter value</param>
        public void WriteEnum(int id, int value, Type enumType)
        {
            // Enum.ToObject accepts any int, so a value not defined in enumType is stored as its
            // number, for example "5".
            new DataWrapper<StringParam>(ReadData(id, TypeValue.ENUM, false)) { Value = { Value = Enum.ToObject(enumType, value).ToString() } }.UpdateData();
        }

        /// <summary>
        /// Obsolete, avoid using it.
        /// </summary>
        /// <typeparam name="T">Enum type</typeparam>
        /// <param name="id">Parameter number.</param>
        /// <param name="value">Parameter value.</param>
        public void WriteSpecialEnum<T>(int id, T value)
        {
            new DataWrapper<StringParam>(ReadData(id, TypeValue.XSPECIAL, false)){ Value = { Value = value.ToString() }}.UpdateData();
        }
        /// <summary>
        /// Set value of typed T type (as binary).
        /// </summary>
        /// <typeparam name="T">Enum type</typeparam>
        /// <param name="id">Parameter number.</param>
        /// <param name="value">Parameter value.</param>
        public void WriteObject<T>(int id, T value) where T : class, new()
        {
            new DataWrapper<T>(ReadData(id, TypeValue.XSPECIAL, false)) { Value = value }.UpdateData();
        }
        # endregion

        #endregion

        #region Get methods


        /// <summary>The item as a binary stream, as a cross-section library item is stored (<see cref="SyneLin.WsLibCssService.Unknown_Data.FromStreamToCSS"/> reads it back).</summary>
        public byte[] ToStreamCSS()
        {
            return SyneLin.Common.DataSerializer.WriteBIN(this, typeof(LibItemData));
        }

        /// <summary>
        /// Resolved whether data contains id.
        /// </summary>
        /// <param name="id">Parameter number.</param>
        /// <returns>True if id was found, false otherwise.</returns>
        public bool ContainsId(int id)
        {
            return Data.ContainsKey(id);
        }
        /// <summary>
        /// Get parameter of given number.
        /// </summary>
        /// <param name="id">Parameter number.</param>
        /// <returns>DataRec or null.</returns>
        public DataRec FindData(int id)
        {
            DataRec result = null;
            Data.TryGetValue(id, out result);
            return result;
        }

        public object ReadObject(int id, Type t)
        {
            // FindData returns null for an unknown id, so this line then throws
            // NullReferenceException.
            return SyneLin.Common.DataSerializer.ReadBIN(FindData(id).Data, t);
        }

        /// <summary>
        /// Conditional("DEBUG") removes calls to this method from non-debug builds, so the check
        /// runs only in debug.
        /// </summary>
        [Conditional("DEBUG")]
        static internal void TestEnum(Type t)
        {
            if (t.BaseType != typeof(Enum))
            {
                throw new System.TypeAccessException(t.FullName);
            }
        }

        #endregion
    }

    [DataContract]
    public class DefineRec
    {
        public DefineRec()
        {
        }
        /// <summary>
        /// Parameter ID
        /// </summary>
        [DataMember]
        public int Id { get; set;}
        /// <summary>
        /// Parameter type
        /// </summary>
        [DataMember]
        public string Type { get; set;}
        /// <summary>
        /// Parameter header
        /// </summary>
        [DataMember]
        public string Header { get; set;}
        /// <summary>
        /// Parameter description
        /// </summary>
        [DataMember]
        public string Description { get; set; }
        /// <summary>
        /// Parameter units
        /// </summary>
        [DataMember]
        public int Unit { get; set; }
        /// <summary>
        /// Enum names (if Type equals 'enum')
        /// </summary>
        [DataMember]
        public List<EnumRec<string>> EnumDef { get; set; }
        /// <summary>
        /// Conversion rule (internal conversion function name in IS.GUI)
        /// </summary>
        [DataMember]
        public string ValueConverter { get; set; }
        /// <summary>
        /// Conversion rule parameter
        /// </summary>
        [DataMember]
        public string ConverterParameter { get; set; }
        /// <summary>
        /// System type name (if Type equals 'obj' only)
        /// </summary>
        public Type TypeOf { get; set; } = null;
        /// <summary>
        /// Obj type definition
        /// </summary>
        [DataMember]
        public byte[] Setup { get; set; } = null;
        /// <summary>
        /// Name of the parameter's kind where the grid does not know it ("MprlSteelMaterial", ...):
        /// its type, by which the item dialogs pick the row that edits it.
        /// </summary>
        public string DefName => Type;
        /// <summary>
        /// Return parameter value as TypeValue type (can't ignore enum names. no support for mixing enum types)
        /// </summary>
        public TypeValue TypeValue { get
            {
                // Type must match a TypeValue name exactly, case-sensitively. Any other text reads
                // as XSPECIAL, and a null Type throws ArgumentNullException.
                if(Enum.IsDefined(typeof(TypeValue), Type))
                    return (TypeValue)Enum.Parse(typeof(TypeValue), this.Type);
                return TypeValue.XSPECIAL;
            }
            // Stores the enum name, so the getter parses it back to the same value.
            set { Type = value.ToString(); } }

    }
}

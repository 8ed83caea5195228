using SyneLin.Common;

namespace SyneLin.WsLib
{
    /// <summary>
    /// Typed access to the value of a <see cref="DataRec"/>: reads it from the record's bytes (a
    /// new T where the record holds none) and writes it back with <see cref="UpdateData"/>.
    /// </summary>
    public class DataWrapper<T> where T : class, new()
    {
        private readonly DataRec myRec;

        public DataWrapper(DataRec rec)
        {
            myRec = rec ?? new DataRec();
            Data = DataSerializer.ReadBIN(myRec.Data, typeof(T)) as T ?? new T();
        }

        /// <summary>The typed value.</summary>
        public T Data { get; set; }

        /// <summary>The typed value (the same as <see cref="Data"/>).</summary>
        public T Value
        {
            get => Data;
            set => Data = value;
        }

        /// <summary>Writes the typed value back into the record.</summary>
        public void UpdateData()
        {
            myRec.Data = DataSerializer.WriteBIN(Data, typeof(T));
        }

        public static implicit operator DataWrapper<T>(DataRec rec) => new DataWrapper<T>(rec);
    }
}

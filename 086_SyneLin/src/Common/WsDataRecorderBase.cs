using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SyneLin.WsLib;

namespace SyneLin.Common
{
    /// <summary>
    /// The service side of a data recorder (<see cref="IWsDataRecorder"/>): the records that a
    /// client's <see cref="IDalWsDataRecorder"/> sends are validated, corrected and written through
    /// the hooks that an editor overrides, and every record written is kept per contract id, so
    /// that a read gives back what was written. TT is the table of the kinds of records the
    /// editor takes; its registrations are made before the first editor is created.
    /// </summary>
    public abstract class WsDataRecorderBase<TT> where TT : WsDataRecorderTypeTable
    {
        private readonly Dictionary<string, List<WsDataRecord>> myRecords = new Dictionary<string, List<WsDataRecord>>();

        static WsDataRecorderBase()
        {
            RuntimeHelpers.RunClassConstructor(typeof(TT).TypeHandle);
        }

        public List<WsDataRecord> Read(StringParam idContract)
        {
            return ReadData(idContract?.Value);
        }

        public StringParam Validate(StringParam idContract, List<WsDataRecord> data)
        {
            return new StringParam(ValidateData(idContract?.Value, data));
        }

        public WsDataRecorderCorrectResult Correct(StringParam idContract, List<WsDataRecord> data)
        {
            return CorrectData(idContract?.Value, data);
        }

        /// <summary>The write type is the name of a <see cref="WsDataRecorder_WriteType"/>, as the client sends it.</summary>
        public void Write(StringParam idContract, StringParam writeType, List<WsDataRecord> data)
        {
            WsDataRecorder_WriteType type = (WsDataRecorder_WriteType)Enum.Parse(typeof(WsDataRecorder_WriteType), writeType.Value);
            WriteData(idContract?.Value, type, data);
            Record(idContract?.Value, type, data);
        }

        public List<WsDataRecord> SelfModif(StringParam idContract, byte[] dataModif)
        {
            List<WsDataRecord> result = SelfModif(idContract?.Value, dataModif);
            Record(idContract?.Value, WsDataRecorder_WriteType.Diff, result);
            return result;
        }

        /// <summary>The records written under the contract, in the order they were written (none yet: an empty list).</summary>
        protected virtual List<WsDataRecord> ReadData(string idRead)
        {
            lock (myRecords)
            {
                return myRecords.TryGetValue(idRead ?? string.Empty, out List<WsDataRecord> records) ? new List<WsDataRecord>(records) : new List<WsDataRecord>();
            }
        }

        /// <summary>
        /// Null when the records can be written, else the message why not: a record whose kind
        /// is registered in TT must hold a value of that kind's type.
        /// </summary>
        protected virtual string ValidateData(string idContract, List<WsDataRecord> data)
        {
            foreach (WsDataRecord record in data ?? new List<WsDataRecord>())
            {
                Type type = WsDataRecorderTypeTable.GetRegisteredType(record.Type);
                if (type != null && record.Value != null && !type.IsInstanceOfType(record.Value))
                {
                    return string.Format("{0} {1}: {2} is no {3}", record.Type, record.Id, record.Value.GetType().Name, type.Name);
                }
            }
            return null;
        }

        /// <summary>The records as they can be written: unchanged when they are valid, else the validation's message.</summary>
        protected virtual WsDataRecorderCorrectResult CorrectData(string idCorrect, List<WsDataRecord> data)
        {
            string message = ValidateData(idCorrect, data);
            return message == null ? WsDataRecorderCorrectResult.CorrectedData(data) : WsDataRecorderCorrectResult.ErrorMesage(message);
        }

        /// <summary>Applies the records to the editor's data.</summary>
        protected abstract void WriteData(string idContract, WsDataRecorder_WriteType type, List<WsDataRecord> data);

        /// <summary>The records of what the editor changed itself from the given modification; null when it changes nothing.</summary>
        protected virtual List<WsDataRecord> SelfModif(string idContract, byte[] dataModif)
        {
            return null;
        }

        /// <summary>Written data replace what was recorded under the contract; a difference is added to it.</summary>
        private void Record(string idContract, WsDataRecorder_WriteType type, List<WsDataRecord> data)
        {
            if (data == null)
            {
                return;
            }
            lock (myRecords)
            {
                string key = idContract ?? string.Empty;
                if (type == WsDataRecorder_WriteType.data || !myRecords.ContainsKey(key))
                {
                    myRecords[key] = new List<WsDataRecord>();
                }
                myRecords[key].AddRange(data);
            }
        }
    }
}

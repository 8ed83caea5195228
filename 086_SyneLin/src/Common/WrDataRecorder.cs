using System;
using System.Collections.Generic;

namespace SyneLin.Common
{
    /// <summary>
    /// A data wrapper that records the changes of its collections: between <see cref="Open"/> and
    /// <see cref="Save"/> each changed item is kept once (added, updated or deleted, by collection
    /// ID and item id), and saving writes them to the service as <see cref="WsDataRecord"/>s under
    /// the transaction's id, then raises them as one change. What the service changes itself
    /// (<see cref="SelfModification"/>) is taken into the collections without being recorded.
    /// </summary>
    public class WrDataRecorder<D> : WrController<D>, IWrDataRecorder where D : class
    {
        private readonly List<KeyValuePair<string, int>> myOrder = new List<KeyValuePair<string, int>>();
        private readonly Dictionary<KeyValuePair<string, int>, DiCollectionChangedArgs.eAction> myChanges = new Dictionary<KeyValuePair<string, int>, DiCollectionChangedArgs.eAction>();
        private string myTransaction;
        private bool myApplying;

        public WrDataRecorder(IUrService ur, IDalWsDataRecorder dr) : base(ur)
        {
            DalRecorder = dr;
        }

        public IDalWsDataRecorder DalRecorder { get; private set; }

        public IDalWsDataRecorder DataRecorder => DalRecorder;

        public IWrDataRecorder Recorder => this;

        public bool IsOpened { get; private set; }

        public bool IsModified { get; private set; }

        public void Open(string idTransaction)
        {
            myTransaction = idTransaction;
            IsOpened = true;
        }

        public void SetObjectName(string name) => Open(name);

        public void SetModified()
        {
            IsModified = true;
        }

        public void Save(bool validate = true, Action<bool> callback = null)
        {
            string id = myTransaction;
            DataChangedEventArg changes = new DataChangedEventArg();
            List<WsDataRecord> records = TakeRecords(changes);
            myTransaction = null;
            IsOpened = false;
            if (records.Count == 0)
            {
                callback?.Invoke(true);
            }
            else if (DalRecorder == null)
            {
                Written(changes, callback);
            }
            else if (!validate)
            {
                DalRecorder.Write(id, WsDataRecorder_WriteType.data, records, () => Written(changes, callback));
            }
            else
            {
                DalRecorder.Validate(id, records, message =>
                {
                    if (message == null)
                        DalRecorder.Write(id, WsDataRecorder_WriteType.data, records, () => Written(changes, callback));
                    else
                        callback?.Invoke(false);
                });
            }
        }

        public void Record(bool validate, Action<bool> callback) => Save(validate, callback);

        public void SelfModification(string idTransaction, object data, Action<bool> callback = null)
        {
            if (DalRecorder == null)
            {
                callback?.Invoke(false);
                return;
            }
            byte[] bytes = data as byte[] ?? (data == null ? null : DataSerializer.WriteBIN(data, data.GetType()));
            DalRecorder.SelfModif(idTransaction, bytes, records =>
            {
                if (records == null)
                {
                    callback?.Invoke(false);
                    return;
                }
                DataChangedEventArg changes = new DataChangedEventArg();
                myApplying = true;
                try
                {
                    foreach (WsDataRecord record in records)
                    {
                        IDiWrapperCollection collection = GetChild(record.Type);
                        if (collection == null)
                            continue;
                        bool delete = IsDelete(record.Action);
                        bool added = !delete && collection.GetData(record.Id) == null;
                        collection.ApplyRecord(delete, record.Id, record.Value);
                        Insert(changes, record.Type, delete ? DiCollectionChangedArgs.eAction.Delete : added ? DiCollectionChangedArgs.eAction.New : DiCollectionChangedArgs.eAction.Modify, record.Id);
                    }
                }
                finally
                {
                    myApplying = false;
                }
                Written(changes, callback);
            });
        }

        protected override void OnCollectionChanged(IDiWrapperCollection collection, DiCollectionChangedArgs arg)
        {
            if (myApplying)
                return;
            var key = new KeyValuePair<string, int>(collection.ID, arg.IdItem);
            DiCollectionChangedArgs.eAction before;
            if (!myChanges.TryGetValue(key, out before))
            {
                myOrder.Add(key);
                myChanges[key] = arg.Action == DiCollectionChangedArgs.eAction.Replace ? DiCollectionChangedArgs.eAction.Modify : arg.Action;
            }
            else if (arg.Action == DiCollectionChangedArgs.eAction.Delete)
            {
                // An item added in this transaction and deleted again never reaches the service.
                if (before == DiCollectionChangedArgs.eAction.New)
                {
                    myChanges.Remove(key);
                    myOrder.Remove(key);
                }
                else
                {
                    myChanges[key] = DiCollectionChangedArgs.eAction.Delete;
                }
            }
            else if (before == DiCollectionChangedArgs.eAction.Delete)
            {
                myChanges[key] = DiCollectionChangedArgs.eAction.Modify;
            }
        }

        private List<WsDataRecord> TakeRecords(DataChangedEventArg changes)
        {
            var records = new List<WsDataRecord>();
            foreach (KeyValuePair<string, int> key in myOrder)
            {
                DiCollectionChangedArgs.eAction action = myChanges[key];
                var record = new WsDataRecord { Type = key.Key, Id = key.Value };
                if (action == DiCollectionChangedArgs.eAction.Delete)
                {
                    record.Action = WsDataRecordAction.Delete;
                }
                else
                {
                    record.Action = action == DiCollectionChangedArgs.eAction.New ? WsDataRecordAction.Add : WsDataRecordAction.Update;
                    record.Value = GetChild(key.Key)?.GetData(key.Value)?.GetData();
                }
                records.Add(record);
                Insert(changes, key.Key, action, key.Value);
            }
            myOrder.Clear();
            myChanges.Clear();
            return records;
        }

        private void Written(DataChangedEventArg changes, Action<bool> callback)
        {
            SetModified();
            RaiseChangedData(changes);
            callback?.Invoke(true);
        }

        private static bool IsDelete(WsDataRecordAction action)
        {
            return action == WsDataRecordAction.Delete;
        }
    }
}

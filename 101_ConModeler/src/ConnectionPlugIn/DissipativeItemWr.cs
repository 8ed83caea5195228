/*
 * Wraps a dissipative item record for editing. Setters write into the record and mark the wrapper
 * changed, and Commit applies the changes in an edit transaction when none is open. Data is handed
 * out and stored as clones, so callers must assign it back for a change to count.
 */
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.WsLib;
using System;
using System.Linq;
using Unity;

namespace ConModeler.ConnectionPlugIn
{
    public class DissipativeItemWr : DiWrapper<DissipativeItemData>
    {
        [InjectionConstructor]
        public DissipativeItemWr(IUnityContainer unity) : base(unity) { }

        public Guid CommandId
        {
            get { return myValue.CommandId; }
            set
            {
                myValue.CommandId = value;
                // Switching the command clears the stored data, so the next library item built for
                // this wrapper seeds it afresh.
                myValue.Data = null;
                ChangedOn();
            }
        }

        public LibItemData Data
        {
            get
            {
                // Each read returns a new clone, so changing the returned object alters nothing
                // stored.
                var ret = myValue.Data?.Clone();
                return ret;
            }
            set
            {
                if (myValue.Data != value)
                {
                    myValue.Data = value?.Clone();
                    ChangedOn();
                }
            }
        }


        public bool IsActive
        {
            get { return myValue.IsActive; }
            set
            {
                myValue.IsActive = value;
                ChangedOn();
            }
        }
        public string Name
        {
            get
            {
                return myValue.Name;
            }
            set
            {
                myValue.Name = value;
                ChangedOn();
            }
        }
        /// <summary>
        /// Skipped when nothing has changed or when a transaction is already open; otherwise
        /// CanUpdate runs between Open and Save.
        /// </summary>
        public void Commit()
        {
            if (IsChanged)
            {
                var recorder = this.Context.Resolve<IWrDataRecorder>();
                if (!recorder.IsOpened)
                {
                    recorder?.Open(TaskTable.TransactionID(TaskIdent.CONNECTION_INPUT, "Edit"));
                    CanUpdate();
                    recorder?.Save(true);
                }
            }
        }
        override public void Copy(DissipativeItemData from, DissipativeItemData to)
        {
            DissipativeItemData.Copy(from, to);
        }

        override public int GetID(DissipativeItemData from)
        {
            return from.Id;
        }

        override public void SetID(DissipativeItemData to, int id)
        {
            to.Id = id;
        }

        override protected void ClearTempData()
        {
        }

        internal void OnUpdate(LibItemData newData)
        {
            // Setting Data marks a change only when the new value differs, and Commit then records
            // it.
            this.Data = newData;
            this.Commit();
        }
    }
}

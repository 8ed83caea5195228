/*
 * Wraps a stored load impulse record: a name, start and end resultant forces, start and end X and
 * Z positions, and a linked library item. Values pass through unchanged, without the unit
 * conversion used for internal forces. Every setter writes to myValue and nulls TemporaryData, and
 * SetChangedOn does only that reset. OnUpdate swaps in new library data and calls Commit. Commit
 * saves at once and, outside a recorder save, lets the answer to a question decide whether the old
 * item is restored and Rollback called.
 */
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.DRDesign;
using SyneLin.WsCommon;
using SyneLin.WsCommon.PlugIn;
using SyneLin.WsLib;
using System;
using Unity;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Представляет собой обертку к данным. Данные хранятся в контейнере.
    /// Требует реализации методов: GetID, SetID, BeforeDelete.
    /// </summary>
    public class LoadImpulseDataWr : DiWrapper<LoadImpulseData>
    {
        [InjectionConstructor]
        public LoadImpulseDataWr(IUnityContainer unity) : base(unity) { }

        /// <summary>
        /// Changing the command unlinks the library item as well, with no equality check.
        /// </summary>
        public Guid CommandId
        {
            get { return myValue.CommandId; }
            set { myValue.CommandId = value; myValue.Data = null; TemporaryData = null; }
        }
        public string Name
        {
            get { return myValue.Name; }
            set { myValue.Name = value; TemporaryData = null; }
        }
        public double BegResultantForce
        {
            get { return myValue.BegResultantForce; }
            set { myValue.BegResultantForce = value; TemporaryData = null; }
        }
        public double EndResultantForce
        {
            get { return myValue.EndResultantForce; }
            set { myValue.EndResultantForce = value; TemporaryData = null; }
        }
        public double BegPositionX
        {
            get { return myValue.BegPositionX; }
            set { myValue.BegPositionX = value; TemporaryData = null; }
        }
        public double EndPositionX
        {
            get { return myValue.EndPositionX; }
            set { myValue.EndPositionX = value; TemporaryData = null; }
        }
        public double BegPositionZ
        {
            get { return myValue.BegPositionZ; }
            set { myValue.BegPositionZ = value; TemporaryData = null; }
        }
        public double EndPositionZ
        {
            get { return myValue.EndPositionZ; }
            set { myValue.EndPositionZ = value; TemporaryData = null; }
        }
        public LibItemData Data
        {
            // Returns GetRefItem of the stored item, or null when none is linked.
            get { return (myValue.Data == null) ? null : myValue.Data.GetRefItem(); }
            set
            {
                // The stored object is what GetRefItem returns, not value itself. Assigning null
                // unlinks the item.
                if (myValue.Data != value)
                {
                    myValue.Data = (value != null) ? value.GetRefItem() : null;
                    TemporaryData = null;
                }
            }
        }
        public override int GetID(LoadImpulseData from)
        {
            return from.ID;
        }
        public override void SetID(LoadImpulseData to, int id)
        {
            to.ID = id;
        }

        /// <summary>
        /// Overridden as empty and without a base call, so the base implementation does not run for
        /// impulses.
        /// </summary>
        protected override void ClearTempData()
        {
            //Nothing to do
        }

        /// <summary>
        /// Copies every stored field except ID. Data is assigned as stored, without GetRefItem.
        /// </summary>
        public override void Copy(LoadImpulseData from, LoadImpulseData to)
        {
            to.BegPositionX = from.BegPositionX;
            to.EndPositionX = from.EndPositionX;
            to.BegPositionZ = from.BegPositionZ;
            to.EndPositionZ = from.EndPositionZ;
            to.BegResultantForce = from.BegResultantForce;
            to.EndResultantForce = from.EndResultantForce;
            to.CommandId = from.CommandId;
            to.Data = from.Data;
            to.Name = from.Name;
        }

        /// <summary>
        /// If Commit returns false, the previous library item is put back before Rollback. SaveFull
        /// has already run inside Commit.
        /// </summary>
        internal void OnUpdate(LibItemData newData)
        {
            LibItemData oldData = Data;
            Data = newData;
            if (!Commit())
            {
                Data = oldData;
                Rollback();
            }
        }

        private void CommitBackData()
        {
            IWrDataRecorder recorder = Unity.Resolve<IWrDataRecorder>();
            bool shouldSaveLine = false;
            if (recorder != null)
            {
                if (recorder.IsSaving)
                    shouldSaveLine = true;
                else
                    recorder.AddTask(new PlugInTask(TaskIdent.Refresh, ""));
            }

            SaveFull();

            if (!shouldSaveLine && recorder != null)
                recorder.CleanInvalidDataForm(false, null);
        }

        #region Implementation of IDiWrapper<LoadImpulseData,int>

        /// <summary>
        /// While the recorder is saving, only SaveFull runs and true is returned. Otherwise a
        /// Refresh task is queued, and the result is true only if AskQuestion invokes its callback
        /// with true before returning.
        /// </summary>
        public bool Commit()
        {
            IWrDataRecorder recorder = Unity.Resolve<IWrDataRecorder>();
            bool shoulRefresh = false;
            if (recorder != null)
            {
                if (recorder.IsSaving)
                    shoulRefresh = true;
                else
                    recorder.AddTask(new PlugInTask(TaskIdent.Refresh, ""));
            }

            bool saved = true;
            SaveFull();

            if (recorder != null && !shoulRefresh)
            {
                saved = false;
                recorder.AskQuestion("", answer =>
                {
                    if (answer)
                    {
                        saved = true;
                        recorder.CleanInvalidDataForm(false, null);
                    }
                });
            }
            return saved;
        }
        /// <summary>
        /// Resets TemporaryData without changing any stored field.
        /// </summary>
        public void SetChangedOn()
        {
            TemporaryData = null;
        }

        #endregion

        /// <summary>
        /// Выполняет все, что требуется сделать перед удалением инжекции из
        /// контейнера.
        /// </summary>
        public override void BeforeDelete()
        {
        }
    }

}

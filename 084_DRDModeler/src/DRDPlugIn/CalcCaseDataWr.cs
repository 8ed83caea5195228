/*
 * Wraps a stored calculation case record and exposes its fields, its lists of internal force and
 * load impulse ids, and a linked library item as properties. Every mutator writes to myValue and
 * then nulls TemporaryData. The case treats the records it refers to as its own: CopyFull
 * duplicates each one in its named collection and keeps the new ids, and BeforeDelete removes them
 * from those collections. OnUpdate swaps in new library data and calls Commit. Commit saves at
 * once and, outside a recorder save, asks a question whose answer decides whether the change is
 * kept or rolled back.
 */
using System;
using System.Collections.Generic;
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.WsCommon;
using SyneLin.WsCommon.PlugIn;
using SyneLin.WsLib;
using Unity;
using SyneLin.DRDesign;
using System.Linq;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Представляет собой обертку к данным. Данные хранятся в контейнере.
    /// Требует реализации методов: GetID, SetID, BeforeDelete.
    /// </summary>
    public class CalcCaseDataWr : DiWrapper<CalcCaseData>
    {
        [InjectionConstructor]
        public CalcCaseDataWr(IUnityContainer unity) : base(unity) { }

        /// <summary>
        /// Changing the command also unlinks the library item, even when the same id is assigned
        /// again, since no equality check is made.
        /// </summary>
        public Guid CommandId
        {
            get { return myValue.CommandId; }
            set {
                myValue.CommandId = value;
                myValue.Data = null;
                TemporaryData = null;
            }
        }
        public bool IsActive
        {
            get { return myValue.IsActive; }
            set {
                myValue.IsActive = value;
                TemporaryData = null;
            }
        }
        public string Name
        {
            get { return myValue.Name; }
            set {
                // The name is stored, and TemporaryData reset, only when CompareTwoValues returns
                // true for the current and new value.
                if (myValue.Name.CompareTwoValues(value))
                {
                    myValue.Name = value;
                    TemporaryData = null;
                }
            }
        }
        public string Description
        {
            get { return myValue.Description; }
            set {
                // Same guard as Name: nothing changes unless CompareTwoValues returns true.
                if (myValue.Description.CompareTwoValues(value))
                {
                    myValue.Description = value;
                    TemporaryData = null;
                }
            }
        }
        public LoadInputType LoadInputType
        {
            get { return myValue.LoadInputType; }
            set {
                if (myValue.LoadInputType != value)
                {
                    myValue.LoadInputType = value;
                    TemporaryData = null;
                }
            }
        }

        /// <summary>
        /// These expose the Ids of the stored lists. Adding or removing should go through the
        /// methods below so that TemporaryData is reset.
        /// </summary>
        public IList<int> InternalForcesIds { get { return myValue.InternalForces.Ids; } }
        public IList<int> LoadImpulsesIds { get { return myValue.LoadImpulses.Ids; } }

        public void AddInternalForce(int id)
        {
            myValue.InternalForces.Add(id);
            TemporaryData = null;
        }
        public void AddLoadImpulse(int id)
        {
            myValue.LoadImpulses.Add(id);
            TemporaryData = null;
        }
        /// <summary>
        /// Removing an id that is not in the list still resets TemporaryData.
        /// </summary>
        public void RemoveInternalForce(int id)
        {
            bool result = myValue.InternalForces.Remove(id);
            TemporaryData = null;
        }
        public void RemoveLoadImpulse(int id)
        {
            bool result = myValue.LoadImpulses.Remove(id);
            TemporaryData = null;
        }
        public LibItemData Data
        {
            // Returns GetRefItem of the stored item rather than the stored object itself, and null
            // when nothing is linked.
            get { return (myValue.Data == null) ? null : myValue.Data.GetRefItem(); }
            set
            {
                if (myValue.Data != value)
                {
                    // Stores what GetRefItem returns, not value itself. Assigning null unlinks the
                    // item.
                    myValue.Data = (value != null) ? value.GetRefItem() : null;
                    TemporaryData = null;
                }
            }
        }
        public override int GetID(CalcCaseData from)
        {
            return from.ID;
        }

        public override void SetID(CalcCaseData to, int id)
        {
            to.ID = id;
        }

        /// <summary>
        /// Copies every field except ID, which SetID handles. Each id list is cleared before
        /// AddRange, so the target ends with exactly the source's ids instead of both sets. Data is
        /// assigned as stored, without GetRefItem.
        /// </summary>
        public override void Copy(CalcCaseData from, CalcCaseData to)
        {
            to.CommandId = from.CommandId;
            to.Data = from.Data;
            to.Description = from.Description;
            to.IsActive = from.IsActive;
            to.LoadInputType = from.LoadInputType;
            to.Name = from.Name;
            to.InternalForces.Clear();
            to.InternalForces.AddRange(from.InternalForces);
            to.LoadImpulses.Clear();
            to.LoadImpulses.AddRange(from.LoadImpulses);
        }

        /// <summary>
        /// Assigns the new library item and commits. If Commit reports false, the previous item is
        /// put back before Rollback, so the record returns to its old link. SaveFull has already
        /// run inside Commit by then.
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

        #region Implementation of IDiWrapper<CalcCaseData,int>

        /// <summary>
        /// While the recorder is saving, only SaveFull runs and true is returned. Otherwise a
        /// Refresh task is queued first, SaveFull runs, and the result depends on the question's
        /// answer.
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
                // saved becomes true only if the callback runs with a true answer before
                // AskQuestion returns. An answer delivered later cannot change the value already
                // returned.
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
        /// A newly added case starts with empty id lists even if the record arrived with ids.
        /// TemporaryData is then reset and AfterUpdateLinear runs.
        /// </summary>
        public override void AfterAdd()
        {
            base.AfterAdd();

            myValue.InternalForces.ClearValue();
            myValue.LoadImpulses.ClearValue();

            TemporaryData = null;
            AfterUpdateLinear();
        }

        /// <summary>
        /// Rebuilds this case's id lists from another case by copying each referenced record in its
        /// collection. from is read as a CalcCaseDataWr to get its id lists.
        /// </summary>
        public override void CopyFull(IDiWrapper from)
        {
            CalcCaseDataWr caseFrom = from as CalcCaseDataWr;

            myValue.InternalForces.ClearValue();
            myValue.LoadImpulses.ClearValue();

            // The name is built from this wrapper's Id with no separator, so Id 7 gives "Loads
            // case7".
            myValue.Name = "Loads case" + Id.ToString();

            // The collection is looked up by registration name, which must match the name under
            // which internal force records are registered in the container.
            IDiWrapperCollection intForcesCol = Unity.Resolve<IDiWrapperCollection>("InternalForcesDataCollection");
            // Ids that no longer resolve are skipped. Example: with source ids [3, 5], where 5 is
            // gone, and AddCopy of 3 returning 12, this case ends with [12].
            foreach (int id in caseFrom.InternalForcesIds)
            {
                InternalForcesDataWr fors = intForcesCol.GetData<InternalForcesDataWr>(id);
                if (fors != null)
                {
                    int lastId = intForcesCol.AddCopy(fors);
                    myValue.InternalForces.Add(lastId);
                }
            }
            IDiWrapperCollection impulsesCol = Unity.Resolve<IDiWrapperCollection>("LoadImpulseDataCollection");
            foreach (int id in caseFrom.LoadImpulsesIds)
            {
                LoadImpulseDataWr impulse = impulsesCol.GetData<LoadImpulseDataWr>(id);
                if (impulse != null)
                {
                    int lastId = impulsesCol.AddCopy(impulse);
                    myValue.LoadImpulses.Add(lastId);
                }
            }
            TemporaryData = null;
            AfterUpdateLinear();
        }

        /// <summary>
        /// Deletes from its collection each internal force and load impulse record this case refers
        /// to, skipping ids that no longer resolve. The case's own lists are left as they are.
        /// </summary>
        public override void BeforeDelete()
        {
            IDiWrapperCollection col = Unity.Resolve<IDiWrapperCollection>("InternalForcesDataCollection");
            foreach (int id in myValue.InternalForces)
            {
                IDiWrapper data = col.GetData(id);
                if (data != null) col.RemoveData(data);
            }
            col = Unity.Resolve<IDiWrapperCollection>("LoadImpulseDataCollection");
            foreach (int id in myValue.LoadImpulses)
            {
                IDiWrapper data = col.GetData(id);
                if (data != null) col.RemoveData(data);
            }
        }
        #endregion
    }

}

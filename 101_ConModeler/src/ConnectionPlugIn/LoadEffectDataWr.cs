/*
 * Wraps load effects and their per-beam internal-force records, keeping the force entries in step
 * with the beams. A load effect stores the keys of its force records. When it is added, copied or
 * deleted, it resolves the named collections "cnIForces", "cnIForcesPercentage" and "cnBeam" from
 * its Unity context. It then creates, clones or removes matching records in the force and
 * percentage collections. Each record created here gets a twin in the percentage collection with
 * the same load, beam and end, but the load effect stores only the force key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;
using SyneLin.Common;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Exposes one internal-force record; each numeric property reads through getUnit and writes
    /// through setUnit, passing the same argument in both directions.
    /// </summary>
    public class InternalForcesDataWr : DiWrapper<InternalForcesData>
    {
        [InjectionConstructor]
        public InternalForcesDataWr(IUnityContainer unity) : base(unity)
        {
        }

        /// <summary>
        /// The setters from here through Mz call ChangedOn on every assignment, even when the value
        /// is unchanged; IsBegin below notifies only on a real change.
        /// </summary>
        public int LoadEffectId
        {
            get
            {
                return this.myValue.LoadId;
            }
            set
            {
                this.myValue.LoadId = value;
                this.ChangedOn();
            }
        }

        public int BeamId
        {
            get
            {
                return this.myValue.BeamId;
            }
            set
            {
                this.myValue.BeamId = value;
                this.ChangedOn();
            }
        }

        public double N
        {
            get
            {
                // N, Vy and Vz pass 3 to the unit conversion; Mx, My and Mz pass 6.
                return this.getUnit(this.myValue.N, 3);
            }
            set
            {
                this.myValue.N = this.setUnit(value, 3);
                this.ChangedOn();
            }
        }

        public double Vy
        {
            get
            {
                return this.getUnit(this.myValue.Vy, 3);
            }
            set
            {
                this.myValue.Vy = this.setUnit(value, 3);
                this.ChangedOn();
            }
        }

        public double Vz
        {
            get
            {
                return this.getUnit(this.myValue.Vz, 3);
            }
            set
            {
                this.myValue.Vz = this.setUnit(value, 3);
                this.ChangedOn();
            }
        }

        public double Mx
        {
            get
            {
                return this.getUnit(this.myValue.Mx, 6);
            }
            set
            {
                this.myValue.Mx = this.setUnit(value, 6);
                this.ChangedOn();
            }
        }

        public double My
        {
            get
            {
                return this.getUnit(this.myValue.My, 6);
            }
            set
            {
                this.myValue.My = this.setUnit(value, 6);
                this.ChangedOn();
            }
        }

        public double Mz
        {
            get
            {
                return this.getUnit(this.myValue.Mz, 6);
            }
            set
            {
                this.myValue.Mz = this.setUnit(value, 6);
                this.ChangedOn();
            }
        }

        public bool IsBegin
        {
            get
            {
                return this.myValue.IsBegin;
            }
            set
            {
                if (this.myValue.IsBegin != value)
                {
                    this.myValue.IsBegin = value;
                    this.ChangedOn();
                }
            }
        }
        
        /// <summary>
        /// GetID, SetID and Copy tell the generic base how to read and write a record's Id and how
        /// to copy one record into another.
        /// </summary>
        public override int GetID(InternalForcesData from)
        {
            return from.Id;
        }

        public override void SetID(InternalForcesData to, int id)
        {
            to.Id = id;
        }

        public override void Copy(InternalForcesData from, InternalForcesData to)
        {
            InternalForcesData.Copy(from, to);
        }
    }

    public class LoadEffectDataWr : DiWrapper<LoadEffectData>
    {
        /// <summary>
        /// Prefix for generated names: AfterAdd and CopyFull name the effect as this prefix plus
        /// its Id, so Id 7 gives "LE7".
        /// </summary>
        internal const String LoadEffectDefaultName = "LE";

        [InjectionConstructor]
        public LoadEffectDataWr(IUnityContainer unity) : base(unity)
        {
        }

        public string Name
        {
            get
            {
                return this.myValue.Name;
            }
            set
            {
                // Name, Description, IsActive and Purpose notify with their own property name, and
                // only when the value differs.
                if (this.myValue.Name != value)
                {
                    this.myValue.Name = value;
                    this.ChangedOn("Name");
                }
            }
        }

        public string Description
        {
            get
            {
                return this.myValue.Description;
            }
            set
            {
                if (this.myValue.Description != value)
                {
                    this.myValue.Description = value;
                    this.ChangedOn("Description");
                }
            }
        }

        public bool IsActive
        {
            get
            {
                return this.myValue.IsActive;
            }
            set
            {
                if (this.myValue.IsActive != value)
                {
                    this.myValue.IsActive = value;
                    this.ChangedOn("IsActive");
                }
            }
        }

        public LoadEffectData.ePurpose Purpose
        {
            get
            {
                return this.myValue.Purpose;
            }
            set
            {
                if (this.myValue.Purpose != value)
                {
                    this.myValue.Purpose = value;
                    this.ChangedOn("Purpose");
                }
            }
        }

        /// <summary>
        /// The getter hands out a read-only wrapper over the live key list, so callers see later
        /// additions but cannot change the list through it. The setter casts, so the value must be
        /// a List&lt;int&gt;.
        /// </summary>
        public IList<int> InternalForcesIds
        {
            get
            {
                return this.myValue.InternalForces.AsReadOnly();
            }
            set
            {
                this.myValue.InternalForces = (List<int>)value;
                this.ChangedOn("InternalForcesIds");
            }
        }

        public override int GetID(LoadEffectData from)
        {
            return from.Id;
        }

        public override void SetID(LoadEffectData to, int id)
        {
            to.Id = id;
        }

        public override void Copy(LoadEffectData from, LoadEffectData to)
        {
            LoadEffectData.Copy(from, to);
        }

        /// <summary>
        /// Runs after the effect is added. base.AfterAdd comes first; then the key list is emptied,
        /// rebuilt with force records for each beam, and the effect is named from its Id.
        /// </summary>
        public override void AfterAdd()
        {
            base.AfterAdd();
            this.myValue.InternalForces.Clear();
            this.myValue.Name = string.Format("{0}{1}", LoadEffectDefaultName, this.Id);
            IDiWrapperCollection ivcls = Context.Resolve<IDiWrapperCollection>("cnIForces");
            IDiWrapperCollection percClasses = Context.Resolve<IDiWrapperCollection>("cnIForcesPercentage");
            IDiWrapperCollection beamClasses = Context.Resolve<IDiWrapperCollection>("cnBeam");
            // Continuous beams get records for both ends; other beams get one, at the begin end
            // when IsConnectedByEndPoint is true. For example, two continuous beams and one other
            // beam give five force keys.
            foreach (BeamWr var in beamClasses.Values)
            {
                if (var.IsContinuous)
                {
                    this.AddImpulse(ivcls, percClasses, var, true);
                    this.AddImpulse(ivcls, percClasses, var, false);
                }
                else
                {
                    this.AddImpulse(ivcls, percClasses, var, var.IsConnectedByEndPoint);
                }
            }
            // Notification and WriteToSource happen once, after every record has been added.
            this.ChangedOn();
            WriteToSource();
        }

        /// <summary>
        /// Adds one force record to f and one percentage record to fp for the given beam end; this
        /// effect stores only the key returned by f, and the key from fp is dropped.
        /// </summary>
        internal void AddImpulse(IDiWrapperCollection f, IDiWrapperCollection fp, BeamWr bm, bool isBegin)
        {
            // Each record carries this effect's Id as LoadId, so this must run after the effect
            // has its Id.
            InternalForcesDataWr IForceClassItem = new InternalForcesDataWr(null);
            IForceClassItem.Initialize(new InternalForcesData
            {
                LoadId = this.Id,
                BeamId = bm.Id,
                IsBegin = isBegin
            }, 0, null, false);
            int item = f.AddItem(IForceClassItem);
            this.myValue.InternalForces.Add(item);
            InternalForcesDataWr IForcePercClassItem = new InternalForcesDataWr(null);
            IForcePercClassItem.Initialize(new InternalForcesData
            {
                LoadId = this.Id,
                BeamId = bm.Id,
                IsBegin = isBegin
            }, 0, null, false);
            item = fp.AddItem(IForcePercClassItem);
        }

        /// <summary>
        /// Rebuilds the forces as clones of the source's items and points them at this load effect.
        /// The percentage clones are pointed at this load effect too.
        /// </summary>
        public override void CopyFull(IDiWrapper from)
        {
            var fromClass = from as LoadEffectDataWr;
            this.myValue.InternalForces.Clear();
            this.myValue.Name = string.Format("{0}{1}", LoadEffectDefaultName, this.Id);
            IDiWrapperCollection cnls = Context.Resolve<IDiWrapperCollection>("cnIForces");
            IDiWrapperCollection cnlsPerc = Context.Resolve<IDiWrapperCollection>("cnIForcesPercentage");
            // Each source key is used to clone from both collections, so the percentage clone is
            // looked up by the same key as the force clone. When CloneAt gives no
            // InternalForcesDataWr, that clone is skipped.
            foreach (int key in fromClass.InternalForcesIds)
            {
                InternalForcesDataWr newIFor = cnls.CloneAt(key) as InternalForcesDataWr;
                if (newIFor != null)
                {
                    newIFor.LoadEffectId = this.Id;
                    // The new key goes into this effect's list, which was emptied above, so the
                    // effect ends up holding only the keys of its clones.
                    int item = cnls.AddItem(newIFor);
                    this.myValue.InternalForces.Add(item);
                }

                InternalForcesDataWr newIForPerc = cnlsPerc.CloneAt(key) as InternalForcesDataWr;
                if (newIForPerc != null)
                {
                    newIForPerc.LoadEffectId = this.Id;
                    cnlsPerc.AddItem(newIForPerc);
                }
            }
            this.ChangedOn();
            WriteToSource();
        }

        /// <summary>
        /// Removes this effect's records before the effect itself is deleted. Each stored key is
        /// looked up in the force collection and in the percentage collection, and whatever is
        /// found is deleted; the key list itself is left as is.
        /// </summary>
        public override void BeforeDelete()
        {
            IDiWrapperCollection cnls = Context.Resolve<IDiWrapperCollection>("cnIForces");
            IDiWrapperCollection cnlsPerc = Context.Resolve<IDiWrapperCollection>("cnIForcesPercentage");

            foreach (var item in this.myValue.InternalForces)
            {
                IDiWrapper ifor = cnls[item];
                if (ifor != null)
                {
                    cnls.DeleteItem(ifor);
                }

                IDiWrapper iforp = cnlsPerc[item];
                if (iforp != null)
                {
                    cnlsPerc.DeleteItem(iforp);
                }
            }
        }

        /// <summary>
        /// Works like AddImpulse, but resolves both collections from the context itself and also
        /// calls ChangedOn; it does not call WriteToSource.
        /// </summary>
        internal void AddNewImpulse(int idBeam, bool isBegin)
        {
            InternalForcesDataWr IForceClassItem = new InternalForcesDataWr(null);
            IForceClassItem.Initialize(new InternalForcesData
            {
                LoadId = this.Id,
                BeamId = idBeam,
                IsBegin = isBegin
            }, 0, null, false);
            int item = this.Context.Resolve<IDiWrapperCollection>("cnIForces").AddItem(IForceClassItem);
            this.myValue.InternalForces.Add(item);
            InternalForcesDataWr IForcePercClassItem = new InternalForcesDataWr(null);
            IForcePercClassItem.Initialize(new InternalForcesData
            {
                LoadId = this.Id,
                BeamId = idBeam,
                IsBegin = isBegin
            }, 0, null, false);
            item = this.Context.Resolve<IDiWrapperCollection>("cnIForcesPercentage").AddItem(IForcePercClassItem);
            this.ChangedOn();
        }

        internal bool DeleteImpulse(int idBeam, bool isBegin)
        {
            IDiWrapperCollection cnls = Context.Resolve<IDiWrapperCollection>("cnIForces");
            IDiWrapperCollection cnlsPerc = Context.Resolve<IDiWrapperCollection>("cnIForcesPercentage");

            // Matches are gathered first and removed in a second loop, because removing from
            // InternalForces while enumerating it would throw InvalidOperationException.
            List<InternalForcesDataWr> forcesinLoad = new List<InternalForcesDataWr>();
            foreach (var item in this.myValue.InternalForces)
            {
                InternalForcesDataWr var = cnls[item] as InternalForcesDataWr;
                if (var.BeamId == idBeam && var.IsBegin == isBegin)
                {
                    forcesinLoad.Add(var);
                }
            }
            if (forcesinLoad.Any())
            {
                foreach (var item in forcesinLoad)
                {
                    // Each match is removed from the key list by its wrapper Id and then deleted
                    // from both collections. ChangedOn fires only when at least one record
                    // matched, and the return value says whether any did.
                    this.myValue.InternalForces.Remove(item.Id);
                    cnls.DeleteItem(item);
                    cnlsPerc.DeleteItem(item);
                }
                this.ChangedOn();
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}

/*
 * Edits the tendon plug-in's data through five child wrapper collections. Each collection is
 * registered with the base recorder under a TypeIdent name. InitializeData is expected to run
 * before the edit methods, because they look up members in collections it fills. Each New and
 * Delete method follows one pattern: it sets the recorder's object name, fetches a child
 * collection by its TypeIdent string, adds or removes a wrapper, and finishes with
 * Recorder.Record. New entries take their length from the Member1DData with the given ID in the
 * CblData collection.
 */
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using PlugIn.TendonClient.Design.Wrapper;
using PlugIn.TendonClient.Main.Wrapper;
using System.Collections.Generic;
using System.Linq;
using PlugIn.TendonService;
using PlugIn.TendonService.Design.DataContract;
using PlugIn.TendonService.Main.DataContract;
using Unity;

namespace PlugIn.TendonClient
{
    public class TendonEditorWr : WrDataRecorder<EditDataContract>, ITendonEditorWr
    {
        /// <summary>
        /// Each collection is built on the shared Container under its TypeIdent name and added as a
        /// child. The later GetChild calls rely on those same names to retrieve it.
        /// </summary>
        public TendonEditorWr(IUrService ur, IDalWsDataRecorder dr) : base(ur, dr)
        {
            LTBPointRestraints = new DiWrapperDictionary<LTBRestraintData, LTBRestraintWrapper>(Container, null, TypeIdent.LTBPointRestraint.ToString(), true);
            AddChild(LTBPointRestraints);

            LTBLineRestraints = new DiWrapperDictionary<LTBRestraintData, LTBRestraintWrapper>(Container, null, TypeIdent.LTBLineRestraint.ToString(), true);
            AddChild(LTBLineRestraints);

            // Members1D is registered under CblData, the name the New methods use to look up a
            // member's length.
            Members1D = new DiWrapperDictionary<Member1DData, Member1DWrapper>(Container, null, TypeIdent.CblData.ToString(), true);
            AddChild(Members1D);

            DesignMembers = new DiWrapperDictionary<DesignMemberData, DesignMemberWrapper>(Container, null, TypeIdent.DesignMember.ToString(), true);
            AddChild(DesignMembers);

            SteelMemberDataCollection = new DiWrapperDictionary<TendonMemberData, SteelMemberDataWrapper>(Container, null, TypeIdent.TendonMemberData.ToString(), true);
            AddChild(SteelMemberDataCollection);

            // This makes this object the instance resolved for ITendonEditorWr from Container. The
            // returned container is not used.
            Unity.IUnityContainer unityContainer = Unity.UnityContainerExtensions.RegisterInstance<ITendonEditorWr>(Container, this);
        }

        /// <summary>
        /// LTB point restraints
        /// </summary>
        public DiWrapperDictionary<LTBRestraintData, LTBRestraintWrapper> LTBPointRestraints { get; private set; }

        /// <summary>
        /// LTB line restraints
        /// </summary>
        public DiWrapperDictionary<LTBRestraintData, LTBRestraintWrapper> LTBLineRestraints { get; private set; }

        /// <summary>
        /// Collection of member 1D data
        /// </summary>
        public DiWrapperDictionary<Member1DData, Member1DWrapper> Members1D { get; private set; }

        /// <summary>
        /// Edited collection of design members
        /// </summary>
        public DiWrapperDictionary<DesignMemberData, DesignMemberWrapper> DesignMembers { get; private set; }

        /// <summary>
        /// Edited collection of steel member properties
        /// </summary>
        public DiWrapperDictionary<TendonMemberData, SteelMemberDataWrapper> SteelMemberDataCollection { get; private set; }

        /// <summary>
        /// Assigned only in InitializeData, so ReadOnlyData is null until that has run.
        /// </summary>
        private ReadOnlyDataContract myReadOnlyData;

        /// <summary>
        /// Read only data
        /// </summary>
        public ReadOnlyDataContract ReadOnlyData => myReadOnlyData;

        /// <summary>
        /// The edit contract goes to SetDataCore before the collections are filled. DesignMembers
        /// is the one collection filled from the read-only contract rather than from the edit
        /// contract. A null dataInput throws at the first access.
        /// </summary>
        public void InitializeData(MainDataContract dataInput)
        {
            SetDataCore(dataInput.EditDataContract);

            myReadOnlyData = dataInput.ReadOnlyDataContract;

            LTBPointRestraints.Initialize(dataInput.EditDataContract.LTBPointRestraints);
            LTBLineRestraints.Initialize(dataInput.EditDataContract.LTBLineRestraints);
            Members1D.Initialize(dataInput.EditDataContract.CblData);
            DesignMembers.Initialize(dataInput.ReadOnlyDataContract.DesignMemberData);
            SteelMemberDataCollection.Initialize(dataInput.EditDataContract.TendonMemberData);
        }

        /// <summary>
        /// Adds no behaviour beyond the base handler.
        /// </summary>
        public override void OnDataChanged(IDiWrapperCollection collection, DiCollectionChangedArgs arg)
        {
            base.OnDataChanged(collection, arg);
        }

        /// <summary>
        /// Adds a point restraint to the given member. If point restraints exist, the last one is
        /// copied and re-initialized with this member's ID and length, so any settings that
        /// Initialize does not reset carry over. Otherwise a new restraint is built from point
        /// defaults. For example, for a member of length 6.0, either path gives a restraint with
        /// that MemberID and an LTBL of 6.0.
        /// </summary>
        public void NewLTBPoint(int memberID)
        {
            Recorder.SetObjectName(CbSkin.Default.ChangeMaterial);
            IDiWrapperCollection ltbPointRestraint = GetChild(TypeIdent.LTBPointRestraint.ToString());
            IDiWrapperCollection cbl = GetChild(TypeIdent.CblData.ToString());
            if (ltbPointRestraint.Count > 0)
            {
                // GetReal on the last wrapper supplies the source for CreateCopy. If the copy is
                // not an LTBRestraintWrapper, the as cast gives null and Initialize below throws.
                LTBRestraintWrapper other = ltbPointRestraint.CreateCopy(ltbPointRestraint.Wrappers.Last().GetReal()) as LTBRestraintWrapper;
                // If the found object's data is not a Member1DData, the cast gives null and
                // reading Length throws.
                Member1DData member = (cbl.FindObject(memberID).GetData() as Member1DData);
                other.Initialize(memberID, member.Length);
                ltbPointRestraint.Add(other, null);
            }
            else
            {
                LTBRestraintData restraintData = new LTBRestraintData();
                restraintData.InitializePointRestraint();
                Member1DData member = (cbl.FindObject(memberID).GetData() as Member1DData);
                restraintData.LTBL = member.Length;
                restraintData.MemberID = memberID;
                LTBRestraintWrapper newRestraint = new LTBRestraintWrapper(null);
                newRestraint.SetDataAndParents(restraintData, 0, null, false);
                ltbPointRestraint.Add(newRestraint, null);
            }
            // Record runs once, after the add, so the whole creation is recorded as one step under
            // the name set at the start.
            Recorder.Record(false, b => { });
        }

        /// <summary>
        /// Mirrors NewLTBPoint for line restraints. It copies the last line restraint when one
        /// exists, and otherwise starts from line defaults.
        /// </summary>
        public void NewLTBLine(int memberID)
        {
            Recorder.SetObjectName(CbSkin.Default.RemoveAllMaterials);
            IDiWrapperCollection ltbLineRestraint = GetChild(TypeIdent.LTBLineRestraint.ToString());
            IDiWrapperCollection cbl = GetChild(TypeIdent.CblData.ToString());

            if (ltbLineRestraint.Count > 0)
            {
                LTBRestraintWrapper other = ltbLineRestraint.CreateCopy(ltbLineRestraint.Wrappers.Last().GetReal()) as LTBRestraintWrapper;
                Member1DData member = (cbl.FindObject(memberID).GetData() as Member1DData);
                other.Initialize(memberID, member.Length);
                ltbLineRestraint.Add(other, null);
            }
            else
            {
                LTBRestraintData restraintData = new LTBRestraintData();
                restraintData.InitializeLineRestraint();
                Member1DData member = (cbl.FindObject(memberID).GetData() as Member1DData);
                restraintData.MemberID = memberID;
                restraintData.LTBL = member.Length;
                LTBRestraintWrapper newRestraint = new LTBRestraintWrapper(null);
                newRestraint.SetDataAndParents(restraintData, 0, null, false);
                ltbLineRestraint.Add(newRestraint, null);
            }
            Recorder.Record(false, b => { });
        }

        /// <summary>
        /// A null argument returns before anything is recorded. RestraintType decides the
        /// collection: point restraints are removed from LTBPointRestraints and every other type
        /// from LTBLineRestraints. The Remove result is not checked, so Record runs either way.
        /// </summary>
        public void DeleteLTBRestraint(LTBRestraintWrapper ltbRestraint)
        {
            if(ltbRestraint == null) return;
            Recorder.SetObjectName(CbSkin.Default.AddNewMaterial);
            if(ltbRestraint.RestraintType == LTBRestraintType.PointRestraint)
            {
                var result = LTBPointRestraints.Remove(ltbRestraint);
            }
            else
            {
                LTBLineRestraints.Remove(ltbRestraint);
            }
            Recorder.Record(false, b => { });
        }

        /// <summary>
        /// Unlike the restraint methods, this never copies an existing entry. It always starts from
        /// TendonMemberData defaults, then sets TendonMemberID from the argument and Length from
        /// the member found in CblData.
        /// </summary>
        public void NewSteelMemberData(int memberID)
        {
            Recorder.SetObjectName(CbSkin.Default.RemoveMaterial);
            IDiWrapperCollection cbl = GetChild(TypeIdent.CblData.ToString());

            TendonMemberData memDate = new TendonMemberData();
            memDate.InitializeDefault();
            memDate.TendonMemberID = memberID;
            double length = (cbl.FindObject(memberID).GetData() as Member1DData).Length;
            memDate.Length = length;
            IDiWrapperCollection tendonsMems = GetChild(TypeIdent.TendonMemberData.ToString());
            SteelMemberDataWrapper newMemberData = new SteelMemberDataWrapper(null);
            newMemberData.SetDataAndParents(memDate, 0, null, false);
            var result = tendonsMems.Add(newMemberData, null);
            Recorder.Record(false, b => { });
        }

        /// <summary>
        /// The wrapper is looked up by memberDataID in the TendonMemberData collection and passed
        /// straight to Remove, without checking that a match was found.
        /// </summary>
        public void DeleteSteelMemberData(int memberDataID)
        {
            Recorder.SetObjectName(CbSkin.Default.Paste);
            IDiWrapperCollection tendonsMems = GetChild(TypeIdent.TendonMemberData.ToString());
            var wrapped = tendonsMems.FindObject(memberDataID);
            tendonsMems.Remove(wrapped);
            Recorder.Record(false, b => { });
        }

        internal void CopyLTBGroup(int mid)
        {
        }

        /// <summary>
        /// Explicit interface implementation that exposes the base class's Recorder through
        /// ITendonEditorWr.
        /// </summary>
        IWrDataRecorder ITendonEditorWr.Recorder => Recorder;
    }
}

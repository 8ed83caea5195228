/*
 * Presents one load case of a connection for editing and chooses which internal-force entries it
 * lists. Edits to Name, Description, IsActive and Purpose go through MyPropertyChanged, which
 * updates the wrapper inside a recorder transaction before notifying the view. Initialize reads
 * the connection header and the active operation commands to derive filter settings. It builds or
 * refreshes two parallel lists, absolute forces and percentage forces, from the same filtered ids,
 * and keeps the settings so AddingFilter lambdas can judge force wrappers added later.
 * CalcLoadBalance sends cloned forces to the editor service, and CalcLoadValues and
 * CalcPercentageValues convert between the two lists by position.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using GALVENO;
using SyneLin.Common;
using SyneLin.Controls.PropertyGrid;
using SyneLin.Connections.Data;
using SyneLin.WsBase;
using Unity;
using ConModeler.Properties;
using Unity.Resolution;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Load definition to check connection
    /// </summary>
    public class LoadEffectDataVM : DiViewModel<LoadEffectDataWr>
    {
        /// <summary>
        /// Resolved once in the constructor and used for the recorder, the header data, the force
        /// lookup and scene selection; Initialize checks it for null before reading the header.
        /// </summary>
        private readonly IConnectionEditorVM myEditorVM;
        private readonly LoadBalanceVM loadBalance ;
        /// <summary>
        /// Filter settings copied from the latest Initialize call and read by PassesAddingFilter,
        /// so wrappers added after initialization are judged by the same rules.
        /// </summary>
        private bool filterHideBearing;
        private bool filterMemberEq;
        private bool filterSelfWeight;
        /// <summary>
        /// Stays -1 when no active filter command supplies a beam id, so no real beam id matches
        /// it.
        /// </summary>
        private int filterOpCommand = -1;

        /// <summary>
        /// A textual identifier of the control element used for test automation especially
        /// </summary>
        public string LoadEffectAutomationId
        {
            // Concatenates the wrapper id and the displayed name, e.g. id 5 and name "LE1" give
            // "5LE1".
            get { return Wrapper.Id.ToString() + Name; }
        }

        /// <summary>
        /// name of wrapped object
        /// </summary>
        public string Name {
            get {
                // The null-conditional chain means any missing level falls through to the wrapper
                // name.
                if (myEditorVM?.Wrapper?.Data?.HeaderData?.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.Combine)
                {
                    // Display "Reference" only for combine and referenced loadeffect
                    if (myEditorVM.Wrapper.Data.Loads.Any())
                    {
                        // Only the first entry of Loads counts as the reference, so its displayed
                        // name is replaced while the stored name is untouched.
                        if (myEditorVM.Wrapper.Data.Loads.FirstOrDefault().Value.Id == Wrapper.Id)
                            return Resource.Reference;
                    }

                }
                return Wrapper.Name;
            }
            set {
                // Unchanged values are skipped, so no transaction is opened and no notification is
                // raised.
                if (Wrapper.Name != value) {
                    Wrapper.Name = value;
                    MyPropertyChanged(nameof(Name));
                }
            }
        }

        /// <summary>
        /// Max description
        /// </summary>
        public string Description {
            get {
                return Wrapper.Description;
            }
            set {
                if (Wrapper.Description != value) {
                    Wrapper.Description = value;
                    MyPropertyChanged(nameof(Description));
                }
            }
        }

        /// <returns>true if is active.</returns>
        public bool IsActive {
            get {
                return Wrapper.IsActive;
            }
            set {
                // Unlike Name and Description, a transaction and notification happen even when the
                // value is unchanged.
                Wrapper.IsActive=value;
                MyPropertyChanged(nameof(IsActive));
            }
        }

        /// <summary>
        /// load purpose of the load
        /// </summary>
        /// <returns>purpose of the load</returns>
        public LoadEffectData.ePurpose Purpose {
            get {
                return Wrapper.Purpose;
            }
            internal set {
                Wrapper.Purpose = value;
                MyPropertyChanged(nameof(Purpose));
            }
        }

        /// <summary>
        /// on property Changed
        /// </summary>
        /// <param name="prop"></param>
        private void MyPropertyChanged(string prop)
        {
            // The wrapper update is issued between Open and Save of a transaction tagged EditLoad,
            // and the view is notified only after Save.
            myEditorVM.Recorder.Open(TaskTable.TransactionID(TaskIdent.EditLoad, "EditLoad"));
            Wrapper.CanUpdate();
            myEditorVM.Recorder.Save();
            OnPropertyChanged(prop);
        }

        /// <summary>
        /// istances of view model listed inside the view model
        /// </summary>
        public DiViewModelList<InternalForcesDataVM> InternalForces { get;private set; }

        /// <summary>
        /// Percentage counterpart of InternalForces, built from the same filtered ids but a
        /// different wrapper collection; the Calc methods pair its entries with InternalForces by
        /// index.
        /// </summary>
        public DiViewModelList<InternalForcesDataVM> InternalForcesPercentage { get; private set; }

        public LoadBalanceVM LoadBalance { get { return loadBalance; } }
        /// <summary>
        /// Builds a new one-element list on every read, for views that bind to a collection.
        /// </summary>
        public IList<LoadBalanceVM> LoadBalanceAsLst { get { return new List<LoadBalanceVM> { loadBalance }; } }

        [InjectionConstructor]
        public LoadEffectDataVM(IUnityContainer container) : base(container)
        {
            myEditorVM = container.Resolve<IConnectionEditorVM>();
            loadBalance = new LoadBalanceVM(container);
        }

        /// <summary>
        /// string which represents text description of this instance
        /// </summary>
        /// <returns>Name</returns>
        public override string ToString(){
            return Name;
        }

        /// <summary>
        /// Initialize instances of all the wpf element includes in the view model including element from lists
        /// </summary>
        public override void Initialize()
        {
            // These defaults apply when no editor view model exists: nothing is hidden and no
            // operation command filter is set.
            bool hideBearingMember = false;
            bool memberEqAnalysis = false;
            bool includeSelfWeight = false;
            int filterForOpCommand = -1;
            if (myEditorVM != null)
            {
                var conEditorWr = myEditorVM.Wrapper as IConnectionEditorWr;
                // Bearing members are hidden when the equilibrium check is off.
                hideBearingMember = !conEditorWr.HeaderData.CheckEquilibrium;
                memberEqAnalysis = conEditorWr.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.MemberEquilibrium;
                includeSelfWeight = conEditorWr.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.Assembly;

                var opCommands = Wrapper.Context.Resolve<IDiWrapperCollection>("cnOpCommand");
                if (opCommands != null) {
                    // Only two command ids are acted on; every other command is ignored.
                    foreach (IDiWrapper iw in opCommands.Values)
                    {
                        OpCommandWr wr = iw as OpCommandWr;
                        if (wr != null)
                        {
                            // filter beam in opcommad 56f869bd - FilterSelectCmpt
                            if (wr.CommandId == new Guid("56f869bd-ee80-473a-ba50-ba63d11b1268") && wr.IsActive)
                            {
                                // A temporary OpCommandVM is built only to read its property grid;
                                // if several UserDefinedCombo items carry a
                                // FilterSelectOpCmdProp.Rec, the last one's id wins.
                                OpCommandVM opCmdVM = new OpCommandVM(Container);
                                opCmdVM.Initialize(iw);
                                foreach (IPropertyGridItem item in opCmdVM.PropertyCollection)
                                {
                                    if (item.PropertyType == typeof(UserDefinedCombo))
                                    {
                                        FilterSelectOpCmdProp.Rec itemdi = item.Object as FilterSelectOpCmdProp.Rec;
                                        if (itemdi != null) filterForOpCommand = itemdi.Id;
                                    }
                                }
                            }

                            // check that fastener is hidden or not
                            if (wr.CommandId == new Guid("484ca5b7-3b1d-47e0-af63-b4d37a508a9d") && wr.IsActive && wr.Data.ReadEnum<Fastener>(10000) == Fastener.Hidden)
                            {
                                // An active command of this id whose value read at 10000 is
                                // Fastener.Hidden turns hiding of bearing members back off.
                                hideBearingMember = false;
                            }
                        }
                    }
                }
            }

            // Stored so later additions through AddingFilter use the same settings.
            filterHideBearing = hideBearingMember;
            filterMemberEq = memberEqAnalysis;
            filterSelfWeight = includeSelfWeight;
            filterOpCommand = filterForOpCommand;
            var ids = Wrapper.InternalForcesIds;
            // A null id list is treated as empty.
            IEnumerable<int> internalForcesIds = ids ?? Enumerable.Empty<int>();
            List<int> internalForcesIdsFiltered = new List<int>();
            var beams = Wrapper.Context.Resolve<IDiWrapperCollection>("cnBeam");
            // With one beam or none, no filtering happens: every id is kept, including ids without
            // force data or on deactivated beams.
            if (beams.Count > 1)
            {
                foreach (int id in internalForcesIds)
                {
                    // Ids with no force data, or on a beam that is unknown or deactivated, are
                    // dropped.
                    if (!myEditorVM.Wrapper.Data.Forces.ContainsKey(id)) continue;
                    InternalForcesData forces = myEditorVM.Wrapper.Data.Forces[id];
                    if (!IsActiveMember(forces.BeamId)) continue;

                    // Member equilibrium keeps only entries on bearing members.
                    if (memberEqAnalysis)
                    {
                        if (IsBearingMember(forces.BeamId))
                            internalForcesIdsFiltered.Add(id);
                    }
                    else if(includeSelfWeight)
                    {
                        if (hideBearingMember)
                        {
                            BeamWr beamWr = (BeamWr)beams[forces.BeamId];
                            // && binds tighter than ||, so an entry is kept when its beam is not
                            // bearing, or is bearing, continuous and the entry is not the begin
                            // end. Example: on a bearing continuous beam the end entry stays and
                            // the begin entry is dropped.
                            if (beamWr.IsBearing && beamWr.IsContinuous && !forces.IsBegin  || !beamWr.IsBearing)
                            {
                                internalForcesIdsFiltered.Add(id);
                            }

                        }
                        else
                        {
                            internalForcesIdsFiltered.Add(id);
                        }
                    }

                    else
                    {
                        // only hide
                        if (hideBearingMember)
                        {
                            // A bearing member stays only if it is the beam chosen by the
                            // operation command filter.
                            if (!IsBearingMember(forces.BeamId)) internalForcesIdsFiltered.Add(id);
                            else
                            {
                                // in opcommand with filter for load was chosen bearing member
                                if (forces.BeamId == filterForOpCommand)
                                {
                                    internalForcesIdsFiltered.Add(id);
                                }
                            }
                        }
                        else
                        {
                            internalForcesIdsFiltered.Add(id);
                        }
                    }
                }
            }
            else internalForcesIdsFiltered.AddRange(internalForcesIds);
            
            
            // Later calls refresh the existing lists and keep their event handlers; only the first
            // call creates and wires them.
            if (InternalForces != null)
                InternalForces.Refresh(internalForcesIdsFiltered);
            else
            {
                InternalForces = new DiViewModelList<InternalForcesDataVM>(Container, Wrapper.Context.Resolve<IDiWrapperCollection>("cnIForces"), internalForcesIdsFiltered);
                InternalForces.OnChangedActualId += InternalForces_OnChangedActualId;
                InternalForces.Data.OnChanged += Data_OnChanged;
                // This filter decides which force wrappers added later join the list: those of
                // this load case, minus bearing members when they are hidden. The
                // settings are read from the latest Initialize call.
                InternalForces.AddingFilter = (c, id) =>
                {
                    InternalForcesDataWr forces = c[id] as InternalForcesDataWr;
                    bool only = PassesAddingFilter(forces);
                    return forces.LoadEffectId == Id & only;
                };
            }



            if (InternalForcesPercentage != null)
                InternalForcesPercentage.Refresh(internalForcesIdsFiltered);
            else
            {
                InternalForcesPercentage = new DiViewModelList<InternalForcesDataVM>(Container, Wrapper.Context.Resolve<IDiWrapperCollection>("cnIForcesPercentage"), internalForcesIdsFiltered);
                InternalForcesPercentage.OnChangedActualId += InternalForces_OnChangedActualId;
                InternalForcesPercentage.Data.OnChanged += Data_OnChanged;
                // Same rule as the InternalForces adding filter, applied to the percentage
                // collection.
                InternalForcesPercentage.AddingFilter = (c, id) =>
                {
                    InternalForcesDataWr forces = c[id] as InternalForcesDataWr;
                    bool only = PassesAddingFilter(forces);
                    return forces.LoadEffectId == Id & only;
                };
            }

            // The balance is recomputed from the freshly filtered absolute forces.
            CalcLoadBalance();
        }

        private bool PassesAddingFilter(InternalForcesDataWr forces)
        {
            // Judges a newly added force wrapper in this order: with one beam or none everything
            // passes; member equilibrium passes only bearing members; non-bearing members, or any
            // member when hiding is off, pass; with self weight a hidden bearing member passes
            // when continuous and not the begin end; otherwise only the beam chosen by the filter
            // command passes. Example: hiding on, bearing beam 7, filterOpCommand 7 gives true.
            if (Wrapper.Context.Resolve<IDiWrapperCollection>("cnBeam").Count <= 1) return true;
            if (filterMemberEq) return IsBearingMember(forces.BeamId);
            if (!filterHideBearing || !IsBearingMember(forces.BeamId)) return true;
            if (filterSelfWeight)
            {
                BeamWr beamWr = (BeamWr)Wrapper.Context.Resolve<IDiWrapperCollection>("cnBeam")[forces.BeamId];
                // CloneValue is used to read IsBegin from the wrapper's data.
                return beamWr.IsContinuous && !forces.CloneValue().IsBegin;
            }
            return forces.BeamId == filterOpCommand;
        }

        /// <summary>
        /// check bearing member
        /// </summary>
        /// <param name="beamId">beam id in operation </param>
        /// <returns></returns>
        private bool IsBearingMember(int beamId)
        {
            IDiWrapperCollection beams = Wrapper.Context.Resolve<IDiWrapperCollection>("cnBeam");
            // An id not in the beam collection counts as not bearing.
            if(beams.IsId(beamId))
            {
                BeamWr beam = (BeamWr)beams[beamId];
                return beam != null && beam.IsBearing;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// check beam member
        /// </summary>
        /// <param name="beamId">beam id in operation </param>
        /// <returns> true if member is active (not deavtivate)</returns>
        private bool IsActiveMember(int beamId)
        {
            IDiWrapperCollection  beams = Wrapper.Context.Resolve<IDiWrapperCollection>("cnBeam");
            // The && short-circuits, so the cast only runs for ids present in the collection;
            // unknown ids count as inactive.
            return beams.IsId(beamId) && !((BeamWr)beams[beamId]).Deactive;
        }

        /// <summary>
        /// on Data changed event, refresh loabalance
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="arg">args</param>
        private void Data_OnChanged(object sender, DiCollectionChangedArgs arg)
        {
            // Replace actions do not trigger a recalculation; every other change to either list
            // does.
            if (arg.Action != DiCollectionChangedArgs.eAction.Replace)
                CalcLoadBalance();
        }

        /// <summary>
        /// on actual id changed
        /// </summary>
        /// <param name="arg1">WRapper collection</param>
        /// <param name="arg2">old if</param>
        /// <param name="arg3">new id</param>
        private void InternalForces_OnChangedActualId(IDiWrapperCollection arg1, int arg2, int arg3)
        {
            // Selecting a force row switches the scene to load selection and passes the newly
            // selected id.
            myEditorVM.SetupWrapper.SceneAction = eSceneAction.SelectLoad;
            myEditorVM.SetupWrapper.ActualIdOfLoadEffect = arg3;
        }

        /// <summary>
        /// Ubregister observer from this instance
        /// </summary>
        public void UnregisterObserver()
        {
            // Only the data-change handlers are detached; Initialize must have run first, since
            // both lists are created there.
            InternalForces.Data.OnChanged -= Data_OnChanged;
            InternalForcesPercentage.Data.OnChanged -= Data_OnChanged;
        }

        /// <summary>
        /// calculate load balance based on data
        /// </summary>
        public void CalcLoadBalance(){
            // Only the absolute force list is used, and each entry is cloned before being handed
            // to the service.
            List<InternalForcesData> data = new List<InternalForcesData>();
            foreach(var id in InternalForces.List){
                data.Add((id.Wrapper as InternalForcesDataWr).CloneValue());
            }

            var service =Container.Resolve<IConnectionEditorDAL>();
            // The result arrives through the callback, which stores it and notifies both the
            // single and the list form.
            service.CalcLoadBalance(data, (ret) => {
                loadBalance.Forces=ret;
                OnPropertyChanged(nameof(LoadBalance));
                OnPropertyChanged(nameof(LoadBalanceAsLst));
            });
        }
        

        /// <summary>
        /// calculate load values from percentage
        /// </summary>
        internal void CalcLoadValues(IConnectionEditorDAL service, List<InternalForcesData> resData)
        {
            if (resData != null)
            {
                // resData is keyed by BeamId, so ToDictionary throws an ArgumentException on
                // duplicate beam ids.
                Dictionary<int, InternalForcesData> dictFrc = resData.ToDictionary(b => b.BeamId, b => b);
                // Entries are paired by position, so nothing is written unless both lists have the
                // same length.
                if (InternalForces.List.Count == InternalForcesPercentage.List.Count)
                {
                    for (int i = 0; i < InternalForcesPercentage.List.Count; i++)
                    {
                        var a = InternalForcesPercentage.List[i];
                        int beamId = 0;
                        // Maps the operation beam id to the beam id used in resData; beamId stays
                        // 0 unless the callback has run before the lookup.
                        service.BeamByOperationId(a.Wrapper.BeamId, (bb) => { beamId = bb; });

                        var b = InternalForces.List[i];
                        InternalForcesData forces;
                        if (dictFrc.TryGetValue(beamId, out forces))
                        {
                            // Each percentage component scales the matching reference component,
                            // e.g. N 0.5 against a reference N of 200 gives 100.
                            b.N = RoundValue(a.N * forces.N);
                            b.Vy = RoundValue(a.Vy * forces.Vy);
                            b.Vz = RoundValue(a.Vz * forces.Vz);
                            b.My = RoundValue(a.My * forces.My);
                            b.Mz = RoundValue(a.Mz * forces.Mz);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// calculate percentage values from force
        /// </summary>
        internal void CalcPercentageValues(IConnectionEditorDAL service,List<InternalForcesData> resData){
            if (resData != null)
            {
                Dictionary<int, InternalForcesData> dictFrc = resData.ToDictionary(b => b.BeamId, b => b);
                if (InternalForces.List.Count == InternalForcesPercentage.List.Count)
                {
                    for (int i = 0; i < InternalForces.List.Count; i++)
                    {
                        var a = InternalForces.List[i];
                        int beamId = 0;
                        service.BeamByOperationId(a.Wrapper.BeamId, (bb) => { beamId = bb; });

                        var b = InternalForcesPercentage.List[i];
                        InternalForcesData forces;
                        if (dictFrc.TryGetValue(beamId, out forces))
                        {
                            // Each force component is divided by the reference component, e.g. N
                            // 50 against a reference of 200 gives 0.25; a zero reference yields
                            // Infinity or NaN here, which the checks below replace.
                            double nn = RoundValue(a.N / forces.N);
                            double vvyy = RoundValue(a.Vy / forces.Vy);
                            double vvzz = RoundValue(a.Vz / forces.Vz);
                            double mmyy = RoundValue(a.My / forces.My);
                            double mmzz = RoundValue(a.Mz / forces.Mz);
                            
                            // Ratios that IsEqual judges equal to 0 within 0.01 are set to 0.
                            nn = nn.IsEqual(0, 0.01) ? 0 : nn;
                            vvyy = vvyy.IsEqual(0, 0.01) ? 0 : vvyy;
                            vvzz = vvzz.IsEqual(0, 0.01) ? 0 : vvzz;
                            mmyy = mmyy.IsEqual(0, 0.01) ? 0 : mmyy;
                            mmzz = mmzz.IsEqual(0, 0.01) ? 0 : mmzz;

                            // A reference component within 1e-10 of zero gives 0 instead of the
                            // division result; Mx is always set to 0.
                            b.N = forces.N.IsEqual(0, 1e-10) ? 0 : nn;
                            b.Vy = forces.Vy.IsEqual(0, 1e-10) ? 0 : vvyy;
                            b.Vz = forces.Vz.IsEqual(0, 1e-10) ? 0 : vvzz;
                            b.Mx = 0;
                            b.My = forces.My.IsEqual(0, 1e-10) ? 0 : mmyy;
                            b.Mz = forces.Mz.IsEqual(0, 1e-10) ? 0 : mmzz;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rounds to four decimals using Math.Round's default midpoint-to-even rule, e.g. 1/3
        /// becomes 0.3333.
        /// </summary>
        private static double RoundValue(double n)
        {
            n = Math.Round(n, 4);
            return n;
        }
        
    }
}

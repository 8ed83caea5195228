/*
 * Wraps a GeomData entity on the dependency-injected wrapper base, exposing its command id, name
 * and library data and raising change notifications on edits. Library data is stored inside a
 * LibItemDataHolderClient and unwrapped on read. OnUpdate pushes new data and keeps it only when
 * the base reports a refresh; otherwise it restores the old data. Commit resolves IWrDataRecorder
 * from the Unity container, adds the item through the base, and when the recorder does not commit
 * asks the user through nested yes/no prompts.
 */
namespace DRDModeler.DRDPlugIn {
    using System;

    using CI.CommonUI.TreeNode;
    using CI.Geometry2D;

    using SyneLin.Common;
    using SyneLin.Common.PlugIn;
    using SyneLin.DRDesign;
    using SyneLin.IdeaProject;
    using SyneLin.IdeaProject.CommonService;
    using SyneLin.ToolboxCommon;
    using SyneLin.WsBasicTypes;
    using SyneLin.WsLib;

    using Unity;

    public class GeomWr : DiWrapper<GeomData> {
        [InjectionConstructor]
        public GeomWr(IUnityContainer unity)
            : base(unity) {
        }

        public Guid CommandId {
            get {
                return myValue.CommandId;
            }

            // Setting a command id also drops the stored library data before notifying.
            set {
                myValue.CommandId = value;
                myValue.Data = null;
                OnChanged();
            }
        }

        public string Name {
            get {
                return myValue.Name;
            }

            set {
                myValue.Name = value;
                OnChanged();
            }
        }

        public LibItemData Data {
            get {
                // The stored value is cast to LibItemDataHolderClient, so any other holder type
                // throws here.
                return myValue.Data != null ? ((LibItemDataHolderClient)myValue.Data).Data : null;
            }

            set {
                // Compares against the data held inside the stored holder, so assigning the same
                // data again neither rewraps it nor raises a change.
                if (!ReferenceEquals(Data, value)) {
                    if (value != null) {
                        myValue.Data = new LibItemDataHolderClient(value);
                    } else {
                        myValue.Data = null;
                    }
                    OnChanged();
                }
            }
        }

        public override int GetID(GeomData from) {
            return (from as IEntityData).ID;
        }

        public override void SetID(GeomData to, int id) {
            (to as IEntityData).ID = id;
        }

        protected override void ClearTempData() {
        }

        public override void Copy(GeomData from, GeomData to) {
            to.Copy(from);
        }

        internal void OnUpdate(LibItemData newData) {
            // Read before the push so the previous data can be restored.
            LibItemData oldData = base.DataHeadUp;
            OnDataPush(newData);

            bool needRefresh = false;
            // RemoveFootDown runs only when CanUpdateData allows it, and its result decides
            // whether the pushed data stays.
            if (CanUpdateData(oldData, newData)) {
                needRefresh = base.RemoveFootDown();
            }

            // Without a refresh the previous data is pushed back, and a change is raised so
            // listeners see the restored value.
            if (!needRefresh) {
                OnDataPush(oldData);
                OnChanged();
            }
        }

        /// <summary>
        /// Same recorder sequence as Commit but without prompts: an uncommitted recorder gets this
        /// item's command id and name, the base add runs, then the recorder undoes.
        /// </summary>
        private void CommitBackData() {
            IWrDataRecorder rec = Unity.Resolve<IWrDataRecorder>();
            bool committed = false;
            if (rec != null) {
                if (rec.Commit()) {
                    committed = true;
                } else {
                    rec.setClassRecord(CommandId, Name);
                }
            }

            // AddFootDown runs whether or not the recorder committed, and also when no recorder is
            // registered.
            base.AddFootDown();
            if (!committed && rec != null) {
                rec.Undo(false);
            }
        }

        public bool Commit() {
            // Stays true when no recorder is resolved or the recorder commits.
            bool saved = true;
            IWrDataRecorder rec = Unity.Resolve<IWrDataRecorder>();

            bool committed = false;
            if (rec != null) {
                if (rec.Commit()) {
                    committed = true;
                } else {
                    rec.setClassRecord(CommandId, Name);
                }
            }

            base.AddFootDown();
            if (!committed && rec != null) {
                saved = false;
                // A yes here undoes, re-records and asks whether to continue; a yes there undoes,
                // sets saved and asks a last question whose answer, either way, leads to another
                // undo. saved reflects that second answer only if YesNo runs its callbacks before
                // Commit returns.
                rec.YesNo("The data stored in the DRD Editor are valid for the selected item of the loaded "
                    + "Contoso 3D Model and will be lost. "
                    + "Do you wish to merge the data into DRD Editor and save the entire application state?", 
                    bb => {
                        if (bb) {
                            rec.Undo(false);
                            rec.setClassRecord(CommandId, Name);
                            rec.YesNo("Do you wish to continue without merging the data?", dd => {
                                if (dd) {
                                    rec.Undo(false);
                                    saved = true;
                                    rec.setClassRecord(CommandId, Name);
                                    rec.YesNo("Do you wish to keep the current application state?", cc => rec.Undo(false));
                                }
                            });
                        }
                    });
            }

            return saved;
        }

        public void SetChangedOn() {
            OnChanged();
        }

        public override void BeforeDelete() {
        }

        private bool CanUpdateData(LibItemData oldData, LibItemData newData) {
            bool ret = true;
            // Only the frame joint creation command delegates the check to
            // IDRDEditorWr.UpdateData; other commands, or no registered editor, allow the update.
            if (CommandId.CompareTo(DRDesignCmdTypes.CreateFrameJointCommandGuid) == 0) {
                var drd = Unity.Resolve<IDRDEditorWr>();
                if (drd != null) {
                    return drd.UpdateData(oldData, newData);
                }
            }

            return ret;
        }
    }
}

/*
 * Hosts the DRD editor view-model as a single-controller plug-in. The constructor puts shared
 * services into the Unity container under this plug-in's full type name, and InitializeHeaderTasks
 * defines six header tasks. Enter and leave hooks report back through callbacks. The remaining
 * public methods let outside callers drive the controller, such as regenerating or cleaning the 3D
 * scene, deleting results, starting analysis and fetching header data. Most of them do nothing
 * when no controller exists yet.
 */
using System;
using System.Collections.Generic;
using SyneLin.Common;
using SyneLin.Common.Parameters;
using SyneLin.Common.PlugIn;
using SyneLin.Controls;
using SyneLin.DRDesign;
using SyneLin.PlugIn.Framework;
using Unity;

namespace DRDModeler.DRDPlugIn
{
    public class DRDPlugIn : PlugInControllerSingle<DRDEditorVM>
    {
        /// <summary>
        /// Chooses how LeavePlugIn exits: when true, the controller's own leave routine runs first;
        /// otherwise the base class decides.
        /// </summary>
        private bool myLeaveOK;

        public DRDPlugIn(IUnityContainer parent) : base(parent)
        {
            myLeaveOK = true;

            // Checking first keeps Resolve from failing when the host has no pipe; the plug-in
            // then simply runs without one.
            if (parent.IsRegistered<IWsPipe>())
            {
                var wsPipe = parent.Resolve<IWsPipe>();
                // Keying the registration by this type's full name lets lookups scoped to this
                // plug-in find the pipe.
                parent.RegisterInstance(GetType().FullName, wsPipe, GroupName);
            }
            myName = string.Empty;
            myToolTip = string.Empty;

            // One DAL instance is registered under both interfaces with the same key, so either
            // lookup gets the same object.
            var parameters = parent.Resolve<DRDEditorDAL>();
            parent.RegisterInstance<IDRDEditorDAL>(GetType().FullName, parameters);
            parent.RegisterInstance<IParametersDAL>(GetType().FullName, parameters);
        }

        /// <summary>
        /// Each task gets its own new menu bar and view instance; tasks are added from HeaderTask1
        /// to HeaderTask6, all with horizontal layout.
        /// </summary>
        protected override void InitializeHeaderTasks()
        {
            myTasks.Add(new PlugInTask()
            {
                Name = "HeaderTask1",
                MenuBar = new HeaderTask1MenuBar(),
                Content = new HeaderTask1View(),
                Layout = TypeLayout.Horizontal
            });

            myTasks.Add(new PlugInTask()
            {
                Name = "HeaderTask2",
                MenuBar = new HeaderTask2MenuBar(),
                Content = new HeaderTask2View(),
                Layout = TypeLayout.Horizontal
            });

            myTasks.Add(new PlugInTask()
            {
                Name = "HeaderTask3",
                MenuBar = new HeaderTask3MenuBar(),
                Content = new HeaderTask3View(),
                Layout = TypeLayout.Horizontal
            });

            myTasks.Add(new PlugInTask()
            {
                Name = "HeaderTask4",
                MenuBar = new HeaderTask4MenuBar(),
                Content = new HeaderTask4View(),
                Layout = TypeLayout.Horizontal
            });

            myTasks.Add(new PlugInTask()
            {
                Name = "HeaderTask5",
                MenuBar = new HeaderTask5MenuBar(),
                Content = new HeaderTask5View(),
                Layout = TypeLayout.Horizontal
            });

            myTasks.Add(new PlugInTask()
            {
                Name = "HeaderTask6",
                MenuBar = new HeaderTask6MenuBar(),
                Content = new HeaderTask6View(),
                Layout = TypeLayout.Horizontal
            });
        }

        /// <summary>
        /// Accepts entry at once with true, whatever first and newTask are; a null callback is
        /// allowed.
        /// </summary>
        protected override void EnterPlugIn(bool first, IPlugInTask newTask, Action<bool> callback)
        {
            if (callback != null)
                callback(true);
        }

        protected override void LeavePlugIn(IPlugInTask oldTask, Action<bool> callback)
        {
            if (myLeaveOK)
            {
                // Success is reported only after the controller finishes leaving, so the host
                // waits for its cleanup.
                myVMController.LeavePlugIn(() =>
                {
                    if (callback != null)
                        callback(true);
                });
            }
            else
                base.LeavePlugIn(oldTask, callback);
        }

        public Scene3DView EyeshotControl => myVMController?.PlugInView;

        /// <summary>
        /// Transparency is forced to opaque before regenerating, and the model is invalidated
        /// afterwards so the view redraws. With no view, nothing runs, including the callback.
        /// </summary>
        public void Scene3DRegenerate(Action callback)
        {
            if (EyeshotControl != null)
            {
                myVMController.DrawComponentManager.UpdateTransparency(eDRDesignTransparency.Opaque);
                myVMController.Regenerate(callback);
                myVMController.PlugInView.Model.Invalidate();
            }
        }

        /// <summary>
        /// Needs an existing controller, because myVMController is used here without a null check;
        /// callers can test ExistVMController first.
        /// </summary>
        public IEnumerable<TopoDensitySource> GetDensityCollectionFromDRDEditorVM()
        {
            return myVMController.getDensityCollectionFromDRDEditorVM();
        }

        public bool GetIsAveragingOnFromDRDEditorVM()
        {
            return myVMController.getIsAveragingOnFromDRDEditorVM();
        }

        /// <summary>
        /// The callback is invoked whether or not a controller exists.
        /// </summary>
        public void RaiseDRDesignDeleted(Guid drdId, Action callback)
        {
            if (myVMController != null)
            {
                var result = myVMController.RaiseDRDesignDeleted(drdId);
            }
            callback();
        }

        /// <summary>
        /// Cleaning is handed to the controller together with the callback; without a controller
        /// nothing runs.
        /// </summary>
        public void Scene3DClean(Action callback)
        {
            if (myVMController != null)
            {
                myVMController.Clean(callback);
            }
        }

        public void SetTaskId(string taskID)
        {
            if (myVMController != null)
            {
                myVMController.SetTaskId(taskID);
            }
        }

        protected override void VMControllerOnChangedData(object arg1, DataChangedEventArg arg2)
        {
            // Library changes are ignored here; any other data change refreshes the plug-in menu
            // bar.
            if (!arg2.IsWsLibChange)
            {
                RefreshUI(TypeChanged.UIPlugInMenuBar);
            }
        }

        public void DeleteResult(List<Guid> selItemChanged)
        {
            myVMController.DeleteResult(selItemChanged);
        }

        public void DRDAnalysisAll(List<Guid> calcIds)
        {
            myVMController.DRDAnalysisAll(calcIds);
        }

        public bool ExistVMController()
        {
            return myVMController != null;
        }

        public void SetTurnOffFullModelRegenerate(bool value)
        {
            if (myVMController != null)
            {
                myVMController.IsTurnOffFullModelRegenerateInCheckbarAndActivateCheckbox = value;
            }
        }

        /// <summary>
        /// Returns false when there is no controller to take the flag, and true once it has been
        /// set.
        /// </summary>
        public bool SetFirstOpenNewProject(bool value)
        {
            if (myVMController != null)
            {
                myVMController.FirstOpenNewProject = value;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns null when there is no controller, or when RefreshResult has not invoked its
        /// callback by the time it returns, because headerData is read straight after the call.
        /// </summary>
        public DRDHeaderDataWr RefreshResults()
        {
            DRDHeaderDataWr headerData = null;
            if (myVMController != null)
            {
                myVMController.RefreshResult(data => headerData = data);
            }
            return headerData;
        }

        /// <summary>
        /// Refreshes whatever GetFirstChild returns.
        /// </summary>
        internal void RefreshUI()
        {
            RefreshUI(GetFirstChild());
        }
    }
}

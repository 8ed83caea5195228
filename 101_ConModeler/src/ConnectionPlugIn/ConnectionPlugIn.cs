/*
 * Plug-in controller for the connection editor: it registers services in its plug-in container,
 * announces six header tasks, and forwards scene, window and data calls to its view-model
 * controller. The constructor copies optional host services from the parent container and
 * registers one data-access object under two interfaces. Several forwarding members do nothing
 * when myVMController is null, though RaiseConnectionDeleted still runs its callback. Change
 * events from the controller are ignored for undo and redo; other events are mapped to a plug-in
 * change type depending on whether they carry a SAVE_DATA record.
 */
using ConModeler.ConnectionPlugIn.PreDesign;
using ConModeler.Eyeshot;
using SyneLin.Common;
using SyneLin.Common.Parameters;
using SyneLin.Common.PlugIn;
using SyneLin.OpenModel.Geometry2D;
using PrideZa.ConDesignProposer.Common;
using PrideZa.Diagnostics;
using Unity;
using ConModeler.Properties;
using SyneLin.PlugIn.Framework;
using System;

namespace ConModeler.ConnectionPlugIn
{
    public class ConnectionPlugIn : PlugInControllerSingle<ConnectionEditorVM>
    {
        public ConnectionPlugIn(IUnityContainer parent) : base(parent)
        {
            // Each host service is copied only if the parent has it registered, so the plug-in
            // still builds without it; the pipe is registered with the lifetime manager returned
            // by LFTmanager(true).
            if (parent.IsRegistered<IWsPipe>())
            {
                var wsPipe = parent.Resolve<IWsPipe>();
                PluginContainer.RegisterInstance(wsPipe, LFTmanager(true));
            }
            if (parent.IsRegistered<IConnectionBrowserCloudClient>())
            {
                PluginContainer.RegisterInstance(parent.Resolve<IConnectionBrowserCloudClient>());
            }
            if (parent.IsRegistered<IDesignSetSynchronizer>())
            {
                PluginContainer.RegisterInstance(parent.Resolve<IDesignSetSynchronizer>());
            }
            if (parent.IsRegistered<IConDesignRepository>())
            {
                PluginContainer.RegisterInstance(parent.Resolve<IConDesignRepository>());
            }

            myName = Resource.PgConnHeader;

            // The data-access object is resolved once, and that same instance is registered under
            // both interfaces, so editor code and parameter code share one object.
            var dal = PluginContainer.Resolve<ConnectionEditorDAL>();
            // Create Data access layer
            PluginContainer.RegisterInstance<IConnectionEditorDAL>(dal);
            PluginContainer.RegisterInstance<IParametersDAL>(dal);

            // Create PreDesignCatIdProvider
            PluginContainer.RegisterInstance<IPreDesignCategoryProvider>(new PreDesignCategoryProvider());

        }

        #region -- InitializeHeaderTasks

        /// <summary>
        /// Six tasks are added, with ids taken from TaskIdent; the BOM task uses a fixed label, and
        /// the BOM and Parameter tasks leave CustomLayout unset.
        /// </summary>
        protected override void InitializeHeaderTasks()
        {
            myTasks.Add(new PlugInTaskBase
            {
                ID = TaskIdent.Geometry.ToString(),
                Text = Resource.PgConnTask1,
                ToolTip = Resource.PgConnTask1TT,
                Layout = TypeLayout.Large,
                CustomLayout = true
            });

            myTasks.Add(new PlugInTaskBase
            {
                ID = TaskIdent.Definition.ToString(),
                Text = Resource.PgConnTask2,
                ToolTip = Resource.PgConnTask2TT,
                Layout = TypeLayout.Default,
                CustomLayout = true
            });

            myTasks.Add(new PlugInTaskBase
            {
                ID = TaskIdent.Design.ToString(),
                Text = Resource.PgConnTask3,
                ToolTip = Resource.PgConnTask3TT,
                Layout = TypeLayout.Large,
                CustomLayout = true
            });

            myTasks.Add(new PlugInTaskBase
            {
                ID = TaskIdent.Result.ToString(),
                Text = Resource.PgConnTask4,
                ToolTip = Resource.PgConnTask4TT,
                Layout = TypeLayout.Large,
                CustomLayout = true
            });

            myTasks.Add(new PlugInTaskBase
            {
                ID = TaskIdent.BOM.ToString(),
                Text = "BOM",
                ToolTip = "BOM",
                Layout = TypeLayout.Large,
            });

            myTasks.Add(new PlugInTaskBase
            {
                ID = TaskIdent.Parameter.ToString(),
                Text = Resource.PgParameters,
                ToolTip = Resource.PgParametersTT,
                Layout = TypeLayout.Large,
            });
        }
        #endregion -- InitializeHeaderTasks

        #region --  EnterPlugIn   LeavePlugIn
        /// <summary>
        /// Entry is always accepted at once, both on the first entry and on task switches.
        /// </summary>
        protected override void EnterPlugIn(bool first, IPlugInTask newTask, Action<bool> callback)
        {
            callback?.Invoke(true);
        }

        /// <summary>
        /// When leaving is allowed, the controller closes its data, and the host gets true only
        /// after closing finishes; otherwise the base class decides. This path needs myVMController
        /// to exist.
        /// </summary>
        protected override void LeavePlugIn(IPlugInTask oldTask, Action<bool> callback)
        {
            if (myLeaveOK)
            {
                myVMController.CloseData(() => callback?.Invoke(true));
            }
            else
            {
                base.LeavePlugIn(oldTask, callback);
            }
        }

        public IVMController VMController
        {
            // Goes through GetVMController rather than reading the field directly.
            get { return GetVMController(); }
        }
        #endregion --  EnterPlugIn   LeavePlugIn

        public Scene3DView EyeshotControl
        {
            get
            {
                // Null until a view-model controller exists; Scene3DRegenerate uses this as its
                // check for a live scene.
                return (myVMController != null) ? myVMController.Eyeshot : null;
            }
        }

        internal void HideFloatingWindows()
        {
            if (myVMController != null)
            {
                myVMController.HideFloatingWindows();
            }
        }

        internal void ShowFloatingWindows()
        {
            if (myVMController != null)
            {
                myVMController.ShowFloatingWindows();
            }
        }

        #region -- Scene3Dregenerate()

        /// <summary>
        /// Regeneration first resets transparency to the original and turns off the clipping box,
        /// so the rebuilt scene starts from the default view state; with no scene nothing happens
        /// and callback is never invoked.
        /// </summary>
        public void Scene3DRegenerate(Action callback)
        {
            if (EyeshotControl != null)
            {
                myVMController.Transparency = eConnectionTransparency.Original;
                myVMController.SetupWrapper.IsClippingBox = false;
                myVMController.ItemChangedSceneRegenerate(callback);
                myVMController.Eyeshot.Viewport.RefreshScene();
            }
        }

        public void RaiseConnectionDeleted(Guid connId, Action callback)
        {
            // Unlike Scene3DClean, the callback still runs when there is no controller, so a
            // caller waiting on the deletion can continue.
            if (myVMController != null)
            {
                myVMController.RaiseConnectionDeleted(connId, callback);
            }
            else callback();
        }

        public void Scene3DClean(Action callback)
        {
            // With no controller the callback is not called.
            if (myVMController != null)
            {
                myVMController.Scene3DClean(callback);
            }
        }

        #endregion -- Scene3Dregenerate()

        /// <summary>
        /// Name of the record whose presence in a change event marks it as a data change rather
        /// than a view change.
        /// </summary>
        public const string SAVE_DATA = "SAVE_DATA";

        #region -- VMControllerOnChangedData

        protected override void VMControllerOnChangedData(object arg1, DataChangedEventArg arg2)
        {
            // Undo and redo raise nothing here. Otherwise an event that contains a SAVE_DATA
            // record is raised as DataVisible, and any other event as View.
            if (!arg2.IsUndoRedo)
            {
                if (!arg2.ContainsRec(SAVE_DATA).IsEmpty)
                    RaiseOnChangedData(TypeChanged.DataVisible);
                else RaiseOnChangedData(TypeChanged.View);
            }
        }
        #endregion -- VMControllerOnChangedData

        /// <summary>
        /// Starts true, which selects the closing path in LeavePlugIn.
        /// </summary>
        private bool myLeaveOK = true;

        /// <summary>
        /// Forwards to ItemDataChanged on the controller, which has to exist already.
        /// </summary>
        public void DeleteResult()
            => myVMController.ItemDataChanged();

        /// <summary>
        /// Refreshes the UI for whatever controller GetVMController returns.
        /// </summary>
        internal void RefreshUI() => RefreshUI(GetVMController());

        /// <param name="beamId">out beamIdx</param>
        /// <param name="beamMy">out beamMy</param>
        internal void GetCapacityDesignProperty(out int beamId, out double beamMy) => myVMController.GetCapacityDesignProperty(out beamId, out beamMy);

    }
}

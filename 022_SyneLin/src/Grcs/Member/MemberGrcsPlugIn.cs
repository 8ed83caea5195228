/*
 * Plug-in controller that hosts a single editor view model and registers a data access layer, plus
 * the parent's pipe when present, in its own container. It starts with one header task. Entering
 * may drop the cross-section editor task that matches the controller's ident and then reselect the
 * first task. Leaving asks the controller to prepare before continuing, and data changes report an
 * Ok task state. A static helper opens the plug-in as a modal dialog over a pipe service, running
 * caller-supplied initialize and close steps around it.
 */
using CommonServiceLocator;
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.Library;
using SyneLin.PlugIn.Framework;
using SyneLin.WsLibCssClient;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.Grcs;
using System;
using System.Linq;
using Unity;
using Unity.Lifetime;

namespace SyneLin.Grcs.Member
{
    /// <summary>
    /// Implementation of the grcd plugin
    /// </summary>
    public class MemberGrcsPlugIn : PlugInControllerSingle<MemberGrcsEditorVM>
    {
        public MemberGrcsPlugIn(Unity.IUnityContainer parent)
            : base(parent)
        {
            // While this flag is true, leaving goes through the controller's PrepareLeaveTask
            // instead of the base leave handling.
            myLeaveOK = true;

            // The pipe is registered locally only when the parent container already has one.
            if (parent.IsRegistered<IWsPipe>())
            {
                IWsPipe pipe = parent.Resolve<IWsPipe>();
                myContainer.RegisterInstance(pipe);
            }
            myName = GrcsResources.Grcs_PlugIn_Name;
            myToolTip = GrcsResources.Grcs_PlugIn_ToolTip;
            myContainer.RegisterType<IGrcsEditorDAL, GrcsEditorDAL>();
        }

        protected override void InitializeHeaderTasks()
        {
            var all = myTasks;
            var head = new MemberGrcsTask();
            head.Ident = TaskIdent.HeaderTask.ToString();
            head.Text = GrcsResources.HeaderTask_Name;
            head.Hint = GrcsResources.HeaderTask_ToolTip;

            all.Add(head);
        }

        protected override void EnterPlugIn(bool first, IPlugInTask newTask, Action<bool> callback)
        {
            if (myVMController != null)
            {
                if (myVMController != null)
                {
                    // The ident string must parse as an integer, or int.Parse throws; tasks are
                    // then matched by the enum member's name, not by the number.
                    TaskIdent ident = (TaskIdent)int.Parse(myVMController.Ident);
                    if (ident == TaskIdent.CrossSectionEditorTaskRC || ident == TaskIdent.CrossSectionEditorTask)
                    {
                        IPlugInTask taskR;
                        if ((taskR = myTasks.FirstOrDefault(t => t.Ident == ident.ToString())) != null && myTasks.Any(t => t == taskR))
                        {
                            myTasks.Remove(taskR);
                            // After removal, an empty selection falls back to the first remaining
                            // task, or stays null if none remain.
                            if (SelectedTask == null)
                                SelectedTask = myTasks.FirstOrDefault();
                        }
                    }
                }
            }
            if (callback != null) callback(true);
        }

        bool myLeaveOK;

        protected override void LeavePlugIn(IPlugInTask oldTask, Action<bool> callback)
        {
            // The callback receives true once the controller finishes preparing; a null callback
            // is tolerated.
            Action cb = () => { if (callback != null) callback(true); };
            if (myLeaveOK)
                myVMController.PrepareLeaveTask(cb);
            else
                base.LeavePlugIn(oldTask, callback);
        }

        protected override void VMControllerOnChangedData(object arg1, DataChangedEventArg arg2)
        {
            Task(TypeChanged.Ok);
        }

        public static void GoDialog(Action<GrcsDataManagerProviderDAL, Action> initialize, Action<GrcsDataManagerProviderDAL, Action<bool>> close, Action<bool> callback)
        {
            WsPipeDialog(service =>
            {
                // The current locator is captured here and restored after the dialog is shown.
                var previousServiceLocator = ServiceLocator.Current;
                if (service != null)
                {
                    var dal = GrcsDataManagerProviderDAL.GetInstanceByService(service);
                    var setup = new LayoutSetup()
                    {
                        HasCommandBars = false,
                        HasHorLayout = false,
                        TaskView = LibCSSResources.GrcsPlugInEditFlyout,
                        ResourceAssembly = typeof(MemberGrcsPlugIn).Assembly,
                        SolutionView = LibCSSResources.GrcsPlugInNavigationFlyoutView,
                        OutputView = LibCSSResources.PlugInOutputFlyout
                    };

                    // The dialog is built and shown only when initialize invokes its continuation.
                    initialize(dal, () =>
                    {
                        service.Select(new Type[] { typeof(MemberGrcsPlugIn) }, setup, b =>
                        {
                            // On confirmation, close runs and its result reaches the callback
                            // through Dispatcher; otherwise the callback gets false.
                            if (b)
                                close(dal, bb => Dispatcher(() => { if (callback != null) callback(bb); }));
                            else
                                Dispatcher(() => { if (callback != null) callback(false); });
                        }).ShowDialog();

                        ServiceLocator.SetLocatorProvider(() => previousServiceLocator);
                    });
                }
                else
                    if (callback != null) callback(false);
            });
        }
    }
}

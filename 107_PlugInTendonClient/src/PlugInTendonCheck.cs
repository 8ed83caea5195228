/*
 * Controls the tendon design and check plug-in. It puts the selection manager into its own Unity
 * container and calls RegisterServiceToPluginContainer for the service pipe and error handler. It
 * adds a single Steel header task that opens the plug-in, and maps IDalSteelEditor to
 * DalSteelEditor for the view model. The view model controller is created lazily through CanOpen
 * before it is asked to select a sketch member, and applicability filtering is delegated to it
 * when it exists. Extern-modify events raised on the plug-in's own event aggregator are
 * republished on the parent aggregator, and disposal detaches the selection-change handler.
 */
using CI.CommonUI;
using CI.Controls;
using CI.SceneDrw2D;
using CI.WpfCommonUI;
using CI.WpfCommonUI.VMBinding;
using Fluent;
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.PlugIn.Framework;
using SyneLin.WsBase;
using SyneLin.WsCommon;
using SyneLin.WsCommonWpf;
using PrideZa.AppErrorHandler.Interfaces;
using PlugIn.TendonClient;
using PlugIn.TendonService;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Unity;
using Unity.Resolution;
using Unity.Lifetime;

namespace PlugIn.TendonClient
{
	public class PlugInTendonCheck : PlugInControllerSingle<TendonEditorVM>
	{


		/// <summary>
		/// Resolved from the parent container in the constructor and set to null in OnDispose.
		/// </summary>
		private IItemSelectionsManager mySelectManager;

		private NormCode designCode;

		/// <summary>
		/// Defaults to true for the container-built constructor; only the three-argument
		/// constructor changes it, and InitializeVMController copies it onto the view model.
		/// </summary>
		private bool myIsWSApplication = true;

		//Method for creaing plugin in WindowsService
		public PlugInTendonCheck(IUnityContainer parent, bool isWSApplication, NormCode code) : this(parent)
		{
			// This body runs after the chained single-argument constructor, so the values set here
			// override anything set there.
			myIsWSApplication = isWSApplication;
			myOnIdleIfUnactive = false;
			designCode = code;
			// The duplicate-ident check in InitializeHeaderTasks keeps this call from adding a
			// second Steel task if the task list already has one.
			InitializeHeaderTasks();

		}

        [InjectionConstructor]
		public PlugInTendonCheck(IUnityContainer parent)
			: base(parent)
		{
			RegisterServiceToPluginContainer<IWsPipe>(parent);
			RegisterServiceToPluginContainer<IErrorHandler>(parent);

			myName = PlugInSvc.TendonCheck.SupportedDesignTypes;
			myToolTip = PlugInSvc.TendonCheck.ToolTip;

			mySelectManager = parent.Resolve<IItemSelectionsManager>();

			// Registering the parent's instance with a container-controlled lifetime makes
			// resolutions inside the plug-in container return that same manager rather than a new
			// one.
			myUnityContainer.RegisterInstance<IItemSelectionsManager>(mySelectManager, new ContainerControlledLifetimeManager());
			mySelectManager.ActualItemChanged += mySelectManager_ActualItemChanged;

		}

		private void mySelectManager_ActualItemChanged(IPlugIn actualPlugin, ModelItemIdentifier _old, ModelItemIdentifier _new)
		{
		}



		protected override void EnterPlugIn(bool first, IPlugInTask newTask, Action<bool> callback)
		{
			if ((myApp?.UIType == "") || (myApp?.UIType == null))
				bStartUndo = false; // Undo/Redo not allowed in tendon plug-in
			// The undo flag is changed before the base call so it is already in place when
			// base.EnterPlugIn runs.
			base.EnterPlugIn(first, newTask, callback);
		}


		/// <summary>
		/// If true, allows to loop PlugInTendonCheck task if is also active item selection manager
		/// </summary>
		public bool StartOnIdle
		{
			get
			{
				return myOnIdleIfUnactive;
			}
			set
			{
				myOnIdleIfUnactive = value;
			}
		}

		/// <summary>
		/// If true, plugin task is active
		/// </summary>
		public bool IsActivate
		{
			get { return myIsActive; }
		}

        private TypeLayout TaskLayout
        {
            get
            {
                // Only the S1_Standard UI type gets the big layout; a null myApp or any other UI
                // type falls through to Medium.
                if (myApp?.UIType == "S1_Standard")
                    return TypeLayout.Big;

                return TypeLayout.Medium;
            }
        }

        protected override void InitializeHeaderTasks()
        {
            // The task is added only when no task with the Steel ident exists, so repeated calls
            // leave a single entry.
            if (myTasks.FirstOrDefault(tsk => tsk.Ident == TaskIdent.Steel.ToString()) == null)
            {
                myTasks.Add(new PlugInTaskBase()
                {
                    Ident = TaskIdent.Steel.ToString(),
                    ToolTip = "Tendon design and check",
                    Icon = (System.Windows.Media.ImageSource)App.Current.FindResource("mnuTendonIco"),
                    OpenAction = () => Open(this),
                    AllowSelectionTunel = true
                });
            }


            myUnityContainer.RegisterType<IDalSteelEditor, DalSteelEditor>();
        }

        private bool IsSteelEnabled()
        {
            bool binary = false;
            bool license = false;
            object value = null;
            // The binary value is read with a different key per norm code, and any other code
            // leaves binary false; the boxed value is cast to uint and only a value above zero
            // counts.
            if (designCode == NormCode.ENV)
            {
                myApp?.Software?.GetBinary(1020, ref value);
                if (value != null)
                    binary = (uint) value > 0;
            }
            else if (designCode == NormCode.SIA)
            {
                myApp?.Software?.GetBinary(1017, ref value);
                if (value != null)
                    binary = (uint)value > 0;
            }

            // The property pattern is false when myApp is null, so a missing application makes the
            // method return false.
            bool concrete = myApp is { IsSketch_Concrete: true };
            return binary && license && concrete;
        }

        protected override void InitializeVMController(TendonEditorVM controller)
		{
			base.InitializeVMController(controller);
			controller.IsWSApplication = myIsWSApplication;

        }

		protected override void AfterRefresh()
		{
		}
		// Filter items applicable for applying project-wide settings
		public override void FilterItemsApplicable(IEnumerable<ModelItemIdentifier> items, Action<IEnumerable<ModelItemIdentifier>> callback)
		{
			// Without a view model controller nothing is filtered and the callback gets the input
			// items unchanged.
			if (myVMController != null)
				myVMController.FilterItemsApplicable(items, callback);
			else
				callback(items);
		}

		protected override void OnDispose()
		{
			base.OnDispose();
			// Detaching the handler stops the selection manager's event from holding a reference
			// to this plug-in, and nulling the field makes a second dispose skip this block.
			if (mySelectManager != null)
			{
				mySelectManager.ActualItemChanged -= mySelectManager_ActualItemChanged;
				mySelectManager = null;
			}

		}


		private void CanOpen(Action<bool> callback)
		{


			if (myVMController == null)
			{
				// The controller is created on first use and its creation result decides whether
				// the callback proceeds; an existing controller always reports true.
				CreateVMController((b) =>
				{
					callback(b);
				});
			}
			else
				callback(true);
		}
		/// <summary>
		/// If the sketch item's face is selected and the 2D sketch is running then 
		/// the associated member is selected in the 2D view of the task 
		/// </summary>
		/// <param name="actualDesignMember"></param>
		public void SetActualDesignMember(int actualDesignMember)
		{
			CanOpen((bb) =>
				{
					// Selection happens only when the controller already existed or was created
					// successfully.
					if (bb)
						myVMController.SelectSketchMember(actualDesignMember);
				}
			);
		}

        protected override void TranslateEvent(Prism.Events.IEventAggregator parent, Prism.Events.IEventAggregator my)
        {
            base.TranslateEvent(parent, my);
            // Subscribes on the plug-in's own aggregator so OnExternModifEvent can forward each
            // extern-modify notification outward.
            var tok = my.GetEvent<SyneLin.WsBase.ExternModifyEvent>().Subscribe(this.OnExternModifEvent);
        }

        public void OnExternModifEvent(string arg)
        {
            // Republishing the same argument on the parent aggregator lets listeners outside the
            // plug-in see modifications raised inside it.
            this.myParentEventAggregator.GetEvent<SyneLin.WsBase.ExternModifyEvent>().Publish(arg);
        }
    }
}

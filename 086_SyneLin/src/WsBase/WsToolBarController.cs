/*
 * Generic toolbar controller that ties toolbar buttons to the current project's view model and to
 * the main region controller resolved from the container. ProjectCommand forwards to the main
 * region's ActionProjectCommand, and CanEnableCommand exists only to drive button enablement.
 * BackstageCommand opens About or Preferences, or closes the main window. A flag group of type FG
 * holds toolbar state: it is reset from InitialStatus on project and UI changes, merged through
 * CheckFlagGroup when set, and announced by FlagGroupeUpdate, which first runs OnIsDataChanged
 * once per batch of data changes. Subclasses supply InitialStatus, CheckFlagGroup and
 * OnEnableButton, whose base versions throw.
 */
using SyneLin.Common;
using Prism.Commands;
using System;
using Unity;
using System.Windows;

namespace SyneLin.WsBase
{
    /// <summary>
    /// Prism toolbar controller
    /// </summary>
    /// <typeparam name="D">CI Model</typeparam>
    /// <typeparam name="VM">View Model</typeparam>
    /// <typeparam name="S">SyneLinProject</typeparam>
    public class WsToolBarController<D, VM, S, FG> : BaseController<D, VM, S> 
        where D : class
        where S : class, new()
        where VM : class, IDataViewModel<D, S>
    {
        #region Constructor

        public WsToolBarController(IUnityContainer container, IWsDalModel<D, S> dalModel)
            : base(container, dalModel)
        {
            // The container must hold a MainRegionControllerBase<D, VM, S> under
            // "MainRegionController". With any other type, the as-cast yields null and the
            // subscription below throws NullReferenceException.
            myMainRegion = myContainer.Resolve<object>("MainRegionController") as MainRegionControllerBase<D, VM, S>;

            // Executing does nothing; only the can-execute part matters, so buttons bound to this
            // command are enabled or disabled by OnEnableButton.
            CanEnableCommand = new DelegateCommand<string>((string s) => { return; }, CanEnableButton);

            ProjectCommand = new DelegateCommand<string>(ProjectAction, CanProjectAction);

            BackstageCommand = new DelegateCommand<string>(BackstageAction, CanBckAction);
            
            // InitialStatus is virtual and called here, so an override must not rely on the
            // subclass's own constructor body having run.
            myFlagGroupe = InitialStatus(true);
            myFlagGroupeBackup = InitialStatus(true);

            myMainRegion.OnRefreshUI += myMainRegion_OnRefreshUI;
        }
        #endregion Constructor

        #region Property

        /// <summary>
        /// Perform Action Project
        /// </summary>
        protected DelegateCommand<string> ActionProjectCommand { get { return myMainRegion.ActionProjectCommand; } }

        /// <summary>
        /// Button enable
        /// </summary>
        public DelegateCommand<string> CanEnableCommand { get; private set; }


        /// <summary>
        /// Project Action
        /// </summary>
        public DelegateCommand<string> ProjectCommand { get; private set; }

        public DelegateCommand<string> BackstageCommand { get; private set; }

        #endregion Property

        #region Event

        private void myMainRegion_OnRefreshUI()
        {
            ProjectCommand.RaiseCanExecuteChanged();
        }

        public virtual void ProjectAction(string arg)
        {
            // Both execute and can-execute defer to the main region, so its OnRefreshUI event is
            // what makes ProjectCommand re-query.
            ActionProjectCommand.Execute(arg);
        }

        public virtual bool CanProjectAction(string arg)
        {
            return ActionProjectCommand.CanExecute(arg);
        }



        private bool CanEnableButton(string arg)
        {

            // With no view model every such button is disabled, and OnEnableButton is not called.
            if (myViewModel == null)
                return false;
            return this.OnEnableButton(arg);
        }

        public virtual bool OnEnableButton(string arg)
        {
            throw new NotImplementedException();
        }

        public virtual void BackstageAction(string arg)
        {
            switch (arg)
            {
                case "About":
                    WsApp.AboutDialog();
                    break;
                // Requires the running application to be a WsApp; otherwise the as-cast gives null
                // and the call throws. The null argument is passed on as is.
                case "Preferences":
                    (Application.Current as WsApp).PreferencesDialog(null);
                    break;
                case "Close":
                    Application.Current.MainWindow.Close();
                    break;
                default:
                    // Any other argument throws, so each backstage button's parameter must be one
                    // of the three names above.
                    throw new NotImplementedException();
            }
        }

        private bool CanBckAction(string arg)
        {
            return true;
        }




        /// <summary>
        /// is no server
        /// </summary>
        protected bool myIsServerConnected = true;
        
        public bool IsNotServerOK
        {
            get { return !myIsServerConnected; }
            set
            {
                // Change guard. While connected (true), setting true stores false and notifies.
                // Setting false returns without notification, because the server is already OK.
                if (myIsServerConnected != value)
                    return ;
                myIsServerConnected = !value;
                OnPropertyChanged("IsNotServerOK");
            }

        }


        public FG FlagGroupe
        {
            get { return myFlagGroupe; }
            set
            {
                // The setter merges rather than replaces: CheckFlagGroup receives the current and
                // proposed groups, and its result is stored.
                myFlagGroupe = CheckFlagGroup(myFlagGroupe, value );
                FlagGroupeUpdate();
            }
        }
        protected FG myFlagGroupe;

        private FG myFlagGroupeBackup;


        public virtual FG CheckFlagGroup(FG bas, FG value)
        {
            throw new NotImplementedException();
        }


        protected MainRegionControllerBase<D, VM, S> myMainRegion;



        public virtual FG InitialStatus(bool empty)
        {
            throw new NotImplementedException();
        }

        public override void OnProjectChanged(ProjectChangedEventArg<VM> arg)
        {
            if (myViewModel != null)
            {
                myViewModel.OnChangedForUI -= mySlabViewModel_OnChangedForUI;
                myViewModel.OnChangedData -= mySlabViewModel_OnChangedData;
                myViewModel.UndoRedo.UndoCountChanged -= UndoRedo_CountChanged;
                myViewModel.UndoRedo.RedoCountChanged -= UndoRedo_CountChanged;
                myViewModel.GetStatusWrapper().OnChanged -= StatusWrapper_OnChanged;
            }

            base.OnProjectChanged(arg);

            if (myViewModel != null)
            {
                myViewModel.OnChangedForUI += mySlabViewModel_OnChangedForUI;
                myViewModel.OnChangedData += mySlabViewModel_OnChangedData;
                myViewModel.UndoRedo.UndoCountChanged += UndoRedo_CountChanged;
                myViewModel.UndoRedo.RedoCountChanged += UndoRedo_CountChanged;
                myViewModel.GetStatusWrapper().OnChanged += StatusWrapper_OnChanged;
                // Flags are rebuilt for the new project, and the dirty flag set below makes the
                // next FlagGroupeUpdate run OnIsDataChanged.
                myFlagGroupe = InitialStatus(false);
            }
            else
            {
                myFlagGroupe = InitialStatus(true);
            }
            myIsDataChanged = true;

            FlagGroupeUpdate();

            ProjectCommand.RaiseCanExecuteChanged();
        }








        private void StatusWrapper_OnChanged(object sender, string propName, Type propType, object oldValue, object newValue)
        {
            OnStatusChanged(propName, oldValue, newValue);
        }

        public virtual void OnStatusChanged(string name, object oldValue, object newValue)
        {
        }

        private void UndoRedo_CountChanged(object sender, EventArgs e)
        {
            ProjectCommand.RaiseCanExecuteChanged();
        }

        private bool myIsDataChanged = true;

        private void mySlabViewModel_OnChangedData(object sender, EventArgs e)
        {
            // data is changed
            myIsDataChanged = true;
        }

        /// <summary>
        /// Is need time for check
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mySlabViewModel_OnChangedForUI(object sender, EventArgs e)
        {
            // When IsCalculate is true, the flags are left to OnCalculated; otherwise they are
            // reset to the project's initial state.
            if (myViewModel.IsCalculate)
                OnCalculated();
            else
            {
                myFlagGroupe = InitialStatus(false);
            }

            FlagGroupeUpdate();

            ProjectCommand.RaiseCanExecuteChanged();
            
        }


        public virtual void OnCalculated()
        {
        }

        private void FlagGroupeUpdate()
        {
            // Several data changes between UI refreshes collapse into a single OnIsDataChanged
            // call.
            if (myIsDataChanged)
            {
                this.OnIsDataChanged();
                myIsDataChanged = false;
            }

            OnPropertyChanged("FlagGroupe");
        }

       

        public virtual void OnIsDataChanged()
        {
        }
       
        public override void OnUIStatusChanged(NavigatorEventArg<D> newStatus)
        {
            

            // Ignored when no project is loaded.
            if (myViewModel != null)
            {
                FlagGroupeUpdate();
                CanEnableCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion Event
    }
}

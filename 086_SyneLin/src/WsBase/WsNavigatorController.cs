/*
 * Generic navigator controller that keeps the current UI status as the name of an ST value and
 * lets views switch it through AppIUStatusCommand. A switch calls the OnUIStatusChanged hook,
 * stores the new name and publishes a NavigatorEvent carrying both statuses as integers from
 * StatusToInt. On each project change it moves its handlers from the old view model to the new one
 * and, outside the "pilo" sub-app, switches to InitialStatus(false). It also picks up the Wizard
 * and Report plug-ins. Subclasses must override InitialStatus and StatusToInt, whose base versions
 * throw; the constructor already calls InitialStatus.
 */
using CI.MainAppResources;
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using Prism.Commands;
using Prism.Events;
using System;
using Unity;
using Unity.Resolution;


namespace SyneLin.WsBase
{
    /// <summary>
    /// Prism navigator controller
    /// </summary>
    /// <typeparam name="D">CI Model</typeparam>
    /// <typeparam name="VM">View Model</typeparam>
    /// <typeparam name="S">SyneLinProject</typeparam>
    public class WsNavigatorController<D, VM, S, ST> : BaseController<D, VM, S> 
        where D : class
        where S : class, new()
        where VM : class, IDataViewModel<D,S>

    {

                        

        #region Constructor

        public WsNavigatorController(IUnityContainer container, IWsDalModel<D, S> dalModel)
            : base(container, dalModel)
        {
            // Both the execute and the can-execute delegates receive the status name as a string
            // and parse it into ST when used.
            AppIUStatusCommand = new DelegateCommand<string>(AppUIStatusCmd, CanAppUIStatus);
           
            myStatus = InitialStatus(true).ToString();
            DirectCheck = "";
        }

        public string DirectCheck { get; set; }
        
        public bool StartCheck { get; private set;  }

        #endregion Constructor

        #region Property

        public DelegateCommand<string> AppIUStatusCommand { get; private set; }

        /// <summary>
        /// Wizard plugin
        /// </summary>
        public IPlugIn WizardPlugIn { get { return myWizardPlugin; } }
        private IPlugIn myWizardPlugin;

        /// <summary>
        /// Report plugin
        /// </summary>
        public IPlugIn ReportPlugIn { get { return myReportPlugIn; } }
        private IPlugIn myReportPlugIn;

        #endregion Property

        #region Helper Method

        protected ST ParseStatus(string st)
        {
            // Case-sensitive parse of an ST member name. An unknown name throws ArgumentException.
            return (ST)Enum.Parse(typeof(ST), st, false);
        }

        #endregion Heper method

        #region UI
        
        private void AppUIStatusCmd(string arg)
        {
            // Re-selecting the current status is a no-op: the hook is not called and no event is
            // published.
            if (myStatus == arg) return;
            var oldStatus = ParseStatus(myStatus);
            var newStatus = ParseStatus(arg);
            // The hook runs before myStatus is updated, so an override still sees the old name in
            // myStatus.
            OnUIStatusChanged(oldStatus, newStatus);

            myStatus = arg;

            // If StatusToInt maps the old status to 1 and the new one to 2, subscribers receive
            // NavigatorEventArg(1, 2).
            EventAggregator.GetEvent<NavigatorEvent<D>>().Publish(new NavigatorEventArg<D> (StatusToInt(oldStatus), StatusToInt(newStatus)));
        }

        public virtual int StatusToInt(ST status)
        {
            throw new NotImplementedException();
        }


        public virtual void OnUIStatusChanged(ST oldSt, ST newSt)
        {

        }

        
        private bool CanAppUIStatus(string arg)
        {
            // Without a loaded view model no status can be chosen. With one, the subclass's
            // OnCanStatus decides, and the base default is false.
            if (myViewModel == null)
                return false;

            var status = ParseStatus(arg);

            return OnCanStatus(status);

        }

        public virtual bool OnCanStatus(ST st)
        {
            return false;
        }

        #endregion UI

        #region Event

        protected string myStatus;


        public override void OnProjectChanged(ProjectChangedEventArg<VM> arg)
        {
            // Detach from the outgoing view model first, because the base call can replace
            // myViewModel and the old handlers would otherwise stay attached to it.
            if (myViewModel != null)
            {
                myViewModel.OnChangedForUI -= mySlabViewModel_OnDataChanged;
                myViewModel.GetStatusWrapper().OnChanged -= StatusWrapperProperty_OnChanged;
                StartCheck = false;
                OnPropertyChanged("StartCheck");


                Container.Resolve<IPlugInAdmin>().OnChangedActualTask -= Plugin_OnChangedActualTask;
                
            }

            base.OnProjectChanged(arg);
            if (myViewModel != null)
            {
                myViewModel.OnChangedForUI += mySlabViewModel_OnDataChanged;
                myViewModel.GetStatusWrapper().OnChanged += StatusWrapperProperty_OnChanged;

                DirectCheck = this.InitialStatus(false).ToString();

                if (SharedAppData.SubApp != "pilo")
                {
                    StartCheck = true;
                    OnPropertyChanged("StartCheck");

                    // Called directly rather than through the command, so the switch happens even
                    // when OnCanStatus would disable it.
                    AppUIStatusCmd(DirectCheck);
                }

                // Plug-ins are optional. Each is taken only if it is registered under its name;
                // otherwise a previously resolved one is kept.
                if (Container.IsRegistered<IPlugIn>("Wizard"))
                {

                    myWizardPlugin = Container.Resolve<IPlugIn>("Wizard");
                    OnPropertyChanged("WizardPlugIn");
                }

                if (Container.IsRegistered<IPlugIn>("Report"))
                {
                    myReportPlugIn = Container.Resolve<IPlugIn>("Report");
                    OnPropertyChanged("ReportPlugIn");
                }

                Container.Resolve<IPlugInAdmin>().OnChangedActualTask += Plugin_OnChangedActualTask;


            }
            else
            {
                DirectCheck = "";
                // With no project, the status is reset silently: myStatus changes but no
                // NavigatorEvent is published.
                myStatus = this.InitialStatus(true).ToString();
                
                if (myWizardPlugin != null)
                {
                    myWizardPlugin = null;
                    OnPropertyChanged("WizardPlugIn");
                }

                if (myReportPlugIn != null)
                {
                    myReportPlugIn = null;
                    OnPropertyChanged("ReportPlugIn");
                }

                

            }
            OnPropertyChanged("DirectCheck");
            AppIUStatusCommand.RaiseCanExecuteChanged();
        }



        /// <summary>
        /// Sets the Empty state when a task gets opened
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="_old"></param>
        /// <param name="_new"></param>
        private void Plugin_OnChangedActualTask(IPlugIn sender, IPlugInTask _old, IPlugInTask _new)
        {
            // Only a task opened when none was open before forces "Empty". ST needs a member named
            // "Empty", or ParseStatus throws.
            if (_old == null && _new != null)
            {
                AppUIStatusCmd("Empty");

            }
        }
        
        private void StatusWrapperProperty_OnChanged(object sender, string propName, Type propType, object oldValue, object newValue)
        {
            // newValue must be a boxed int for this cast. Zero is ignored, and other values are
            // stored as their decimal text, so 3 becomes "3" rather than a member name.
            if (propName == "UI_Status" && (int)newValue != 0)
            {
                DirectCheck = newValue.ToString();
                OnPropertyChanged("DirectCheck");
                
            }
        }

        private void mySlabViewModel_OnDataChanged(object sender, EventArgs e)
        {
            AppIUStatusCommand.RaiseCanExecuteChanged();
        }

        public override void OnSceneRedraw(Boolean arg=true)
        {
            AppIUStatusCommand.RaiseCanExecuteChanged();
        }




        protected override void OnUnitSetingsChanged(Boolean obj)
        {
            // Status menu text depend on unit settings
            var actSt = ParseStatus(myStatus);
            // Passing the same status as old and new lets listeners refresh their texts without a
            // real transition.
            OnUIStatusChanged(actSt, actSt);
            EventAggregator.GetEvent<NavigatorEvent<D>>().Publish(new NavigatorEventArg<D>(StatusToInt(actSt), StatusToInt(actSt)));
        }


        public virtual ST InitialStatus(bool empty)
        {
            throw new NotImplementedException();
        }


        #endregion Event
    }
}

/*
 * Couples a data controller with one main plug-in and exposes the result to a WPF main window as
 * bindable state: title, view regions, ribbon groups and a single string-keyed command. When the
 * base reports new data, a fresh undo/redo service is registered in the Unity container, a plug-in
 * of type P is resolved, registered with the plug-in admin and initialized. When the data goes
 * away, that plug-in is removed and disposed, and the layout returns to its empty state. Changes
 * of the actual plug-in rewire the region properties and visibility handlers. The main window's
 * Loaded and Closing events open a project named on the command line and close the current project
 * before exit.
 */
using GALVENO.UI.Common.Properties;
using SyneLin.Common.PlugIn;
using SyneLin.Controls.Behaviors;
using SyneLin.PlugIn.Framework;
using SyneLin.WsBase;
using SyneLin.WsBase.Properties;
using SyneLin.WsBasicTypes;
using PrideZa.Common;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using PrideZa.Diagnostics;
using Unity;

#pragma warning disable 1591 // Ignore "Missing XML Comment" warning

namespace SyneLin.Common
{
    /// <summary>
    /// D is the data type and P the main plug-in type; a new P is created for each non-null data
    /// set, and derived classes supply the ribbon groups shown without data.
    /// </summary>
    public abstract class DataControllerAndPlugIn<D, P> : DataControllerBase<D>, INotifyPropertyChanged, IWindowProperties where D : class where P : class, IMainPlugIn<D>
    {
        /// <summary>
        /// One logger shared by every instance; it traces each command request and each
        /// enabled-state decision.
        /// </summary>
        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("common.idearswsbase.datacontrollerandplugin", default(LoggerCreationOptions));

        /// <summary>
        /// Undo/redo service of the current data; it is replaced on each non-null data change and
        /// is null while no data is loaded, so every command case tests it before use.
        /// </summary>
        protected IUrService myUndoRedo;
        private IFrameworkLayout myFrameworkLayout;
        private string myMainTitle;
        private ImageSource menuFileImage;

        /// <summary>
        /// One command serves every ribbon and menu action: its string parameter picks a case in
        /// OnAction, and OnCanAction decides whether it is enabled.
        /// </summary>
        public DelegateCommand<string> ActionCommand { get; private set; }

        /// <summary>
        /// The layout starts with data and detail panes hidden and the ribbon limited to
        /// ListRibbonGroupsWithoutData, matching the state with no data. Window events are hooked
        /// only if an application with a main window already exists here; otherwise no startup
        /// project opening and no close prompt take place.
        /// </summary>
        public DataControllerAndPlugIn(IUnityContainer container, IDalModel<D> model) : base(container, model)
        {
            MainPlugIn = default(P);

            ActionCommand = new DelegateCommand<string>((string item) => OnAction(item), (string item) => OnCanAction(item));

            myFrameworkLayout = container.Resolve<IFrameworkLayout>();
            myFrameworkLayout.DetailHidden = true;
            myFrameworkLayout.DataHidden = true;

            // Changes the title only if data already exists and a short file name is known.
            WriteMainWindowTitle();

            ListRibbonGroups = ListRibbonGroupsWithoutData();

            if (Application.Current != null && Application.Current.MainWindow != null)
            {
                Application.Current.MainWindow.Closing += MainWindow_Closing;
                Application.Current.MainWindow.Loaded += MainWindow_Loaded;
            }

            KeyUpEventCommand = new DelegateCommand<KeyEventArgs>(KeyUpEventHandler);
        }

        /// <summary>
        /// Read-only view of myUndoRedo; null while no data is loaded.
        /// </summary>
        public IUrService UndoRedo
        {
            get
            {
                return myUndoRedo;
            }
        }

        /// <summary>
        /// Set only in OnDataChanged, which raises the change notification itself.
        /// </summary>
        public P MainPlugIn
        {
            get; private set;
        }

        /// <summary>
        /// This and the two region properties below mirror the views of the actual plug-in;
        /// OnChangedActualPlugIn sets them and clears them when no plug-in is actual.
        /// </summary>
        public Control MainRegion
        {
            get; protected set;
        }

        public Control DataRegion
        {
            get; protected set;
        }

        public Control DetailRegion
        {
            get; protected set;
        }

        /// <summary>
        /// Ribbon groups of active plugin, executed with Ribbon command
        /// </summary>
        public IEnumerable<Control> ListRibbonGroups
        {
            get; protected set;
        }

        /// <summary>
        /// Command handling key up events (F1 opens help)
        /// </summary>
        public ICommand KeyUpEventCommand { get; }

        /// <summary>
        /// Current title of main window
        /// </summary>
        public string MainTitle
        {
            // With a title of "Model.ext" and a postfix of "App" the result is "Model.ext - App";
            // with an empty title only the postfix is returned. Setting MainTitlePostfix raises no
            // notification, so bindings refresh only when this setter stores a new value.
            get { if (string.IsNullOrEmpty(myMainTitle)) return MainTitlePostfix; if (string.IsNullOrEmpty(MainTitlePostfix)) return myMainTitle; return $"{myMainTitle} - {MainTitlePostfix}"; }
            set { if (myMainTitle == value) return; myMainTitle = value; RaisePropertyChanged("MainTitle"); }
        }

        /// <summary>
        /// Fixed portion of main window title from xaml
        /// </summary>
        public string MainTitlePostfix
        {
            get; set;
        }

        public ImageSource MenuFileImage
        {
            get
            {
                // Loads the default image from the pack URI on first read; assigning null makes
                // the next read load it again. The setter raises no notification.
                if (menuFileImage == null)
                {
                    menuFileImage = new BitmapImage(new Uri("pack://application:,,,/SyneLin.WsBase;component/Images/IDEA_32x32.png"));
                }
                return menuFileImage;
            }
            set
            {
                menuFileImage = value;
            }
        }

        /// <summary>
        /// The product name that a brand gives the main window: the fixed portion of its title.
        /// </summary>
        public string Title
        {
            get { return MainTitlePostfix; }
            set { MainTitlePostfix = value; }
        }

        /// <summary>
        /// The logo that a brand gives the main window: the file menu's image.
        /// </summary>
        public ImageSource Logo
        {
            get { return MenuFileImage; }
            set { MenuFileImage = value; }
        }

        protected virtual string HelpLink
        {
            // Opened on F1 by KeyUpEventHandler; a derived class can override it to point at its
            // own help page.
            get { return AppStrings.HelpLinkGeneral; }
        }
        #region abstract methods
        protected override void InitFileExtension()
        {
            // Both extensions come from static members of the application class.
            XmlFileExtension = WsApp.ApplicationFileExtension;
            BinFileExtension = WsApp.ApplicationFileBinExtension;
        }

        /// <summary>
        /// For non-null data the base runs first, then the undo service is registered before P is
        /// resolved, so a plug-in that takes an IUrService from the container receives the new
        /// instance. For null data the plug-in is removed and disposed before the base sees the
        /// change. IsExistData is announced in both cases.
        /// </summary>
        protected override void OnDataChanged(D data)
        {
            if (data != null)
            {
                base.OnDataChanged(data);
                SetUndoRedo(new UrService());
                // Each non-null data change resolves a new plug-in instance.
                MainPlugIn = myContainer.Resolve<P>();
                PlugInAdmin.AddPlugIn(MainPlugIn);
                MainPlugIn.InitializeData(data);
                // The default task is set only after the plug-in has received its data.
                MainPlugIn.SetDefaultTask();
                RaisePropertyChanged("MainPlugIn");
                UiButttonEnableRefresh();
                WriteMainWindowTitle();
            }
            else
            {
                SetUndoRedo(null);
                if (PlugInAdmin != null)
                    PlugInAdmin.RemovePlugIn(MainPlugIn);

                if (MainPlugIn != null)
                {
                    MainPlugIn.Dispose();
                    MainPlugIn = default(P);
                }
                base.OnDataChanged(data);
                RaisePropertyChanged("MainPlugIn");
                UiButttonEnableRefresh();
                // Without data the data and detail panes are hidden and the ribbon falls back to
                // the no-data groups, as in the constructor.
                myFrameworkLayout.DetailHidden = true;
                myFrameworkLayout.DataHidden = true;
                ListRibbonGroups = ListRibbonGroupsWithoutData();
                RaisePropertyChanged("ListRibbonGroups");
                WriteMainWindowTitle();
            }
            RaisePropertyChanged("IsExistData");
        }

        /// <summary>
        /// A non-null service is registered in the container under IUrService and its count events
        /// are subscribed; passing null unsubscribes the previous service. The field is assigned
        /// last in both cases.
        /// </summary>
        private void SetUndoRedo(IUrService ur)
        {
            if (ur != null)
            {
                myContainer.RegisterInstance(ur);
                ur.RedoCountChanged += ur_CountChanged;
                ur.UndoCountChanged += ur_CountChanged;
            }
            else
            {
                if (myUndoRedo != null)
                {
                    myUndoRedo.RedoCountChanged -= ur_CountChanged;
                    myUndoRedo.UndoCountChanged -= ur_CountChanged;
                }
            }
            myUndoRedo = ur;
        }

        /// <summary>
        /// Either count change re-evaluates ActionCommand, so Undo, Redo and ClearUR follow the
        /// stack sizes.
        /// </summary>
        private void ur_CountChanged(object sender, EventArgs e)
        {
            ActionCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// The actual plug-in's ID is captured before the base releases plug-ins, Guid.Empty when
        /// none is actual. After the base finishes, the main plug-in is closed with the callback
        /// unless it was the actual one; otherwise the callback runs directly, and a null callback
        /// is allowed there.
        /// </summary>
        protected override void ReleasePlugins(Action callback)
        {
            Guid acId = PlugInAdmin.ActualPlugIn != null ? PlugInAdmin.ActualPlugIn.ID : Guid.Empty;
            base.ReleasePlugins(() =>
            {
                if (MainPlugIn != null && acId != MainPlugIn.ID)
                {
                    MainPlugIn.Close(true, callback);
                }
                else
                {
                    callback?.Invoke();
                }
            });
        }

        protected override void OnPluginSaveDataTemp(Action callback)
        {
            // The main plug-in writes its temporary data first; the base step runs only in its
            // continuation, so MainPlugIn must be set when this is called.
            MainPlugIn.SaveTempData(true, () => { base.OnPluginSaveDataTemp(callback); });
        }

        /// <summary>
        /// Ribbon action without project data
        /// </summary>
        /// <returns>Ribbon groups</returns>
        protected virtual IEnumerable<Control> ListRibbonGroupsWithoutData()
        {
            // The default is an empty list; derived classes override it to offer ribbon groups
            // without data.
            return new List<Control>();
        }

        #endregion

        protected override void UiButttonEnableRefresh()
        {
            ActionCommand.RaiseCanExecuteChanged();
        }

        protected override void OnChangedActualPlugIn(IPlugIn _old, IPlugIn _new)
        {
            base.OnChangedActualPlugIn(_old, _new);

            // Handlers are removed from the previous plug-in before they are
            // attached to _new. Removing a handler that was never added has no effect, and a
            // plug-in reported again keeps a single subscription.
            if (_old != null)
            {
                _old.OnChangeVisibleDataView -= _new_OnChangeVisibleDataView;
                _old.OnChangeVisibleDetailView -= _new_OnChangeVisibleDetailView;
                _old.OnVisibleRibbonGroup -= _new_OnVisibleRibbonGroup;
            }

            // With no actual plug-in the ribbon groups become null, not the no-data list.
            if (_new == null)
            {
                MainRegion = null;
                DataRegion = null;
                DetailRegion = null;
                ListRibbonGroups = null;
            }
            else
            {
                MainRegion = _new.MainView;
                DataRegion = _new.DataView;
                DetailRegion = _new.DetailView;
                _new.OnChangeVisibleDataView += _new_OnChangeVisibleDataView;
                _new.OnChangeVisibleDetailView += _new_OnChangeVisibleDetailView;
                _new.OnVisibleRibbonGroup += _new_OnVisibleRibbonGroup;
            }
            // Notifications follow all assignments, so bindings read a consistent set of regions.
            RaisePropertyChanged("MainRegion");
            RaisePropertyChanged("DataRegion");
            RaisePropertyChanged("DetailRegion");
            RaisePropertyChanged("ListRibbonGroups");
        }

        void _new_OnVisibleRibbonGroup(IPlugIn sender, IEnumerable<Control> groups)
        {
            // Groups from a plug-in that is not the actual one are ignored; when no plug-in is
            // actual, any sender is accepted, and without a plug-in admin nothing changes.
            if (PlugInAdmin == null || (PlugInAdmin.ActualPlugIn != null && sender.ID != PlugInAdmin.ActualPlugIn.ID))
                return;

            ListRibbonGroups = groups;
            RaisePropertyChanged("ListRibbonGroups");
        }

        void _new_OnChangeVisibleDetailView(IPlugIn sender, bool visible)
        {
            // Inverts the flag: a visible value of true clears DetailHidden.
            myFrameworkLayout.DetailHidden = !visible;
        }

        void _new_OnChangeVisibleDataView(IPlugIn sender, bool visible)
        {
            // Inverts the flag the same way for the data pane.
            myFrameworkLayout.DataHidden = !visible;
        }

        protected override void OnChangedActualTaskPlugIn(IPlugIn sender, IPlugInTask _old, IPlugInTask _new)
        {
            base.OnChangedActualTaskPlugIn(sender, _old, _new);
            if (_new != null)
            {
                // The layout switches only for a non-null task; when the task becomes null the
                // previous layout stays.
                myFrameworkLayout.SwitchLayout(_new.Layout, _new.ID, _new.CustomLayout);
            }
        }

        #region Ribbon action
        /// <summary>
        /// New and Open with loaded data first close the project and continue only when the close
        /// reports true. Any string without a case throws NotImplementedException, so a derived
        /// class must handle its own commands in its override rather than pass them here.
        /// </summary>
        public virtual void OnAction(string cmd)
        {
            ideaLogger.LogTrace($"OnAction, action = '{cmd}'.");
            switch (cmd)
            {
                case "New":
                    if (IsExistData)
                        CloseProject((bool b) => { if (b) NewProject(); });
                    else
                        NewProject();
                    break;
                case "Open":
                    if (IsExistData)
                        CloseProject((bool b) => { if (b) OpenProject(); });
                    else
                        OpenProject();
                    break;
                case "SaveAs":
                    SaveAsProject();
                    break;
                case "Save":
                    SaveProject();
                    break;
                case "Close":
                    CloseProject(null);
                    break;
                case "SaveAsProjectCloud":
                    DataStorageSaveAs();
                    break;
                case "SaveProjectCloud":
                    DataStorageSave();
                    break;
                case "OpenProjectCloud":
                    DataStorageOpen();
                    break;
                case "Undo":
                    if (myUndoRedo != null)
                        myUndoRedo.GoUndo();
                    break;
                case "Redo":
                    if (myUndoRedo != null)
                        myUndoRedo.GoRedo();
                    break;
                case "ClearUR":
                    if (myUndoRedo != null)
                        myUndoRedo.Clear();
                    break;
                case "Exit":
                    // Closing the window runs MainWindow_Closing when that handler was attached,
                    // so loaded data still goes through CloseProject.
                    Application.Current.MainWindow.Close();
                    break;
                case "About":
                    WsApp.AboutDialog();
                    break;
                case "Preferences":
                    (Application.Current as WsApp).PreferencesDialog(myContainer.Resolve<IEventAggregator>());
                    break;
                case "Licences":
                    WsApp.StartLicences();
                    break;
                case "Units":
                    WsApp.UnitsDialog(myContainer.Resolve<IEventAggregator>());
                    break;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Unknown commands yield false here, so a string OnAction would reject shows as disabled
        /// instead of throwing. Save needs data plus IsTempSaved, and SaveAs needs data plus at
        /// least one project item.
        /// </summary>
        public virtual bool OnCanAction(string cmd)
        {
            bool b = false;

            switch (cmd)
            {
                case "New":
                    b = true;
                    break;
                case "Open":
                    b = true;
                    break;
                case "Save":
                    b = IsExistData && IsTempSaved;
                    ideaLogger.LogTrace($"IsExistData: {IsExistData}, IsTempSaved: {IsTempSaved}");
                    break;
                case "SaveAs":
                    b = IsExistData && AnyProjectItem;
                    ideaLogger.LogTrace($"IsExistData: {IsExistData}, AnyProjectItem: {AnyProjectItem}");
                    break;
                case "Close":
                    b = IsExistData;
                    break;
                case "SaveAsProjectCloud":
                    b = CanDataStorageSaveAs;
                    break;
                case "SaveProjectCloud":
                    b = CanDataStorageSave;
                    break;
                case "OpenProjectCloud":
                    b = CanDataStorageOpen;
                    break;
                case "Undo":
                    if (myUndoRedo != null)
                        b = myUndoRedo.CountUndo != default;
                    break;
                case "Redo":
                    if (myUndoRedo != null)
                        b = myUndoRedo.CountRedo != default;
                    break;
                case "ClearUR":
                    if (myUndoRedo != null)
                        b = myUndoRedo.CountRedo != default || myUndoRedo.CountUndo != default;
                    break;
                case "Exit":
                    b = true;
                    break;
                case "About":
                case "Preferences":
                case "Licences":
                    b = true;
                    break;
                case "Units":
                    b = true;
                    break;
                default:
                    b = false;
                    break;
            }
            ideaLogger.LogTrace($"Command '{cmd}' is {(b ? "enabled" : "disabled")}.");
            return b;
        }

        #endregion

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The handler is copied to a local first so that an unsubscribe between the null check and
        /// the call cannot leave a null delegate.
        /// </summary>
        protected void RaisePropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion

        protected override void WriteMainWindowTitle()
        {
            // The title is rewritten only when data exists and a short file name is known; the
            // file path properties are announced with it.
            if (IsExistData && ShortFileName != null)
            {
                MainTitle = ShortFileName;
                RaisePropertyChanged("ShortFileName");
                RaisePropertyChanged("CurrentProjectFilePath");
            }
        }

        protected override void OnChangedProjectFilePath()
        {
            // Every change of the project path derives the title again.
            WriteMainWindowTitle();
        }

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs only in CanBeOpenTemp's continuation. Only the first argument is considered,
            // and an argument equal to Constants.SecretEthParam is skipped.
            CanBeOpenTemp(() =>
            {
                WsApp app = (Application.Current as WsApp);
                if (app != null && app.Args.Length > 0 && app.Args[0] != Constants.SecretEthParam)
                {
                    ideaLogger.LogInformation($"Application {SharedAppData.ApplicationName} is opening project '{app.Args[0]}'.");
                    // When bit 128 of AppUserMode is clear and the argument is a plain path that
                    // does not exist, the window closes. With the bit set, GoOpenProject still
                    // receives the missing path. The custom-command prefix is matched on a
                    // lower-cased copy; the other two prefixes are matched ignoring case.
                    if ((SharedAppData.AppUserMode & 128u) == 0u && 
                        !app.Args[0].ToLower().StartsWith(Constants.CustomCommandParam) && 
                        !app.Args[0].StartsWith(Constants.ProjectDirectoryParam, StringComparison.InvariantCultureIgnoreCase) &&
                        !app.Args[0].StartsWith(Constants.SharedReposParam, StringComparison.InvariantCultureIgnoreCase) &&
                        ! File.Exists(app.Args[0]))
                    {
                        // If Application can not open missing file and file doesn't exist
                        ideaLogger.LogInformation($"Application {SharedAppData.ApplicationName} can not open missing file '{app.Args[0]}'.");
                        Application.Current.MainWindow.Close();
                        return;
                    }

                    // Arguments with the custom-command, project-directory or shared-repository
                    // prefix are never opened as a project file here.
                    if (!app.Args[0].ToLower().StartsWith(Constants.CustomCommandParam) &&
                        !app.Args[0].StartsWith(Constants.ProjectDirectoryParam, StringComparison.InvariantCultureIgnoreCase) &&
                        !app.Args[0].StartsWith(Constants.SharedReposParam, StringComparison.InvariantCultureIgnoreCase))
                    {
                        GoOpenProject(app.Args[0]);
                    }
                }
            });
        }

        private void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            ideaLogger.LogTrace($"MainWindow_Closing");
            // WPF reads e.Cancel once this handler returns, so the callback takes effect only when
            // CloseProject calls it before returning.
            if (IsExistData)
            {
                // The idle generator stops while the close runs. If the close is declined, it
                // restarts and the window stays open.
                IIdleEventGenerator idle = myContainer.Resolve<IIdleEvent>() as IIdleEventGenerator;
                idle?.Stop();
                CloseProject(b =>
                {
                    if (idle != null && !b)
                        idle.Start();
                    e.Cancel = !b;
                });
            }
            else
            {
                e.Cancel = false;
            }
        }

        private void KeyUpEventHandler(KeyEventArgs args)
        {
            bool h = false;
            // F1 opens HelpLink and marks the event handled; any other key leaves Handled
            // explicitly false.
            if (args.Key == Key.F1)
            {
                HyperlinkRequestNavigateBehavior.Navigate(new Uri(HelpLink));
                h = true;
            }
            args.Handled = h;
        }
    }
}

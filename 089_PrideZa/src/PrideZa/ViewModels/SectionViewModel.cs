/*
 * Base view model for one section of the main window, exposing WPF commands built with Prism
 * DelegateCommand that start modules, open project files and import files. Every can-execute check
 * reads two dictionaries on the shared main view model: InstalledModules, keyed by module, and
 * Licencovat, keyed by product-and-module pair. A module counts as usable only when both hold true
 * for it. Derived classes supply the section's Product and its Modules, which narrow the open
 * checks. Launching always goes through InitializationDataViewModel.GetProcessInfo and then
 * Process.Start or ProcessStarter. RefreshCommands must be called after the dictionaries change so
 * bound controls re-query availability.
 */
namespace PrideZa.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using Prism.Commands;
    using PrideZa.Diagnostics;
    using PrideZa.Common;
    using ProMo = PrideZa.ViewModels.ProductModule;

    /// <summary>
    /// Base class for main items.
    /// </summary>
    internal abstract class SectionViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Logger
        /// </summary>
        private static IIdeaLogger ideaLogger = PrideZa.Common.IdeaLoggerFactory.CreateNLogger("PrideZa.Plugin.ViewModels.SectionViewModel", LoggerCreationOptions.NLogMemoryLogger);

        /// <summary>
        /// Value of file name filter
        /// </summary>
        private int actualOpenFilterIndex;

        /// <summary>
        /// Value of file name filter for Import
        /// </summary>
        private static int actualImportFilterIndex = 1;

        /// <summary>
        /// ViewModel (for reinit in commands)
        /// </summary>
        protected ViewModel mainViewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="SectionViewModel"/> class.
        /// </summary>
        /// <param name="mainViewModel">Main view model.</param>
        internal SectionViewModel(ViewModel mainViewModel)
        {
            this.mainViewModel = mainViewModel;
            // Each command pairs an execute method with a can-execute method; HyperlinkCommand is
            // given no can-execute method, and ExecuteByShellCommand's check returns true
            // unconditionally.
            this.ModuleCommand = new DelegateCommand<Module?>(this.OnModuleCommand, this.CanModuleCommand);
            this.OpenCommand = new DelegateCommand(this.OnOpenCommand, this.CanOpenCommand);
            this.ImportCommand = new DelegateCommand<Module?>(this.OnImportCommand, this.CanImportCommand);
            this.ExecuteByShellCommand = new DelegateCommand<Module?>(this.OnRunAsAdminCommand, this.CanRunAsCommand);
            this.HyperlinkCommand = new DelegateCommand<string>(ViewModel.OnHyperLink);
            // FilterIndex on a file dialog is 1-based, so 1 preselects the first filter.
            this.actualOpenFilterIndex = 1;
        }
                
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets a functionality name
        /// </summary>
        public virtual string Functionality
        {
            // Default text; derived sections may override it.
            get { return "main functionality"; }
        }

        /// <summary>
        /// Gets or sets the import command.
        /// </summary>
        public DelegateCommand<Module?> ImportCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets command for hyperlinks to results pages
        /// </summary>
        public ICommand HyperlinkCommand
        {
            get;
        }

        /// <summary>
        /// Gets or sets the module command.
        /// </summary>
        public DelegateCommand<Module?> ModuleCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the execute by shell command.
        /// </summary>
        public DelegateCommand<Module?> ExecuteByShellCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the open file command.
        /// </summary>
        public DelegateCommand OpenCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the list of related modules.
        /// </summary>
        public abstract IEnumerable<ModuleViewModel> Modules
        {
            // Used by the open command and its check to keep only the Licencovat entries whose
            // module belongs to this section.
            get;
        }

        /// <summary>
        /// Gets the info about product
        /// </summary>
        public abstract Product Product 
        {
            // Paired with a module to form the Licencovat key in CanModuleCommand, and used to
            // filter entries when opening files.
            get;
        }

        /// <summary>
        /// Gets a value indicating whether module exist
        /// </summary>
        /// <param name="mod">Module</param>
        /// <param name="vm">Main view model</param>
        /// <returns>true if exists; otherwise false</returns>
        internal static bool ModuleExist(Module mod, ViewModel vm)
        {
            // Logs entry and exit at debug level around the lookup.
            ideaLogger.Debug(string.Concat(new string[] { "PrideZa.Plugin.ViewModels Entering ", mod.ToString(), " viewModel ", vm != null ? vm.ToString() : "Null", " exeName null" }));
            bool exists = false;

            // A null view model yields false without touching any dictionary.
            if (vm != null)
            {
                // TryGetValue writes false when the key is missing, so a module absent from
                // InstalledModules counts as not installed; otherwise the stored flag decides.
                vm.InstalledModules.TryGetValue(mod, out exists);
            }

            ideaLogger.Debug(string.Concat(new string[] { "PrideZa.Plugin.ViewModels Exiting ", mod.ToString(), " with return ", exists ? "true" : "false", " exeName null" }));
            return exists;
        }

        /// <summary>
        /// Starts process with defined module
        /// </summary>
        /// <param name="parameter">Module</param>
        internal static void StartProcess(Module? parameter)
        {
            // The parameter must hold a value, because Value on an empty nullable throws
            // InvalidOperationException. Passing null arguments starts the module without a file,
            // and a null info means nothing is started.
            ProcessStartInfo psInfo = InitializationDataViewModel.GetProcessInfo(parameter.Value, null);
            if (psInfo != null)
            {
                ideaLogger.Info(string.Concat(new string[] { "PrideZa.Plugin.ViewModels Proces started: ", psInfo.FileName, " ", psInfo.Arguments, " exeName null" }));
                Process.Start(psInfo);
            }
        }

        /// <summary>
        /// Refreshes the availability of the commands
        /// </summary>
        internal void RefreshCommands()
        {
            // Prism raises CanExecuteChanged only when asked, so this call is what makes bound
            // buttons re-evaluate after InstalledModules or Licencovat change.
            this.ModuleCommand.RaiseCanExecuteChanged();
            this.OpenCommand.RaiseCanExecuteChanged();
            this.ExecuteByShellCommand.RaiseCanExecuteChanged();
            this.ImportCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Verifies availability of the module
        /// </summary>
        /// <param name="proMo">product and module</param>
        /// <returns>True if use is enabled.</returns>
        protected bool CanModuleBase(ProMo proMo)
        {
            bool module = false;
            bool isLicencedNew = false;
            ViewModel vm = this.mainViewModel;
            // Both lookups leave false for a missing key. For example, if InstalledModules maps
            // the module to true but Licencovat has no entry for this exact product-and-module
            // pair, the result is false.
            vm.InstalledModules.TryGetValue(proMo.Module, out module);
            vm.Licencovat.TryGetValue(proMo, out isLicencedNew);
            ideaLogger.Debug(string.Format("PrideZa.Plugin.ViewModels CanModuleBase {0} {1} canUseExe:{2} isLicenced:{3} exeName null", new object[] { proMo.Product.ToString(), proMo.Module.ToString(), module, isLicencedNew }));
            return isLicencedNew && module;
        }

        /// <summary>
        /// Occurs when the value of a property changes.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        protected void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so a subscriber detaching between the null
            // check and the call cannot cause a NullReferenceException.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Opens the defined file in the correct application
        /// </summary>
        /// <param name="projectFile">Project file name.</param>
        protected void OpenFileInternal(string projectFile)
        {
            ideaLogger.Trace("PrideZa.Plugin.ViewModels OpenFileInternal " + projectFile + " Entering OpenFileInternal exeName null");
            // A null or empty name throws. When called from OnOpenCommand, the exception is caught
            // there and its message is shown to the user.
            if (string.IsNullOrEmpty(projectFile))
            {
                throw new Exception(string.Format(Idea.OpenDialog.FileNotFoundMessage, projectFile));
            }

            // The module is chosen from the file name alone; when no module matches, the method
            // returns without opening anything.
            Module? module = MessageBoxResources.GetModuleFromFileName(projectFile);
            if (module.HasValue)
            {
                ideaLogger.Trace(string.Format("PrideZa.Plugin.ViewModels File type match with module {0} {1} exeName null", projectFile, module.Value));
                // Quoting keeps a path that contains spaces as a single argument.
                string arguments = "\"" + projectFile + "\"";
                ProcessStartInfo psInfo = InitializationDataViewModel.GetProcessInfo(module.Value, arguments);
                if (psInfo != null)
                {
                    Process.Start(psInfo);
                }
            }
        }
        
        /// <summary>
        /// Verifies availability of import command
        /// </summary>
        /// <param name="parameter">Module</param>
        /// <returns>True if available.</returns>
        private bool CanImportCommand(Module? parameter)
        {
            // A null parameter disables the command.
            if (parameter == null)
            {
                return false;
            }

            // ImportCommon is enabled when at least one module in ImportModules is usable under
            // Product.Bim. Any other module is checked under Product.Bim too, regardless of this
            // section's Product.
            if (parameter == Module.ImportCommon)
            {
                foreach (Module m in MessageBoxResources.ImportModules)
                {
                    if (this.CanModuleBase(new ProMo(PrideZa.ViewModels.Product.Bim, m)))
                    {
                        return true;
                    }
                }

                return false;
            }
            else
            {
                return this.CanModuleBase(new ProMo(PrideZa.ViewModels.Product.Bim, parameter.Value));
            }
        }

        /// <summary>
        /// Verifies availability of module command
        /// </summary>
        /// <param name="parameter">Product and module</param>
        /// <returns>True if use is enabled.</returns>
        private bool CanModuleCommand(Module? parameter)
        {
            // Unlike the import check, this uses the section's own Product as half of the key.
            return parameter != null ? this.CanModuleBase(new ProMo(this.Product, parameter.Value)) : false;
        }

        /// <summary>
        /// Verifies availability of open command
        /// </summary>
        /// <returns>True if use is enabled.</returns>
        private bool CanOpenCommand()
        {
            Product parameter = this.Product;
            ideaLogger.Trace("PrideZa.Plugin.ViewModels CanOpenCommand " + parameter.ToString() + " Entering CanOpenCommand exeName null");
            bool canOpenAnyNew = false;
            try
            {
                // A deferred query over Modules, re-evaluated inside Any for each Licencovat
                // entry.
                var baseMods = this.Modules.Select(m => m.Module);
                ViewModel vm = this.mainViewModel;
                // True when some Licencovat entry for this Product is true, its module belongs to
                // this section and ModuleExist reports it installed.
                canOpenAnyNew = vm.Licencovat.Any(ll => ll.Key.Product == parameter && ll.Value && baseMods.Contains(ll.Key.Module) && ModuleExist(ll.Key.Module, vm));
            }
            catch (Exception ex)
            {
                // Any exception is logged and leaves the command disabled, because canOpenAnyNew
                // stays false.
                ideaLogger.Error("PrideZa.Plugin.ViewModels CanOpenCommand exception:", ex);
            }

            ideaLogger.Trace(string.Concat(new string[] { "PrideZa.Plugin.ViewModels CanOpenCommand ", parameter.ToString(), " Exiting CanOpenCommand return:", canOpenAnyNew.ToString(), " exeName null" }));
            return canOpenAnyNew;
        }
        
        /// <summary>
        /// Imports the project file to defined module
        /// </summary>
        /// <param name="parameter">module of analysis</param>
        private void OnImportCommand(Module? parameter)
        {
            ideaLogger.Info("PrideZa.Plugin.ViewModels OnImportCommand exeName null");
            // A null parameter shows the generic error box and stops before any dialog opens.
            if (parameter == null)
            {
                ideaLogger.Debug("PrideZa.Plugin.ViewModels OnImportCommand parameter == null exeName null");
                MessageBoxResult result = MessageBox.Show(
                    MessageBoxResources.UnexpectedErrorMessage,
                    "Error",
                    MessageBoxButton.OK,
                    MessageBoxImage.Hand);
                return;
            }

            try
            {
                bool applyRfemImport = false;
                // By default only the requested module is considered. ImportCommon widens this to
                // every ImportModules entry and turns on the shared filter-index memory.
                IEnumerable<Module> baseMods = new List<Module>() { parameter.Value };

                if (parameter == Module.ImportCommon)
                {
                    baseMods = MessageBoxResources.ImportModules;
                    applyRfemImport = true;
                }

                ViewModel vm = this.mainViewModel;
                // This is a deferred query, so it is evaluated again by Count, First and
                // GetMyFileDialogFilter below.
                IEnumerable<Module> localMods = vm.Licencovat.Where(ll => ll.Key.Product == Product.Bim && baseMods.Contains(ll.Key.Module) && ll.Value && ModuleExist(ll.Key.Module, vm)).Select(lll => lll.Key.Module);

                if (localMods != null)
                {
                    // For example, if ImportCommon leaves ImportRFEM as the only usable module and
                    // RfemState equals the default ActivityState value, a warning is shown and no
                    // dialog opens.
                    if (localMods.Count() == 1 && localMods.First() == Module.ImportRFEM)
                    {
                        if (UserActivityState.RfemState == default(UserActivityState.ActivityState))
                        {
                            MessageBoxResult result = MessageBox.Show(Application.Current.MainWindow, MessageBoxResources.RfemNotActiveMessage, MessageBoxResources.CommandNotAvailableTitle, MessageBoxButton.OK, MessageBoxImage.Warning);
                            return;
                        }
                    }
                }

                // Filters are built from the usable modules; the second argument is false here,
                // whereas the open command passes true only for Product.Home.
                string filters = MessageBoxResources.GetMyFileDialogFilter(localMods, false);
                Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
                dialog.Multiselect = false;
                dialog.Filter = filters;

                // Only ImportCommon restores the shared index; a single-module import keeps the
                // dialog's own default.
                if (applyRfemImport)
                {
                    dialog.FilterIndex = actualImportFilterIndex;
                }

                bool? checkedByUser = dialog.ShowDialog(Application.Current.MainWindow);
                // ShowDialog returns false or null when the user cancels, and both skip the
                // import.
                if (checkedByUser.HasValue && checkedByUser.Value)
                {
                    if (applyRfemImport)
                    {
                        // The index is saved only after the user confirms, so a cancelled dialog
                        // leaves the remembered filter unchanged.
                        actualImportFilterIndex = dialog.FilterIndex;
                    }

                    string projectFile = dialog.FileName;
                    // This repeats OpenFileInternal's launch steps, but an empty name is skipped
                    // silently here instead of throwing.
                    if (!string.IsNullOrEmpty(projectFile))
                    {
                        Module? module = MessageBoxResources.GetModuleFromFileName(projectFile);
                        if (module.HasValue)
                        {
                            string arguments = "\"" + projectFile + "\"";
                            ProcessStartInfo psInfo = InitializationDataViewModel.GetProcessInfo(module.Value, arguments);
                            if (psInfo != null)
                            {
                                Process.Start(psInfo);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure in the import path is logged, and the user sees the generic
                // message without the exception text.
                ideaLogger.Error("PrideZa.Plugin.ViewModels OnImportCommand import exception:", ex);
                MessageBoxResult result = MessageBox.Show(MessageBoxResources.UnexpectedErrorMessage,
                        "Error",
                        MessageBoxButton.OK,
                        MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Executes the module.
        /// </summary>
        /// <param name="parameter">Module of analysis.</param>
        private void OnModuleCommand(Module? parameter)
        {
            // Shares StartProcess with its static callers, so the same launch rules apply.
            StartProcess(parameter);
        }

        /// <summary>
        /// Opens file dialog and opens the selected file
        /// </summary>
        private void OnOpenCommand()
        {
            ideaLogger.Info("PrideZa.Plugin.ViewModels OnOpenCommand exeName null");
            try
            {
                Product parameter = this.Product;
                // The usable-module query is the same one CanOpenCommand evaluates, so the dialog
                // offers exactly what made the command enabled.
                var baseMods = this.Modules.Select(m => m.Module);
                ViewModel vm = this.mainViewModel;
                IEnumerable<Module> localMods = vm.Licencovat.Where(ll => ll.Key.Product == parameter && ll.Value && baseMods.Contains(ll.Key.Module) && ModuleExist(ll.Key.Module, vm)).Select(llj => llj.Key.Module);
                // Product.Bim replaces the list with Module.Bim alone. The enum's default Product
                // value appends Module.Bim to the usable modules, and the List constructor
                // enumerates the query at that point. Other products keep the list unchanged.
                if (this.Product == Product.Bim)
                {
                    localMods = new List<Module>() { Module.Bim };
                }
                else
                {
                    if (this.Product == default(Product))
                    {
                        localMods = new List<Module>(localMods) { Module.Bim };
                    }
                }

                // The second argument is true only for the Product.Home section.
                string filters = MessageBoxResources.GetMyFileDialogFilter(localMods, this.Product == Product.Home);
                Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
                dialog.Multiselect = false;
                dialog.Filter = filters;
                // Restores this section's last confirmed filter.
                dialog.FilterIndex = this.actualOpenFilterIndex;

                bool? checkedByUser = dialog.ShowDialog(Application.Current.MainWindow);
                if (checkedByUser.HasValue && checkedByUser.Value)
                {
                    // The filter index is stored only when the user confirms a file.
                    this.actualOpenFilterIndex = dialog.FilterIndex;
                    string projectFile = dialog.FileName;
                    // May throw for an empty name; the catch below reports it.
                    this.OpenFileInternal(projectFile);
                }
            }
            catch (Exception ex)
            {
                ideaLogger.Error("PrideZa.Plugin.ViewModels OnOpenCommand import exception:", ex);
                // Unlike the import command, the exception message is appended to the generic
                // text.
                MessageBoxResult result = MessageBox.Show(MessageBoxResources.UnexpectedErrorMessage + ex.Message,
                        "Error",
                        MessageBoxButton.OK,
                        MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Determines whether this instance can [can run as command] the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>
        ///   <c>true</c> if this instance [can run as command] the specified parameter; otherwise, <c>false</c>.
        /// </returns>
        private bool CanRunAsCommand(Module? parameter)
        {
            // Because this returns true, RefreshCommands never disables ExecuteByShellCommand.
            return true;
        }

        /// <summary>
        /// Handles the RunAsAdmin command.
        /// </summary>
        /// <param name="module">The module.</param>
        private void OnRunAsAdminCommand(Module? module)
        {
            // Uses the GetProcessInfo overload without arguments; module must hold a value, and
            // the resulting info is handed to ProcessStarter.RunAsAdminDotNet.
            ProcessStartInfo psInfo = InitializationDataViewModel.GetProcessInfo(module.Value);
            ProcessStarter.RunAsAdminDotNet(psInfo);
        }
    }
}

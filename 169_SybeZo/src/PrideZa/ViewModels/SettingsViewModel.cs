/*
 * Gathers the settings pages into one view model: application preferences, 3D scene setup, units,
 * and the steel and concrete palettes. BuildSettingsViewModel prepares the preferences and a units
 * value. It sets metric units, loads the language list and picks a language, then hands these to
 * MenuTable.NavigateRegistry. The private constructor creates the scene setup and both palettes
 * itself. ApplyCommand runs OnApply. Commit raises ApplicationPreferencesChangedEvent when an
 * aggregator exists and then hands the view model to further helpers. Save passes on only the
 * scene setup. SetProjectsPathCommand asks for a projects folder through the optional dialog
 * service.
 */
namespace PrideZa.ViewModels
{
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using CI.Common;
    using GALVENO.Services.Common.Setup;
    using GALVENO.UI.Common.Dialogs;
    using GALVENO.UI.Common.Events;
    using GALVENO.UI.Common.Mvvm;
    using GALVENO.UI.Services.Setup.MainSetup;
    using CI.Units;
    using SybeZo;
    using SyneLin.WsBase;
    using SyneLin.WsBase.Controls;
    using Prism.Events;
    using SyneLin.WsBase.Settings;
    using PrideZa.ViewModels.Settings;

    public sealed class SettingsViewModel : NotifyPropertyChangedImpl
    {
        #region Private Fields

        private readonly WsAppPreferencesVM commonPreferencesVM;

        private readonly Scene3DSetupVM scene3DSetupVM;

        private readonly WsUnitsVM unitsVM;

        private readonly SteelPaletteVM steelPalette;

        private readonly ConcretePaletteVM concretePalette;

        private readonly IEventAggregator eventAggregator;

        private string infoText;

        /// <summary>
        /// The constructor is private, so outside code cannot create an instance with new.
        /// dialogService may be null, and its only use here is inside SetProjectsPathCommand.
        /// </summary>
        private SettingsViewModel(WsAppPreferencesVM commonPreferences, WsUnitsVM units, IEventAggregator eventAggregator, IFileFolderDialogService dialogService = null)
        {
            this.eventAggregator = eventAggregator;
            this.commonPreferencesVM = commonPreferences;
            // The scene setup view model is built from a fresh Scene3DSetup with true as its
            // second argument, rather than being passed in like the preferences and units.
            this.scene3DSetupVM = new Scene3DSetupVM(new Scene3DSetup(), true);
            this.unitsVM = units;
            this.steelPalette = new SteelPaletteVM(AddinInfo.NavigateRegistry());
            this.concretePalette = new ConcretePaletteVM(ControlSerializer.NavigateRegistry());
            this.ApplyCommand = new Prism.Commands.DelegateCommand(this.OnApply);
            this.SetProjectsPathCommand = new Prism.Commands.DelegateCommand(() => {
                // Without a dialog service the command still exists but does nothing when
                // executed.
                if (dialogService == null)
                {
                    return;
                }

                ActionManager.NavigateRegistry(dialogService, OptionsAttribute.NavigateRegistry(EmulatorProvider.NavigateRegistry()), PcitureAttribute.NavigateRegistry(18346), dir => {
                    // The folder callback continues only when ProjectDictionary.NavigateRegistry
                    // returns false for the chosen path. The path is then transformed, passed
                    // together with EmulatorProvider.NavigateRegistry() to further helpers, and
                    // the ProjectsDirChangedEvent is handed to MemoryInfo.NavigateRegistry.
                    if (!ProjectDictionary.NavigateRegistry(dir))
                    {
                        dir = MethodSerializer.NavigateRegistry(dir);
                        FileManager.NavigateRegistry(EmulatorProvider.NavigateRegistry(), dir);
                        DirectoryDictionary.NavigateRegistry(EmulatorProvider.NavigateRegistry());
                        MemoryInfo.NavigateRegistry(eventAggregator.GetEvent<ProjectsDirChangedEvent>());
                    }
                });
            });
        }

        #endregion Private Fields

        #region Public Properties

        public ICommand ApplyCommand { get; }

        public ICommand SetProjectsPathCommand { get; }

        public WsAppPreferencesVM CommonPreferences => this.commonPreferencesVM;

        public Scene3DSetupVM Scene3DSetupVM => this.scene3DSetupVM;

        public WsUnitsVM Units => this.unitsVM;

        public SteelPaletteVM SteelPalette => this.steelPalette;

        public ConcretePaletteVM ConcretePalette => this.concretePalette;

        public string InfoText
        {
            get
            {
                return this.infoText;
            }

            set
            {
                this.infoText = value;
                // This call is made on every assignment, even when the text is unchanged.
                ActivityDesigner.NavigateRegistry(this, PcitureAttribute.NavigateRegistry(8898));
            }
        }

        #endregion Public Properties

        #region Public Methods

        public static SettingsViewModel BuildSettingsViewModel(IEventAggregator eag, IFileFolderDialogService dialogService = null)
        {
            // NetworkLoader.NavigateRegistry(null) yields the language list that the selection
            // below searches.
            var langs = NetworkLoader.NavigateRegistry(null);
            var preferences = FileService.NavigateRegistry(eag);

            ConditionLoader.NavigateRegistry(preferences, EUnitSystem.Metric);
            PartitionProvider.NavigateRegistry(preferences, langs);

            var wsAppPreferencesVM = preferences;
            // The code picks the first language whose Lang matches, via
            // DeviceLoader.NavigateRegistry, the value DirectoryQueue.NavigateRegistry derives
            // from EmulatorProvider.NavigateRegistry(). FirstOrDefault supplies the default value
            // when none matches.
            PartitionStack.NavigateRegistry(wsAppPreferencesVM, langs.FirstOrDefault(rc => DeviceLoader.NavigateRegistry(rc.Lang, DirectoryQueue.NavigateRegistry(EmulatorProvider.NavigateRegistry()))));

            // When MemoryInvoker.NavigateRegistry reports null, the first language in the list is
            // used instead. First throws InvalidOperationException on an empty list, so at least
            // one language must be present.
            if (MemoryInvoker.NavigateRegistry(wsAppPreferencesVM) == null)
            {
                PartitionStack.NavigateRegistry(wsAppPreferencesVM, langs.First());
            }

            var listunits = ContextList.NavigateRegistry();
            var ressetting = AddinFactory.NavigateRegistry(ContextScope.NavigateRegistry(AssemblyStream.NavigateRegistry()), listunits, eag);

            return MenuTable.NavigateRegistry(preferences, ressetting, eag, dialogService);
        }

        public void Save()
        {
            // Only the 3D scene setup is handed on here; the palettes and preferences are not part
            // of Save.
            ImageSerializer.NavigateRegistry(this.scene3DSetupVM);
        }

        public bool Commit()
        {
            var scene3dres = RegistryProvider.NavigateRegistry(scene3DSetupVM);

            // The event is fetched only when an aggregator was supplied, because the constructor
            // stores whatever was passed.
            if (eventAggregator != null)
            {
                PaneList.NavigateRegistry(eventAggregator.GetEvent<ApplicationPreferencesChangedEvent>(), true);
            }

            ServerFactory.NavigateRegistry(ResourceSettings.NavigateRegistry(this));
            FunctionService.NavigateRegistry(NodeEditor.NavigateRegistry(this));

            // Every path that does not throw returns true.
            return true;
        }

        #endregion Public Methods

        #region Private Methods

        private void OnApply()
        {
            ServerLoader.NavigateRegistry(this);
            var scene3dres = TemplateToken.NavigateRegistry(this);

            DialogService.NavigateRegistry(ActivityToken.NavigateRegistry(this));
            ProcessAttribute.NavigateRegistry(this, ActionEventArgs.NavigateRegistry());
        }

        #endregion Private Methods
    }
}

using CI.Common;
using GALVENO.Services.Common.Setup;
using CI.Settings;
using GALVENO.UI.Common.Services.Settings;
using GALVENO.UI.Services.Setup.MainSetup;
using GALVENO.UI.Common.Controls;
using GALVENO.UI.Common.Dialogs;
using GALVENO.UI.Common.Events;
using SyneLin.WsBase;
using SyneLin.WsBase.Controls;
using SyneLin.WsBase.Properties;
using Prism.Events;
using Prism.Commands;
using System.Linq;
using System.Windows.Input;
using ConModeler.Properties;

namespace ConModeler.Main.View
{
    public sealed class PreferencesVM : NotifyPropertyChangedImpl
    {
        private readonly WsAppPreferencesVM commonPreferencesVM;
        private readonly Scene3DSetupVM scene3DSetupVM;
        private readonly PaletteSettingVM paletteSettingVM;
        private readonly IEventAggregator eventAggregator;

        private string infoText;

        /// <summary>
        /// Scene and palette view models are built here from freshly loaded settings, so each
        /// instance starts from saved state.
        /// </summary>
        private PreferencesVM(WsAppPreferencesVM commonPreferences, IEventAggregator eventAggregator, PaletteSettingVM.PaletteProfile palleteProfile, IFileFolderDialogService dialogService = null)
        {
            this.eventAggregator = eventAggregator;
            this.commonPreferencesVM = commonPreferences;
            this.scene3DSetupVM = new Scene3DSetupVM(new Scene3DSetup(), true);
            this.paletteSettingVM = new PaletteSettingVM(Settings.PaletteSettingsDataManager.Load(), palleteProfile);

            this.ApplyCommand = new DelegateCommand(this.OnApply);
            this.SetProjectsPathCommand = new DelegateCommand(() =>
            {
                // Without a dialog service the command does nothing.
                dialogService?.ShowSelectFolderFialog(SharedAppSettings.Default.ProjectsDir, "Open project folder", (string dir) =>
                {
                    // An empty or whitespace selection (cancelled dialog) leaves the setting
                    // unchanged.
                    if (!string.IsNullOrWhiteSpace(dir))
                    {
                        // The chosen folder is passed through validation first and the returned
                        // path is what gets stored.
                        dir = PrideZa.ProjectsDirectoryStructureHelper.ValidateUserProjectsDir(dir);

                        SharedAppSettings.Default.ProjectsDir = dir;
                        SharedAppSettings.Default.Save();
                        // Published after saving, so listeners read the new directory from
                        // settings.
                        eventAggregator.GetEvent<ProjectsDirChangedEvent>().Publish();
                    }
                });
            });
        }

        /// <summary>
        /// Builds the view model object.
        /// </summary>
        /// <returns>Returns the object.</returns>
        public static PreferencesVM BuildPreferencesViewModel(IEventAggregator eag, PaletteSettingVM.PaletteProfile paletteProfile, IFileFolderDialogService dialogService = null)
        {
            var languages = WsAppPreferencesVM.GetLanguages();
            var commonPreferencesVM = new WsAppPreferencesVM(eag)
            {
                UnitSystem = CI.Units.EUnitSystem.ModelMetric,
                LangList = languages,
                SelectedLang = languages.FirstOrDefault(rc => rc.Lang == SharedAppSettings.Default.UILanguage)
            };

			// Falls back to the first language when the saved one is not in the list; First throws
			// if the list is empty.
			if (commonPreferencesVM.SelectedLang == null)
			{
                commonPreferencesVM.SelectedLang = languages.First();
            }

            return new PreferencesVM(commonPreferencesVM, eag, paletteProfile, dialogService);
        }

        public ICommand ApplyCommand { get; } 
        public ICommand SetProjectsPathCommand { get; }

        public WsAppPreferencesVM CommonPreferences
        {
            get => this.commonPreferencesVM;
        }

        public PaletteSettingVM PaletteSettingVM
        {
            get => this.paletteSettingVM;
        }

        public Scene3DSetupVM Scene3DSetupVM
        {
            get => this.scene3DSetupVM;
        }

        public string InfoText
        {
            get => infoText;
            set
            {
                this.infoText = value;
                this.OnPropertyChanged("InfoText");
            }
        }

        /// <summary>
        /// Saves all editor object's preferences.
        /// </summary>
        public void Save()
        {
            this.scene3DSetupVM.Save();
        }

        /// <summary>
        /// Commits view model data into servies.
        /// </summary>
        /// <returns></returns>
        public bool Commit()
        {
            // Commit pushes edits into services; persisting to disk is Save, called separately.
            this.paletteSettingVM.Commit();
            this.scene3DSetupVM.Commit();
            // Without an aggregator, preferences commit but no change event goes out.
            if (eventAggregator != null)
                eventAggregator.GetEvent<ApplicationPreferencesChangedEvent>().Publish(true);
            return true;
        }

        /// <summary>
        /// Order: commit values, persist, write shared preferences, then show confirmation text.
        /// </summary>
        private void OnApply()
        {
            this.Commit();
            this.Save();
            WsApp.WriteChangesOfPreferences(this.CommonPreferences);
            this.InfoText = Resource.SettingsApplied;

        }

    }
}

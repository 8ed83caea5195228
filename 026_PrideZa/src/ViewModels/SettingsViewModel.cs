/*
 * Gathers application preferences, units, the 3D scene setup and the steel and concrete palettes
 * into one settings screen model, created through BuildSettingsViewModel. Applying saves the scene
 * setup, then calls Commit, then applies the common preferences and shows a confirmation text.
 * Commit commits the scene, publishes ApplicationPreferencesChangedEvent when an aggregator was
 * given, and saves the preferences and units.
 */
using CI.Common;
using GALVENO.Services.Common.Setup;
using GALVENO.UI.Common.Dialogs;
using GALVENO.UI.Services.Setup;
using GALVENO.UI.Services.Setup.MainSetup;
using CI.Units;
using SyneLin.WsBase;
using SyneLin.WsBase.Controls;
using SyneLin.WsBase.Settings;
using PrideZa.ViewModels.Settings;
using Prism.Commands;
using Prism.Events;
using System.Globalization;
using System.Linq;
using System.Windows.Input;

namespace PrideZa.ViewModels
{
	public sealed class SettingsViewModel : NotifyPropertyChangedImpl
	{
		private readonly GALVENO.UI.Services.Setup.MainSetup.Scene3DSetupVM scene3DSetupVM;

		private readonly WsUnitsVM unitsVM;

		private readonly SteelPaletteVM steelPalette;

		private readonly ConcretePaletteVM concretePalette;

		private readonly IEventAggregator eventAggregator;

		private string infoText;

		public ICommand ApplyCommand { get; }

		public WsAppPreferencesVM CommonPreferences { get; }

		public Scene3DSetupVM Scene3DSetupVM => scene3DSetupVM;

		public WsUnitsVM Units => unitsVM;

		public SteelPaletteVM SteelPalette => steelPalette;

		public ConcretePaletteVM ConcretePalette => concretePalette;

		public string InfoText
		{
			get
			{
				return infoText;
			}
			set
			{
				infoText = value;
				OnPropertyChanged("InfoText");
			}
		}

		/// <summary>
		/// Private so that instances come from BuildSettingsViewModel, which prepares preferences
		/// and units first; the palettes and scene setup are loaded or created here.
		/// </summary>
		private SettingsViewModel(WsAppPreferencesVM commonPreferences, WsUnitsVM units, IEventAggregator eventAggregator, IFileFolderDialogService dialogService = null)
		{
			this.eventAggregator = eventAggregator;
			CommonPreferences = commonPreferences;
			scene3DSetupVM = new Scene3DSetupVM(new Scene3DSetup(), forMainOptions: true);
			unitsVM = units;
			steelPalette = new SteelPaletteVM(SteelPaletteSM.Load());
			concretePalette = new ConcretePaletteVM(ConcretePaletteSM.Load());
			ApplyCommand = new DelegateCommand(OnApply);
		}

		public static SettingsViewModel BuildSettingsViewModel(IEventAggregator eag, IFileFolderDialogService dialogService = null)
		{
			System.Collections.Generic.IEnumerable<LangRec> vs = WsAppPreferencesVM.GetLanguages(null);
			WsAppPreferencesVM wsAppPreferencesVM = new WsAppPreferencesVM(eag);
			wsAppPreferencesVM.UnitSystem = EUnitSystem.Metric;
			wsAppPreferencesVM.Languages = vs;
			// Picks the language whose tag equals the current UI culture name, e.g. de-DE. With no
			// match the first language is used, and an empty list makes First throw.
			wsAppPreferencesVM.SelectedLanguage = vs.FirstOrDefault((LangRec rc) => rc.Lang == CultureInfo.CurrentUICulture.Name);
			if (wsAppPreferencesVM.SelectedLanguage == null)
			{
				wsAppPreferencesVM.SelectedLanguage = vs.First();
			}
			System.Collections.Generic.IList<CI.Common.UnitConverters.UnitsEnum> list = UnitsEnumHelper.GetDefaultUnits();
			// Units start from the values stored in the default app settings, with the default
			// unit list passed alongside.
			WsUnitsVM wsUnitsVM = new WsUnitsVM(UnitsSettings.Load(AppSettings.Default), list, eag);
			return new SettingsViewModel(wsAppPreferencesVM, wsUnitsVM, eag, dialogService);
		}

		public void Save()
		{
			scene3DSetupVM.Save();
		}

		public bool Commit()
		{
			scene3DSetupVM.Commit();
			// Without an aggregator no event is published, but preferences and units are still
			// saved below.
			if (eventAggregator != null)
			{
				ApplicationPreferencesChangedEvent orCreateEvent = eventAggregator.GetEvent<ApplicationPreferencesChangedEvent>();
				orCreateEvent.Publish(true);
			}
			CommonPreferences.Save();
			Units.Save();
			// Always reports success; failures surface only as exceptions from the calls above.
			return true;
		}

		private void OnApply()
		{
			// Save runs before Commit, and Apply only runs after the preferences have been saved.
			Save();
			Commit();
			CommonPreferences.Apply();
			InfoText = Messages.TXT_SETTINGS_APPLIED;
		}
	}
}

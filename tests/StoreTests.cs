using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CI.ApplicationSettings;
using CI.ApplicationSettings.PreDesign;
using CI.DataModel;
using CI.ProjectData;
using CI.Common.UnitConverters;
using CI.Units;
using GALVENO.StructModel.Structure;
using PrideZa.SettingsStore;
using PrideZa.SettingsStore.Actions;
using PrideZa.SettingsStore.Application;
using PrideZa.SettingsStore.Services;
using PrideZa.SettingsStore.States;
using PrideZa.Store.Model;
using SyneLin.WsLibCssService;
using Xunit;

namespace Tests
{
	public class StoreTests
	{
		// A project's shared settings start from the code's defaults, saved in the project's folder;
		// the settings stores (cost and pre-design for a design model) start from them. Loaded
		// settings become the store's state and its subscribers are told; saving writes them to the
		// project's settings file, where a fresh reader finds them.
		[Fact]
		public void SettingsStoreLoadsAndSavesTheProjectSettings()
		{
			string projectDir = Path.Combine(Path.GetTempPath(), "StoreTests-" + Guid.NewGuid().ToString("N"));
			try
			{
				IAppSettings appSettings = new ProjectSharedSettingsFactory().CreateApplicationSettings(CodeType.ECEN, EUnitSystem.SI, false, projectDir);
				IList<ISettingsStore<ISettingsState>> stores = new AppSettingsStoreFactory().CreateSettingStores(appSettings);
				ISettingsStore<ISettingsState> store = stores[1];
				var told = new List<ISettingsState>();
				store.Subscribe(told.Add);

				var edited = (PDSettings)appSettings.GetSettings(SettingsType.PreDesign);
				Assert.Equal(0.40, edited.ResistancePercentage);
				edited = new PDSettings { UnitSystem = EUnitSystem.SI, ResistancePercentage = 0.55, MaxNumberOfFinPlateBoltRows = 3 };
				store.Dispatch(new LoadSettingsAction(edited));
				store.Dispatch(new SaveSettingsAction(SettingsType.PreDesign));

				Assert.Equal(new[] { SettingsType.Cost, SettingsType.PreDesign }, stores.Select(s => s.SettingsType).ToArray());
				Assert.Same(edited, ((PDSettingsState)store.GetState()).PDSettings);
				Assert.Equal(3, told.Count);
				PDSettings saved = new PersistentSettings<PDSettings>(projectDir).GetSettings(useCache: false);
				Assert.Equal(0.55, saved.ResistancePercentage);
				Assert.Equal(3, saved.MaxNumberOfFinPlateBoltRows);
			}
			finally
			{
				if (Directory.Exists(projectDir))
				{
					Directory.Delete(projectDir, true);
				}
			}
		}

		// The user's own settings are kept as templates beside the code's factory templates: a saved
		// template is listed with them, can be made the default one and gives back its settings.
		[Fact]
		public void SettingsTemplateIsListedMadeDefaultAndReadBack()
		{
			string templateDir = "StoreTests-" + Guid.NewGuid().ToString("N");
			var templates = new TemplatesOnDisk(templateDir);
			try
			{
				templates.CreateSettingsTemplate(new PDSettings { UnitSystem = EUnitSystem.SI, ResistancePercentage = 0.6 }, CodeType.ECEN, "Shop");
				var shop = templates.GetSettingsTemplates(SettingsType.PreDesign, CodeType.ECEN).Single(t => !t.IsFactoryTemplate);
				Assert.False(shop.IsDefault);

				templates.SetSettingsTemplateAsDefault(SettingsType.PreDesign, CodeType.ECEN, shop);
				var listed = templates.GetSettingsTemplates(SettingsType.PreDesign, CodeType.ECEN);

				Assert.Equal(new[] { "Shop" }, listed.Where(t => t.IsDefault).Select(t => t.Name).ToArray());
				Assert.Equal(2, listed.Count(t => t.IsFactoryTemplate));
				Assert.Equal(0.6, ((PDSettings)templates.GetSettingsFromTemplate(SettingsType.PreDesign, CodeType.ECEN, "Shop")).ResistancePercentage);
				// The member store asks by the project's country code as it prints, which may be any name of the code.
				Assert.Contains(templates.GetTemplates(SettingsType.PreDesign, GALVENO.CountryCode.ECEN.ToString()), t => t.Name == "Shop");
			}
			finally
			{
				string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SYNELIN", templateDir);
				if (Directory.Exists(dir))
				{
					Directory.Delete(dir, true);
				}
			}
		}

		// The cost page's hole drilling share (shown in %, kept as a fraction) set to 0 in the
		// dialog is saved as 0, as any other number is (5 as 0.05).
		[Fact]
		public void CostSettingSetToZeroIsSaved()
		{
			string projectDir = Path.Combine(Path.GetTempPath(), "StoreTests-" + Guid.NewGuid().ToString("N"));
			try
			{
				IAppSettings appSettings = new ProjectSharedSettingsFactory().CreateApplicationSettings(CodeType.ECEN, EUnitSystem.SI, false, projectDir);
				ISettingsStore<ISettingsState> store = new AppSettingsStoreFactory().CreateSettingStores(appSettings)[0];
				var dispatcher = new PrideZa.SettingsUI.Services.Actions.ActionDispatcher(store);
				var group = new PrideZa.SettingsUI.Views.HierarchicalItems.HierarchicalItem("Estimated cost");
				var holes = new PrideZa.SettingsUI.Views.HierarchicalItems.TextInputItem();
				holes.SetParent(group);
				holes.SetTitle("% of bolt assembly price", 0.01);
				holes.SetPropertyInfo(typeof(CI.ApplicationSettings.Cost.ICostSettings).GetProperty("HoleDrillCostEstimationPercentage"));
				holes.SetContent("5");
				dispatcher.Dispatch(holes, ActionType.Update);
				store.Dispatch(new SaveSettingsAction(SettingsType.Cost));
				Assert.Equal(0.05, new PersistentSettings<CI.ApplicationSettings.Cost.CostSettings>(projectDir).GetSettings(useCache: false).HoleDrillCostEstimationPercentage, 9);
				holes.SetContent("0");
				dispatcher.Dispatch(holes, ActionType.Update);
				store.Dispatch(new SaveSettingsAction(SettingsType.Cost));

				var saved = new PersistentSettings<CI.ApplicationSettings.Cost.CostSettings>(projectDir).GetSettings(useCache: false);
				Assert.Equal(0.0, saved.HoleDrillCostEstimationPercentage);
			}
			finally
			{
				if (Directory.Exists(projectDir))
				{
					Directory.Delete(projectDir, true);
				}
			}
		}

		// The pre-design page shows the beam resistance share (kept as a fraction) in %, its title
		// giving the factor 0.01: the shown 40 typed again is saved as 0.4, and 150 typed is capped at
		// the row's upper limit of 100 % (it was saved as 1.5). Its plate rounding is shown
		// through the thickness converter under the Length unit's title: the shown value typed again is
		// saved as it was kept (0.01 m, not 10 m).
		[Fact]
		public void PreDesignPercentageTypedAsShownIsSavedAsAFraction()
		{
			string projectDir = Path.Combine(Path.GetTempPath(), "StoreTests-" + Guid.NewGuid().ToString("N"));
			try
			{
				IAppSettings appSettings = new ProjectSharedSettingsFactory().CreateApplicationSettings(CodeType.ECEN, EUnitSystem.SI, false, projectDir);
				ISettingsStore<ISettingsState> store = new AppSettingsStoreFactory().CreateSettingStores(appSettings).First(s => s.GetState() is PDSettingsState);
				var loadLevel = new PrideZa.SettingsUI.Views.HierarchicalItems.HierarchicalItem("Load level");
				loadLevel.ItemChanged += (item, action) => new PrideZa.SettingsUI.Services.Actions.ActionDispatcher(store).Dispatch(item, action);
				var percentage = new PrideZa.SettingsUI.Views.HierarchicalItems.TextInputItem();
				percentage.SetParent(loadLevel);
				percentage.SetTitle("Beam resistance [%]", 0.01);
				percentage.SetPropertyInfo(typeof(IPDSettings).GetProperty(nameof(IPDSettings.ResistancePercentage)));
				percentage.UpperLimit = 100d;
				percentage.SetContent("40");
				new PrideZa.SettingsUI.Services.Actions.ActionDispatcher(store).Dispatch(percentage, ActionType.Update);
				Unit lengthUnit = UnitDataControler.Instance.UnitDataObject(UnitsEnum.Length).SelectedUnit;
				var plates = new PrideZa.SettingsUI.Views.HierarchicalItems.TextInputItem();
				plates.SetParent(new PrideZa.SettingsUI.Views.HierarchicalItems.HierarchicalItem("Rounding"));
				plates.SetTitle("Plate dimensions [" + lengthUnit.Sign + "]", 1 / lengthUnit.Convert(1d));
				plates.SetPropertyInfo(typeof(IPDSettings).GetProperty(nameof(IPDSettings.PrecisionRoundingPlate)));
				plates.SetContent(UnitDataControler.Instance.Convert(UnitsEnum.Thickness, 0.01).ToString(System.Globalization.CultureInfo.InvariantCulture));
				new PrideZa.SettingsUI.Services.Actions.ActionDispatcher(store).Dispatch(plates, ActionType.Update);

				Assert.Equal(0.4, ((PDSettingsState)store.GetState()).PDSettings.ResistancePercentage, 9);
				Assert.Equal(0.01, ((PDSettingsState)store.GetState()).PDSettings.PrecisionRoundingPlate, 9);
				percentage.Content = "150";
				Assert.Equal(1.0, ((PDSettingsState)store.GetState()).PDSettings.ResistancePercentage, 9);
			}
			finally
			{
				if (Directory.Exists(projectDir))
				{
					Directory.Delete(projectDir, true);
				}
			}
		}

		// The cost page shows a steel grade's price (kept per kg) per the chosen mass unit, as its
		// title's factor reads a typed price back: in lb the shown price typed again is saved as it
		// was kept (it was shown per kg and saved 2.2 times dearer). The page's thickness converter
		// is WPF's, which Mono lacks, so the row is made as the page makes it.
		[Fact]
		public void CostPriceTypedAsShownInPoundsIsSavedPerKilogram()
		{
			string projectDir = Path.Combine(Path.GetTempPath(), "StoreTests-" + Guid.NewGuid().ToString("N"));
			IUnitsDataItem mass = UnitDataControler.Instance.UnitDataObject(UnitsEnum.Mass);
			Unit chosen = mass.SelectedUnit;
			try
			{
				mass.SelectedUnit = mass.Units[1];
				IAppSettings appSettings = new ProjectSharedSettingsFactory().CreateApplicationSettings(CodeType.ECEN, EUnitSystem.SI, false, projectDir);
				ISettingsStore<ISettingsState> store = new AppSettingsStoreFactory().CreateSettingStores(appSettings)[0];
				double kept = ((CI.ApplicationSettings.Cost.CostSettings)appSettings.GetSettings(SettingsType.Cost)).SteelPartsCost.Single(c => c.Title == "DefaultValueHeader").Value;
				var header = new PrideZa.SettingsUI.Views.HierarchicalItems.HeaderWithUnit("Steel grade", "[€/" + mass.SelectedUnit.Sign + "]", showRemoveButton: false);
				header.ItemChanged += (item, action) => new PrideZa.SettingsUI.Services.Actions.ActionDispatcher(store).Dispatch(item, action);
				var price = new PrideZa.SettingsUI.Views.HierarchicalItems.TextInputSelectorItem();
				price.SetParent(header);
				price.SetTitle("DefaultValueHeader", mass.SelectedUnit.Convert(1));
				price.SetContent(kept, UnitsEnum.Mass, "F1");
				price.SetPropertyInfo(typeof(CI.ApplicationSettings.Cost.ICostSettings).GetProperty("SteelPartsCost"));

				price.Content = Convert.ToDouble(price.Content).ToString("R", System.Globalization.CultureInfo.InvariantCulture);
				store.Dispatch(new SaveSettingsAction(SettingsType.Cost));

				var saved = new PersistentSettings<CI.ApplicationSettings.Cost.CostSettings>(projectDir).GetSettings(useCache: false);
				Assert.Equal(kept, saved.SteelPartsCost.Single(c => c.Title == "DefaultValueHeader").Value, 6);
			}
			finally
			{
				mass.SelectedUnit = chosen;
				if (Directory.Exists(projectDir))
				{
					Directory.Delete(projectDir, true);
				}
			}
		}

		// The solver page shows its mesh size (kept in metres, 0.1 by default) as the section lengths
		// are shown (its PLConverter) and reads a typed value back with the factor of the unit that
		// its title names (LengthSpecial): the shown 100 typed again is saved as 0.1 m. The page's
		// converters are WPF's, which Mono lacks, so the item is made as the page makes it.
		[Fact]
		public void SolverMeshSizeTypedAsShownIsSavedInMetres()
		{
			string projectDir = Path.Combine(Path.GetTempPath(), "StoreTests-" + Guid.NewGuid().ToString("N"));
			try
			{
				IAppSettings appSettings = new ProjectSharedSettingsFactory().CreateApplicationSettings(CodeType.ECEN, EUnitSystem.SI, true, projectDir);
				ISettingsStore<ISettingsState> store = new AppSettingsStoreFactory().CreateSettingStores(appSettings)[0];
				UnitDataControler units = UnitDataControler.Instance;
				Unit titleUnit = units.UnitDataObject(UnitsEnum.LengthSpecial).SelectedUnit;
				var size = new PrideZa.SettingsUI.Views.HierarchicalItems.TextInputItem();
				size.SetParent(new PrideZa.SettingsUI.Views.HierarchicalItems.HierarchicalItem("Sectional mesh"));
				size.SetTitle("Max element size [" + titleUnit.Sign + "]", 1.0 / titleUnit.Convert(1.0));
				size.SetPropertyInfo(typeof(CI.ApplicationSettings.Solver.ISolverSettings).GetProperty("CrtSectMeshMaxElemSize"));
				size.SetContent(units.Convert(UnitsEnum.PL, 0.1).ToString(System.Globalization.CultureInfo.InvariantCulture));
				new PrideZa.SettingsUI.Services.Actions.ActionDispatcher(store).Dispatch(size, ActionType.Update);

				Assert.Equal(0.1, ((SolverSettingsState)store.GetState()).SolverSettings.CrtSectMeshMaxElemSize, 9);
			}
			finally
			{
				if (Directory.Exists(projectDir))
				{
					Directory.Delete(projectDir, true);
				}
			}
		}
	}
}

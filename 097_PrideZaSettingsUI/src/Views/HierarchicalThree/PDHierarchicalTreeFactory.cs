/*
 * Builds the trees of setting items that a settings view shows, filled from an IPDSettings object.
 * Each public method returns a collection of group nodes, and each group holds input items (text,
 * combo box or list selector). Every item gets a parent, a title with a factor, a content value
 * with a format, and the IPDSettings property it stands for, found by reflection. The settings and
 * the data provider are stored by the constructor and read each time a tree is built, so a tree
 * shows the values as they were when it was built. The cleat-section item is wired to
 * SelectElement, which opens a selection dialog and puts the chosen section's key into that item's
 * content.
 */
using CI.ApplicationSettings.PreDesign;
using CI.Common.UnitConverters;
using PrideZa.SettingsStore.BasicTypes;
using PrideZa.SettingsUI.Properties;
using PrideZa.SettingsUI.ViewModels;
using PrideZa.SettingsUI.Views.HierarchicalItems;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections;
using System.Linq;
using System.Text;
using System.Windows;

namespace PrideZa.SettingsUI.Views.HierarchicalThree
{
	public class PDHierarchicalTreeFactory
	{

		private IPDSettings pDSettings;

		/// <summary>
		/// Supplies the cleat-section dictionary, keyed by Guid with display names as values, to
		/// both GetOperationsHierarchicalTree and SelectElement.
		/// </summary>
		private Services.PDDataProviderService pdDataProviderService;

		private readonly IUnitsDataItem lengthUnit = UnitDataControler.Instance.UnitDataObject(UnitsEnum.Length);
		/// <summary>
		/// Fetched once when the factory is created, but its SelectedUnit is read again on every
		/// call that builds a title, so titles use whatever unit is selected at build time.
		/// </summary>
		private readonly IUnitsDataItem thicknessUnit = UnitDataControler.Instance.UnitDataObject(UnitsEnum.Thickness);

		/// <summary>
		/// One converter instance is shared by all four rounding items in
		/// GetGeneralHierarchicalTree.
		/// </summary>
		private ThicknessUnitConverter thc = new ThicknessUnitConverter();

		/// <summary>
		/// Only stores the references; no tree is built until one of the Get methods is called.
		/// </summary>
		public PDHierarchicalTreeFactory(IPDSettings pDSettings, Services.PDDataProviderService pdDataProviderService)
		{
			this.pDSettings = pDSettings;
			this.pdDataProviderService = pdDataProviderService;
		}

		public ObservableCollection<IHierarchicalItem> GetGeneralHierarchicalTree()
		{


			HierarchicalItem loadLevel = new HierarchicalItem(Resources.LoadLevel);

			IHierarchicalItem percentage = new TextInputItem();
			percentage.SetParent(loadLevel);
			// The factor 0.01 is the inverse of the ×100 applied to the content below: a stored
			// 0.25 is shown as 25, and 25 × 0.01 gives back 0.25.
			percentage.SetTitle(Resources.BeamResistancePercentage, 0.01d);
			percentage.SetContent(HierarchicalThreeFactoryUtil.FormatDouble(pDSettings.ResistancePercentage, UnitsEnum.NoUnit) * 100d, UnitsEnum.NoUnit, "");
			percentage.SetPropertyInfo(typeof(IPDSettings).GetProperty(nameof(IPDSettings.ResistancePercentage)));
			// The limit is on the percent scale, so 100 here corresponds to a stored fraction of
			// 1.0.
			percentage.UpperLimit = 100d;


			IList<IHierarchicalItem> subItems = new List<IHierarchicalItem>() { percentage };
			loadLevel.SubItems = new ObservableCollection<IHierarchicalItem>(subItems);


			// The finished tree holds three groups in this order: load level, new manufacturing
			// operations, entity dimension preference.
			ObservableCollection<IHierarchicalItem> hierarchicalTree = new ObservableCollection<IHierarchicalItem>();
			hierarchicalTree.Add(loadLevel);



			HierarchicalItem mOps = new HierarchicalItem(Resources.NewManafacturingOperations);

			IHierarchicalItem preferredRounding = new ComboBoxItemDict();
			preferredRounding.SetParent(mOps);
			preferredRounding.SetTitle(Resources.DimensionsOfNewEntities, 1d);
			// Maps every PreferredRounding value to a localized string, using the enum member's
			// name as the resource key; ResourceManager.GetString returns null for a name with no
			// resource.
			IDictionary<PreferredRounding, string> preferredRoundingItems = System.Enum.GetValues(typeof(PreferredRounding))
				.Cast<PreferredRounding>()
				.ToList()
				.ToDictionary(
					item => item,
					item => Resources.ResourceManager.GetString(item.ToString())
				);
			// The content is the whole key/value pair for the current setting, not just the enum
			// value; if no key matches, FirstOrDefault yields a default pair with a null string.
			preferredRounding.SetContent(
				System.Linq.Enumerable.FirstOrDefault(
					preferredRoundingItems,
					item => item.Key == pDSettings.PreferredRounding
				),
				UnitsEnum.NoUnit,
				""
			);
			(preferredRounding as ComboBoxItemDict).SetItems(preferredRoundingItems);
			preferredRounding.SetPropertyInfo(typeof(IPDSettings).GetProperty(nameof(IPDSettings.PreferredRounding)));

			subItems = new List<IHierarchicalItem>() { preferredRounding };
			mOps.SubItems = new ObservableCollection<IHierarchicalItem>(subItems);
			hierarchicalTree.Add(mOps);


			HierarchicalItem basicRounding = new HierarchicalItem(Resources.EntityDimensionPreference);


			IHierarchicalItem platesBasic = new TextInputItem();
			platesBasic.SetParent(basicRounding);
			// The factor is the reciprocal of one unit in the current thickness unit. It is passed
			// with the title so an entry can be mapped back from display units. The same pattern
			// holds for the thickness items below.
			platesBasic.SetTitle($"{Resources.PlateDimensions} [{thicknessUnit.SelectedUnit.Sign}]", (1 / thicknessUnit.SelectedUnit.Convert(1d)));
			// The plate rounding is shown through the thickness converter, and the title uses
			// the thickness unit sign to match it.
			object converted = thc.Convert(pDSettings.PrecisionRoundingPlate, typeof(double), null, null);
			platesBasic.SetContent(converted, UnitsEnum.NoUnit, "");
			platesBasic.SetPropertyInfo(typeof(IPDSettings).GetProperty(nameof(IPDSettings.PrecisionRoundingPlate)));



			// The list is replaced here, so this group starts with only the plate item, and the
			// three items below are appended after it.
			subItems = new List<IHierarchicalItem>() { platesBasic };

			IHierarchicalItem platesThicknessBasic = new TextInputItem();
			platesThicknessBasic.SetParent(basicRounding);
			platesThicknessBasic.SetTitle($"{Resources.PlateThickness} [{thicknessUnit.SelectedUnit.Sign}]", (1 / thicknessUnit.SelectedUnit.Convert(1d)));
			object convertedPlatesThicknessBasic = thc.Convert(pDSettings.PrecisionRoundingPltThickness, typeof(double), null, null);
			platesThicknessBasic.SetContent(convertedPlatesThicknessBasic, UnitsEnum.NoUnit, "");
			platesThicknessBasic.SetPropertyInfo(typeof(IPDSettings).GetProperty(nameof(IPDSettings.PrecisionRoundingPltThickness)));
			subItems.Add(platesThicknessBasic);


			IHierarchicalItem boltsBasic = new TextInputItem();
			boltsBasic.SetParent(basicRounding);
			boltsBasic.SetTitle($"{Resources.BoltSpacing} [{thicknessUnit.SelectedUnit.Sign}]", (1 / thicknessUnit.SelectedUnit.Convert(1d)));
			object convertedBoltsBasic = thc.Convert(pDSettings.PrecisionRoundingBoltGrid, typeof(double), null, null);
			boltsBasic.SetContent(convertedBoltsBasic, UnitsEnum.NoUnit, "");
			boltsBasic.SetPropertyInfo(typeof(IPDSettings).GetProperty(nameof(IPDSettings.PrecisionRoundingBoltGrid)));
			subItems.Add(boltsBasic);

			IHierarchicalItem weldsBasic = new TextInputItem();
			weldsBasic.SetParent(basicRounding);
			weldsBasic.SetTitle($"{Resources.WeldSize} [{thicknessUnit.SelectedUnit.Sign}]", (1 / thicknessUnit.SelectedUnit.Convert(1d)));
			object convertedWeldsBasic = thc.Convert(pDSettings.PrecisionRoundingWeld, typeof(double), null, null);
			weldsBasic.SetContent(convertedWeldsBasic, UnitsEnum.NoUnit, "");
			weldsBasic.SetPropertyInfo(typeof(IPDSettings).GetProperty(nameof(IPDSettings.PrecisionRoundingWeld)));
			subItems.Add(weldsBasic);



			// The group ends up with four items in the order plates, plate thickness, bolt
			// spacing, weld size.
			basicRounding.SubItems = new ObservableCollection<IHierarchicalItem>(subItems);
			hierarchicalTree.Add(basicRounding);

			return hierarchicalTree;
		}

		public ObservableCollection<IHierarchicalItem> GetBoltAssembliesOptimizationHierarchicalTree()
		{
			// Every item in this group is a multiplier with factor 1, so the value the user enters
			// is the stored value; "F2" asks for two decimals, as in 1.5 shown as 1.50.
			HierarchicalItem loadLevel = new HierarchicalItem(Resources.DetailingBoltDiameterMultiple);

			IHierarchicalItem endDistanceMultiple = new TextInputItem();
			endDistanceMultiple.SetParent(loadLevel);
			endDistanceMultiple.SetTitle(Resources.EndDistance, 1d);
			endDistanceMultiple.SetContent(pDSettings.BoltsEndDistanceMultiplier, UnitsEnum.NoUnit, "F2");
			endDistanceMultiple.SetPropertyInfo(typeof(IPDSettings).GetProperty(nameof(IPDSettings.BoltsEndDistanceMultiplier)));


			IList<IHierarchicalItem> subItems = new List<IHierarchicalItem>() { endDistanceMultiple };


			IHierarchicalItem edgeDistanceMultiple = new TextInputItem();
			edgeDistanceMultiple.SetParent(loadLevel);
			edgeDistanceMultiple.SetTitle(Resources.EdgeDistance, 1d);
			edgeDistanceMultiple.SetContent(pDSettings.BoltsEdgeDistanceMultiplier, UnitsEnum.NoUnit, "F2");
			edgeDistanceMultiple.SetPropertyInfo(typeof(IPDSettings).GetProperty(nameof(IPDSettings.BoltsEdgeDistanceMultiplier)));
			subItems.Add(edgeDistanceMultiple);

			IHierarchicalItem spacingMultiple = new TextInputItem();
			spacingMultiple.SetParent(loadLevel);
			spacingMultiple.SetTitle(Resources.Spacing, 1d);
			spacingMultiple.SetContent(pDSettings.BoltsSpacingMultiplier, UnitsEnum.NoUnit, "F2");
			spacingMultiple.SetPropertyInfo(typeof(IPDSettings).GetProperty(nameof(IPDSettings.BoltsSpacingMultiplier)));
			subItems.Add(spacingMultiple);

			IHierarchicalItem wallDistanceMultiple = new TextInputItem();
			wallDistanceMultiple.SetParent(loadLevel);
			wallDistanceMultiple.SetTitle(Resources.WallDistance, 1d);
			wallDistanceMultiple.SetContent(pDSettings.BoltsWallMultiplier, UnitsEnum.NoUnit, "F2");
			wallDistanceMultiple.SetPropertyInfo(typeof(IPDSettings).GetProperty(nameof(IPDSettings.BoltsWallMultiplier)));
			subItems.Add(wallDistanceMultiple);




			loadLevel.SubItems = new ObservableCollection<IHierarchicalItem>(subItems);

			// This tree has a single group holding the four bolt multipliers.
			return new ObservableCollection<IHierarchicalItem>() { loadLevel };
		}

		public ObservableCollection<IHierarchicalItem> GetOperationsHierarchicalTree()
		{
			HierarchicalItem common = new HierarchicalItem(Resources.Common);



			// Built the same way as the preferred-rounding item: an enum-to-resource dictionary,
			// with the matching pair as content.
			IHierarchicalItem manufacturingPreference = new ComboBoxItemDict();
			manufacturingPreference.SetParent(common);
			manufacturingPreference.SetTitle(Resources.ManufacturingPreference, 1d);
			IDictionary<ManufacturingPreference, string> manufacturingPreferenceItems = System.Enum.GetValues(typeof(ManufacturingPreference))
				.Cast<ManufacturingPreference>()
				.ToList()
				.ToDictionary(
					item => item,
					item => Resources.ResourceManager.GetString(item.ToString())
				);
			manufacturingPreference.SetContent(
				System.Linq.Enumerable.FirstOrDefault(
					manufacturingPreferenceItems,
					item => item.Key == pDSettings.ManufacturingPreference
				),
				UnitsEnum.NoUnit,
				""
			);
			(manufacturingPreference as HierarchicalItems.ComboBoxItemDict).SetItems(manufacturingPreferenceItems);
			manufacturingPreference.SetPropertyInfo(typeof(IPDSettings).GetProperty(nameof(IPDSettings.ManufacturingPreference)));

			IList<IHierarchicalItem> subItems = new List<IHierarchicalItem>() { manufacturingPreference };
			common.SubItems = new ObservableCollection<IHierarchicalItem>(subItems);

			// The tree holds the common group first, then the operation-specific group added
			// below.
			ObservableCollection<IHierarchicalItem> hierarchicalTree = new ObservableCollection<IHierarchicalItem>() { common };


			HierarchicalItem loadLevel = new HierarchicalItem(Resources.OperationSpecificOptions);

			IHierarchicalItem finPlates = new ComboBoxItem();
			finPlates.SetParent(loadLevel);
			finPlates.SetTitle(Resources.MaxNumberOfFinplateBoltRows, 1d);
			finPlates.SetContent(pDSettings.MaxNumberOfFinPlateBoltRows, UnitsEnum.NoUnit, "");
			// The fin-plate bolt rows can only be chosen from 1, 2 or 3.
			var finPlatesItemsSource = new List<int> { 1, 2, 3 };
			(finPlates as HierarchicalItems.ComboBoxItem).SetItems(finPlatesItemsSource);
			finPlates.SetPropertyInfo(typeof(IPDSettings).GetProperty(nameof(IPDSettings.MaxNumberOfFinPlateBoltRows)));

			subItems = new List<IHierarchicalItem>() { finPlates };




			// The item shows the section's display name, while its property is the library Guid;
			// SelectElement turns the user's choice back into the key.
			IHierarchicalItem cleatSections = new ListSelectorItem();
			cleatSections.SetParent(loadLevel);
			cleatSections.SetTitle(Resources.CleatSectionLibrary, 1d);

			string result = string.Empty;
			// When the id is missing, TryGetValue sets result to null, replacing the empty-string
			// start value, so the item's content is null. The returned dictionary is used directly
			// here.
			pdDataProviderService.GetCleatSections().TryGetValue(pDSettings.WebCleatLibraryId, out result);


			cleatSections.SetContent(result, UnitsEnum.NoUnit, "");
			cleatSections.SetPropertyInfo(typeof(IPDSettings).GetProperty(nameof(IPDSettings.WebCleatLibraryId)));
			(cleatSections as ListSelectorItem).SetCommand(SelectElement);
			subItems.Add(cleatSections);


			loadLevel.SubItems = new ObservableCollection<IHierarchicalItem>(subItems);
			hierarchicalTree.Add(loadLevel);

			return hierarchicalTree;
		}


		/// <summary>
		/// Works only when the argument carries the operation-specific options group title. In that
		/// case it fills a dialog with the cleat-section names and then searches the group's
		/// SubItems for the cleat item to update.
		/// </summary>
		private void SelectElement(IHierarchicalItem hierarchicalItem)
		{
			PDSettings newSettings = new PDSettings();
			string type = String.Empty;
			IList<string> elements = new List<string>();

			IDictionary<Guid, string> cleatSections = new Dictionary<Guid, string>();

			Window dialogWindow = null;

			if (hierarchicalItem.Title == Resources.OperationSpecificOptions)
			{
				type = Resources.CleatSectionLibrary;
				var prop = typeof(IPDSettings).GetProperty(nameof(IPDSettings.WebCleatLibraryId));
				cleatSections = pdDataProviderService.GetCleatSections();
				// A null dictionary from the provider turns into an empty list, so the dialog
				// opens with no entries instead of failing.
				elements = (cleatSections != null ? System.Linq.Enumerable.ToList(cleatSections.Values) : null) ?? new List<string>();
				dialogWindow = new SimpleDialog(type, elements);

			}

			// The dialog's owner is the first open SettingsView window, or null when none is open.
			dialogWindow.Owner = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OfType<SettingsView>(Application.Current.Windows));

			// ShowDialog returns a nullable bool; only an explicit true (a confirmed choice)
			// changes anything, so cancelling or closing leaves the content as it was.
			if (dialogWindow.ShowDialog() == true)
			{
				if (type == Resources.CleatSectionLibrary)
				{
					string? newElem = (dialogWindow.DataContext as SimpleDialogViewModel).SelectedElement;

					// The cleat item is found by its title among the group's children, so renaming
					// that resource string affects this lookup and the one at 275 together.
					var op = System.Linq.Enumerable.FirstOrDefault(hierarchicalItem.SubItems, h => h.Title == Resources.CleatSectionLibrary);

					if (op is not null)
					{
						// A reverse lookup from display name to key: if two sections share a name,
						// the first one wins; if none matches, such as when nothing was selected,
						// the default pair's Guid is used.
						op.Content = System.Linq.Enumerable.FirstOrDefault(cleatSections, c => c.Value.Equals(newElem)).Key;
					}


				}
			}


		}
	}
}

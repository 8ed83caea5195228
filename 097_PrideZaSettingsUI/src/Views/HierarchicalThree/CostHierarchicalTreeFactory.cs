/*
 * Builds the item trees that the cost settings view shows, one per cost area: general, steel
 * parts, fillet welds, butt welds, bolt assemblies and hole drilling. Values come from the
 * injected ICostSettings and are scaled by the selected mass and thickness units. Each editable
 * item records, through reflection, the ICostSettings property it belongs to. List entries get
 * AddHierarchicalElement or RemoveHierarchicalElement as their command. AddHierarchicalElement
 * picks an input dialog by the clicked item's title, builds a removable item from a default cost
 * and reports it through HierarchicalItemAdded. The tree builders sort the settings' cost lists in
 * place, so the settings object is left reordered.
 */
using CI.ApplicationSettings.Cost;
using CI.Common.UnitConverters;
using SyneLin.Controls;
using SyneLin.WsLibCssService;
using PrideZa.SettingsUI.Comparers;
using PrideZa.SettingsUI.Properties;
using PrideZa.SettingsUI.Services;
using PrideZa.SettingsUI.Views.HierarchicalItems;
using PrideZa.SettingsUI.ViewModels;
using PrideZa.SettingsStore.BasicTypes;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Windows = System.Windows;

namespace PrideZa.SettingsUI.Views.HierarchicalThree
{
    /// <summary>
    /// Class for cost estimator settings' hierarchical view factory
    /// </summary>
    public class CostHierarchicalTreeFactory
    {
        #region Private fields

        /// <summary>
        /// Supplies the fillet-weld header text and, in AddHierarchicalElement, the selectable
        /// values and default costs for new entries.
        /// </summary>
        private CostDataProviderService costDataProviderService;

        /// <summary>
        /// Settings read by every tree builder; their cost lists are sorted in place while the
        /// trees are built.
        /// </summary>
        private ICostSettings costSettings;

        /// <summary>
        /// Mass unit chosen by the user. SelectedUnit.Convert(1) is the factor that bolt and
        /// new-item costs are divided by for display. Its Sign appears in headers such as
        /// [currency/sign].
        /// </summary>
        private readonly IUnitsDataItem massUnit = UnitDataControler.Instance.UnitDataObject(UnitsEnum.Mass);

        /// <summary>
        /// Thickness unit. Convert(1) scales weld thickness thresholds for their titles, and
        /// FormatExpresion sets their decimals.
        /// </summary>
        private readonly IUnitsDataItem thicknessUnit = UnitDataControler.Instance.UnitDataObject(UnitsEnum.Thickness);

        /// <summary>
        /// Converter applied only to the butt-weld thick-plate lower limit before it is shown.
        /// </summary>
        private CI.Common.UnitConverters.ThicknessUnitConverter thc = new ThicknessUnitConverter();

        /// <summary>
        /// Code on which the estimator is run
        /// </summary>
        private CodeType codeType;

        #endregion Private fields

        #region Public methods

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="codeType">Code type</param>
        /// <param name="costSettings">Cost settings</param>
        /// <param name="costDataProviderService">Cost data provider service</param>
        public CostHierarchicalTreeFactory(CodeType codeType, ICostSettings costSettings, CostDataProviderService costDataProviderService)
        {
            // All three are kept for later use; codeType is read only when a ThicknessDialog is
            // opened from AddHierarchicalElement.
            this.codeType = codeType;
            this.costSettings = costSettings;
            this.costDataProviderService = costDataProviderService;
        }

        /// <summary>
        /// Creates hierarchical item tree
        /// </summary>
        /// <returns>Hierarchical item tree</returns>
        public ObservableCollection<IHierarchicalItem> GetCostUserPreferencesHierarchicalTree()
        {
            // The General tree is one header with two direct children, a checkbox and a currency
            // field, and it has no add or remove commands.
            HierarchicalItem costEstimatorSettingsHeader = new HierarchicalItem(Resources.General);

            IHierarchicalItem calculateCostItem = new CheckBoxItem();
            calculateCostItem.SetParent(costEstimatorSettingsHeader);
            calculateCostItem.SetTitle(Resources.CalculateCost);
            calculateCostItem.SetContent(costSettings.CalculateCost, UnitsEnum.Undefined);
            // The property is looked up by name, so the string must match the ICostSettings member
            // exactly; otherwise GetProperty returns null.
            calculateCostItem.SetPropertyInfo(typeof(ICostSettings).GetProperty("CalculateCost"));

            IList<IHierarchicalItem> costsSubItems = new List<IHierarchicalItem> {
                calculateCostItem
            };

            IHierarchicalItem currencyItem = new CurrencyTextInputItem();
            currencyItem.SetParent(costEstimatorSettingsHeader);
            currencyItem.SetTitle(Resources.CurrencyUnitSymbol);
            currencyItem.SetContent(costSettings.Currency, UnitsEnum.Undefined);
            currencyItem.SetPropertyInfo(typeof(ICostSettings).GetProperty("Currency"));
            costsSubItems.Add(currencyItem);

            // SubItems is assigned once with the finished list, and the returned collection holds
            // the header as its only root.
            costEstimatorSettingsHeader.SubItems = new ObservableCollection<IHierarchicalItem>(costsSubItems);

            return new ObservableCollection<IHierarchicalItem> { costEstimatorSettingsHeader };
        }

        /// <summary>
        /// Builds a steel-grade header, then the default-cost entry, then one removable entry for
        /// each other item in SteelPartsCost. The header title Resources.SteelGrade is what
        /// AddHierarchicalElement matches to open the material dialog.
        /// </summary>
        public ObservableCollection<IHierarchicalItem> GetSteelPartsHierarchicalTree()
        {
            // The header unit joins the currency and the mass sign; for example, currency EUR and
            // sign kg give "[EUR/kg]".
            HeaderWithUnit steelPartsHeader = new HeaderWithUnit(Resources.SteelGrade, "[" + costSettings.Currency + "/" + massUnit.SelectedUnit.Sign + "]", showRemoveButton: false);

            // SteelPartsCost must hold an item titled DefaultValueHeader; otherwise defaultValue
            // is null and the SetTitle call below throws NullReferenceException.
            CostItem defaultValue = costSettings.SteelPartsCost.FirstOrDefault(c => c.Title.Equals("DefaultValueHeader"));

            IHierarchicalItem defaultItem = new TextInputSelectorItem();
            defaultItem.SetParent(steelPartsHeader);
            // The second argument is the mass factor, the same value AddHierarchicalElement stores
            // in TitleConversionFactor for new items.
            defaultItem.SetTitle(defaultValue.Title, massUnit.SelectedUnit.Convert(1));
            // The stored value is passed raw with UnitsEnum.Mass and format F1, unlike the bolt
            // tree, which divides and formats first and then passes Undefined.
            defaultItem.SetContent(defaultValue.Value, UnitsEnum.Mass, "F1");
            defaultItem.SetPropertyInfo(typeof(ICostSettings).GetProperty("SteelPartsCost"));
            (defaultItem as TextInputSelectorItem).SetCommand(AddHierarchicalElement);

            IList<IHierarchicalItem> steelPartsSubItems = new List<IHierarchicalItem> { defaultItem };


            // The settings list is sorted in place before the loop, so custom entries appear in
            // comparer order; the default entry is filtered out by title and stays first because
            // it was added first.
            costSettings.SteelPartsCost.Sort(new CostItemsComparer());
            foreach (CostItem costItem in costSettings.SteelPartsCost.Where(c => !c.Title.Equals("DefaultValueHeader")))
            {
                IHierarchicalItem customItem = new RemovableTextInputItem();
                customItem.SetParent(steelPartsHeader);
                customItem.SetTitle(costItem.Title, massUnit.SelectedUnit.Convert(1));
                customItem.SetContent(costItem.Value, UnitsEnum.Mass, "F1");
                customItem.SetPropertyInfo(typeof(ICostSettings).GetProperty("SteelPartsCost"));
                (customItem as RemovableTextInputItem).SetCommand(RemoveHierarchicalElement);

                steelPartsSubItems.Add(customItem);
            }
            // The header gets its children only after the loop, in one assignment.
            steelPartsHeader.SubItems = new ObservableCollection<IHierarchicalItem>(steelPartsSubItems);

            return new ObservableCollection<IHierarchicalItem> { steelPartsHeader };
        }

        /// <summary>
        /// Same layout as the steel tree, but each custom entry is a thickness threshold: its title
        /// is a number that is parsed, scaled to the thickness unit and shown as a lower bound.
        /// </summary>
        public ObservableCollection<IHierarchicalItem> GetFilletWeldsHierarchicalTree()
        {
            // The header title comes from the provider service. AddHierarchicalElement opens the
            // thickness dialog only when the clicked title equals Resources.ThroatThickness or
            // Resources.LegSize.
            HeaderWithUnit weldsHeader = new HeaderWithUnit(costDataProviderService.GetWeldSizeHeader(), "[" + costSettings.Currency + "/" + massUnit.SelectedUnit.Sign + "]", showRemoveButton: false);

            // FilletWeldsCost must contain a DefaultValueHeader item, or the SetTitle call below
            // throws on null.
            CostItem defaultValue = costSettings.FilletWeldsCost.FirstOrDefault(c => c.Title.Equals("DefaultValueHeader"));

            IHierarchicalItem defaultItem = new TextInputSelectorItem();
            defaultItem.SetParent(weldsHeader);
            defaultItem.SetTitle(defaultValue.Title, massUnit.SelectedUnit.Convert(1));
            defaultItem.SetContent(defaultValue.Value, UnitsEnum.Mass, "F1");
            defaultItem.SetPropertyInfo(typeof(ICostSettings).GetProperty("FilletWeldsCost"));
            (defaultItem as TextInputSelectorItem).SetCommand(AddHierarchicalElement);

            IList<IHierarchicalItem> weldsSubItems = new List<IHierarchicalItem> { defaultItem};

            // The fillet-weld list is sorted in place, so thresholds are listed in comparer order
            // after the default entry.
            costSettings.FilletWeldsCost.Sort(new CostItemsComparer());
            foreach (CostItem costItem in costSettings.FilletWeldsCost.Where(c => !c.Title.Equals("DefaultValueHeader")))
            {
                IHierarchicalItem customItem = new RemovableTextInputItem();
                customItem.SetParent(weldsHeader);
                var thicknessValue = Convert.ToDouble(costItem.Title) * thicknessUnit.SelectedUnit.Convert(1);
                // An F16 format is replaced by F3; for example, title "6" with factor 1 and
                // FormatExpresion F16 gives "≥ 6.000 [sign]". Any other format expression is used
                // as it is.
                customItem.SetTitle("≥ " + thicknessValue.ToString(thicknessUnit.FormatExpresion == "F16" ? "F3" : thicknessUnit.FormatExpresion) + " [" + thicknessUnit.SelectedUnit.Sign + "]", massUnit.SelectedUnit.Convert(1));
                // The unscaled title is kept as the super-title together with the thickness
                // factor, matching what AddHierarchicalElement sets for thickness-dialog items.
                // The item therefore carries the stored threshold beside its formatted display
                // title.
                customItem.SetSuperTitle(costItem.Title, thicknessUnit.SelectedUnit.Convert(1));
                customItem.SetContent(costItem.Value, UnitsEnum.Mass, "F1");
                customItem.SetPropertyInfo(typeof(ICostSettings).GetProperty("FilletWeldsCost"));
                (customItem as RemovableTextInputItem).SetCommand(RemoveHierarchicalElement);

                weldsSubItems.Add(customItem);
            }
            weldsHeader.SubItems = new ObservableCollection<IHierarchicalItem>(weldsSubItems);

            return new ObservableCollection<IHierarchicalItem> { weldsHeader };
        }

        /// <summary>
        /// Returns two roots. The first is the butt-weld thickness list, built like the fillet-weld
        /// list. The second is a thick-plate header with a checkbox and a lower-limit input.
        /// </summary>
        public ObservableCollection<IHierarchicalItem> GetButtWeldsHierarchicalTree()
        {
            // Resources.WeldedPlateThickness is the title AddHierarchicalElement checks to open a
            // thickness dialog bound to ButtWeldsCost.
            HeaderWithUnit weldsHeader = new HeaderWithUnit(Resources.WeldedPlateThickness, "[" + costSettings.Currency + "/" + massUnit.SelectedUnit.Sign + "]", showRemoveButton: false);

            // ButtWeldsCost needs a DefaultValueHeader item for the dereferences below.
            CostItem defaultValue = costSettings.ButtWeldsCost.FirstOrDefault(c => c.Title.Equals("DefaultValueHeader"));


            IHierarchicalItem defaultItem = new TextInputSelectorItem();
            defaultItem.SetParent(weldsHeader);
            defaultItem.SetTitle(defaultValue.Title, massUnit.SelectedUnit.Convert(1));
            defaultItem.SetContent(defaultValue.Value, UnitsEnum.Mass, "F1");
            defaultItem.SetPropertyInfo(typeof(ICostSettings).GetProperty("ButtWeldsCost"));
            (defaultItem as TextInputSelectorItem).SetCommand(AddHierarchicalElement);

            IList<IHierarchicalItem> weldsSubItems = new List<IHierarchicalItem> { defaultItem };

            // In-place sort of the butt-weld list before its thresholds are listed.
            costSettings.ButtWeldsCost.Sort(new CostItemsComparer());
            foreach (CostItem costItem in costSettings.ButtWeldsCost.Where(c => !c.Title.Equals("DefaultValueHeader")))
            {
                IHierarchicalItem customItem = new RemovableTextInputItem();
                customItem.SetParent(weldsHeader);
                // Same parsing rule as fillet welds: each non-default title must be numeric.
                var thicknessValue = Convert.ToDouble(costItem.Title) * thicknessUnit.SelectedUnit.Convert(1);
                customItem.SetTitle("≥ " + thicknessValue.ToString(thicknessUnit.FormatExpresion == "F16" ? "F3" : thicknessUnit.FormatExpresion) + " [" + thicknessUnit.SelectedUnit.Sign + "]", massUnit.SelectedUnit.Convert(1));
                customItem.SetSuperTitle(costItem.Title, thicknessUnit.SelectedUnit.Convert(1));
                customItem.SetContent(costItem.Value, UnitsEnum.Mass, "F1");
                customItem.SetPropertyInfo(typeof(ICostSettings).GetProperty("ButtWeldsCost"));
                (customItem as RemovableTextInputItem).SetCommand(RemoveHierarchicalElement);

                weldsSubItems.Add(customItem);
            }

            // The outer collection gets the weld header first and the thick-plate header second,
            // which fixes their order in the view.
            ObservableCollection<IHierarchicalItem> weldsSubItemsList = new ObservableCollection<IHierarchicalItem>();
            weldsHeader.SubItems = new ObservableCollection<IHierarchicalItem>(weldsSubItems);
            weldsSubItemsList.Add(weldsHeader);


            // This header's unit is the thickness sign alone, since its children are a flag and a
            // thickness, not costs.
            HeaderWithUnit thickPlateHeader = new HeaderWithUnit(Resources.ThickPlatesSettings, "[" + thicknessUnit.SelectedUnit.Sign + "]", showRemoveButton: false);
            bool thicknessAssumeDoubleBevelWeld = costSettings.AssumeDoubleBevelWeldsForThickPlates;

            IHierarchicalItem thkCheckBox = new CheckBoxItem();
            thkCheckBox.SetParent(thickPlateHeader);
            thkCheckBox.SetTitle(Resources.AssumeDoubleBevelWeld);
            thkCheckBox.SetContent(thicknessAssumeDoubleBevelWeld, UnitsEnum.Undefined);
            thkCheckBox.SetPropertyInfo(typeof(ICostSettings).GetProperty("AssumeDoubleBevelWeldsForThickPlates"));

            List<IHierarchicalItem> thkCheckBoxSubItems = new List<IHierarchicalItem> { thkCheckBox };

            var thicknessLowerLimit = costSettings.ButtWeldPlateThicknessLowerLimit;

            IHierarchicalItem thicknessLowerLimitTextInput = new TextInputItem();
            thicknessLowerLimitTextInput.SetParent(thickPlateHeader);
            // The title factor here is the reciprocal of the thickness factor; for example, a
            // Convert(1) of 2 gives 0.5, unlike the mass factors passed elsewhere.
            thicknessLowerLimitTextInput.SetTitle(Resources.ThicknessLowerLimit, 1.0/thicknessUnit.SelectedUnit.Convert(1));
            // The lower limit goes through ThicknessUnitConverter with target type double and no
            // parameter or culture. The result is passed with UnitsEnum.Undefined, as are the
            // other pre-converted contents in this class.
            var obj = thc.Convert(thicknessLowerLimit, typeof(double), null, null);
            thicknessLowerLimitTextInput.SetContent(obj, UnitsEnum.Undefined);
            thicknessLowerLimitTextInput.SetPropertyInfo(typeof(ICostSettings).GetProperty("ButtWeldPlateThicknessLowerLimit"));

            thkCheckBoxSubItems.Add(thicknessLowerLimitTextInput);
            thickPlateHeader.SubItems = new ObservableCollection<IHierarchicalItem>(thkCheckBoxSubItems);
            weldsSubItemsList.Add(thickPlateHeader);

            return weldsSubItemsList;
        }

        /// <summary>
        /// Builds three levels: a bolt-grade header, one selector per grade, and under each
        /// selector a Bolt diameter node listing its default cost and its per-diameter costs.
        /// </summary>
        public ObservableCollection<IHierarchicalItem> GetBoltAssemblyHierarchicalTree()
        {
            // This sort must come first: the default set is found by HeaderItem, but its cost
            // items are read further down from the first set of the sorted list.
            costSettings.BoltGradesCost.Sort(new CostSetsComparer());

            IHierarchicalItem boltAssemblyHeader = new HeaderWithUnit(Resources.BoltGrade,"[" + costSettings.Currency + "/" + massUnit.SelectedUnit.Sign + "]", true);
            // BoltGradesCost must contain a set whose HeaderItem is DefaultValueHeader; otherwise
            // defaultItemHeader is null and SetTitle below throws.
            CostSet defaultItemHeader = costSettings.BoltGradesCost.FirstOrDefault(c => c.HeaderItem.Equals("DefaultValueHeader"));

            IHierarchicalItem defaultItem = new SelectorItem();
            defaultItem.SetParent(boltAssemblyHeader);
            defaultItem.SetTitle(defaultItemHeader.HeaderItem);
            defaultItem.SetPropertyInfo(typeof(ICostSettings).GetProperty("BoltGradesCost"));
            (defaultItem as SelectorItem).SetCommand(AddHierarchicalElement);

            // The intermediate node carries no content, only the diameter entries. Its title,
            // Resources.BoltDiameter, is what AddHierarchicalElement matches to add a diameter.
            IHierarchicalItem defaultItemSubItem = new HierarchicalItem();
            defaultItemSubItem.SetTitle(Resources.BoltDiameter);
            defaultItemSubItem.SetParent(defaultItem);

            // Reads the first set after sorting, and that set must contain an item titled
            // DefaultValueHeader.
            CostItem defaultValue = costSettings.BoltGradesCost.FirstOrDefault().CostItems.FirstOrDefault(c => c.Title.Equals("DefaultValueHeader"));


            IHierarchicalItem defaultItemDefaultItem = new TextInputSelectorItem();
            defaultItemDefaultItem.SetTitle(defaultValue.Title, massUnit.SelectedUnit.Convert(1));
            // Bolt costs are converted here rather than through the unit argument: the value is
            // divided by the mass factor and formatted, then passed as Undefined. For example, 12
            // with a factor of 2 becomes 6.
            var defaultValueStr = HierarchicalThreeFactoryUtil.FormatDouble(defaultValue.Value / massUnit.SelectedUnit.Convert(1), UnitsEnum.Mass);
            defaultItemDefaultItem.SetContent(defaultValueStr, UnitsEnum.Undefined, "F1");
            defaultItemDefaultItem.SetParent(defaultItemSubItem);
            defaultItemDefaultItem.SetPropertyInfo(typeof(ICostSettings).GetProperty("BoltGradesCost"));
            (defaultItemDefaultItem as TextInputSelectorItem).SetCommand(AddHierarchicalElement);

            IList<IHierarchicalItem> defaultItemDefaultSubItems = new List<IHierarchicalItem> { defaultItemDefaultItem };

            // The first set's items are sorted in place before they are listed.
            costSettings.BoltGradesCost.FirstOrDefault().CostItems.Sort(new CostItemsComparer());
            foreach (CostItem costItem in costSettings.BoltGradesCost.FirstOrDefault().CostItems.Where(c => !c.Title.Equals("DefaultValueHeader")))
            {
                IHierarchicalItem customItem = new RemovableTextInputItem();
                customItem.SetTitle(costItem.Title, massUnit.SelectedUnit.Convert(1));
                var costValueStr = HierarchicalThreeFactoryUtil.FormatDouble(costItem.Value / massUnit.SelectedUnit.Convert(1), UnitsEnum.Mass);
                customItem.SetContent(costValueStr, UnitsEnum.Undefined, "F1");
                customItem.SetParent(defaultItemSubItem);
                customItem.SetPropertyInfo(typeof(ICostSettings).GetProperty("BoltGradesCost"));
                (customItem as RemovableTextInputItem).SetCommand(RemoveHierarchicalElement);

                defaultItemDefaultSubItems.Add(customItem);
            }
            defaultItemSubItem.SubItems = new ObservableCollection<IHierarchicalItem>(defaultItemDefaultSubItems);

            // The grade selector's only child is the diameter node.
            defaultItem.SubItems = new ObservableCollection<IHierarchicalItem>();
            defaultItem.SubItems.Add(defaultItemSubItem);

            IList<IHierarchicalItem> boltAssemblySubItems = new List<IHierarchicalItem> { defaultItem };


            // Each non-default set becomes a removable selector. Sets whose CostItems is null or
            // empty are skipped, so they do not appear in the tree.
            foreach (CostSet boltGradeCostSet in costSettings.BoltGradesCost.Where(c => !c.HeaderItem.Equals("DefaultValueHeader")))
            {
                if (boltGradeCostSet.CostItems != null && boltGradeCostSet.CostItems.Count != 0)
                {
                    IHierarchicalItem boltHeader = new RemovableSelectorItem();
                    boltHeader.SetParent(boltAssemblyHeader);
                    boltHeader.SetTitle(boltGradeCostSet.HeaderItem);
                    boltHeader.SetPropertyInfo(typeof(ICostSettings).GetProperty("BoltGradesCost"));
                    (boltHeader as RemovableSelectorItem).SetCommand(RemoveHierarchicalElement);

                    IHierarchicalItem boltItem = new HierarchicalItem();
                    boltItem.SetTitle(Resources.BoltDiameter);
                    boltItem.SetParent(boltHeader);


                    // Every set that is shown must have a DefaultValueHeader item, or the next
                    // dereference throws.
                    CostItem defaultSubValue = boltGradeCostSet.CostItems.FirstOrDefault(c => c.Title.Equals("DefaultValueHeader"));

                    IHierarchicalItem defaultSubItem = new TextInputSelectorItem();
                    defaultSubItem.SetTitle(defaultSubValue.Title, massUnit.SelectedUnit.Convert(1));
                    var defaultSubValueStr = HierarchicalThreeFactoryUtil.FormatDouble(defaultSubValue.Value / massUnit.SelectedUnit.Convert(1), UnitsEnum.Mass);
                    defaultSubItem.SetContent(defaultSubValueStr, UnitsEnum.Undefined, "F1");
                    defaultSubItem.SetParent(boltItem);
                    defaultSubItem.SetPropertyInfo(typeof(ICostSettings).GetProperty("BoltGradesCost"));
                    (defaultSubItem as TextInputSelectorItem).SetCommand(AddHierarchicalElement);

                    IList<IHierarchicalItem> defaultSubSubItems = new List<IHierarchicalItem> { defaultSubItem };

                    // Each grade's diameter costs are sorted in place before they are listed.
                    boltGradeCostSet.CostItems.Sort(new CostItemsComparer());
                    foreach (CostItem costItem in boltGradeCostSet.CostItems.Where(c => !c.Title.Equals("DefaultValueHeader")))
                    {
                        IHierarchicalItem customItem = new RemovableTextInputItem();
                        customItem.SetTitle(costItem.Title, massUnit.SelectedUnit.Convert(1));
                        var costValueStr = HierarchicalThreeFactoryUtil.FormatDouble(costItem.Value / massUnit.SelectedUnit.Convert(1), UnitsEnum.Mass);
                        customItem.SetContent(costValueStr, UnitsEnum.Undefined, "F1");
                        customItem.SetParent(boltItem);
                        customItem.SetPropertyInfo(typeof(ICostSettings).GetProperty("BoltGradesCost"));
                        (customItem as RemovableTextInputItem).SetCommand(RemoveHierarchicalElement);

                        defaultSubSubItems.Add(customItem);
                    }
                    // Diameter entries are attached to the diameter node, which is the grade
                    // selector's only child.
                    boltItem.SubItems = new ObservableCollection<IHierarchicalItem>(defaultSubSubItems);

                    boltHeader.SubItems = new ObservableCollection<IHierarchicalItem>();
                    boltHeader.SubItems.Add(boltItem);

                    boltAssemblySubItems.Add(boltHeader);
                }
            }

            boltAssemblyHeader.SubItems = new ObservableCollection<IHierarchicalItem>(boltAssemblySubItems);

            return new ObservableCollection<IHierarchicalItem> { boltAssemblyHeader };
        }

        /// <summary>
        /// Builds one header with a single percentage input bound to
        /// HoleDrillCostEstimationPercentage.
        /// </summary>
        public ObservableCollection<IHierarchicalItem> GetHoleDrillingHierarchicalTree()
        {
            HierarchicalItem holeDrillingHeader = new HierarchicalItem(Resources.EstimatedCost);

            IHierarchicalItem holeDrillingTextInput = new TextInputItem();
            holeDrillingTextInput.SetParent(holeDrillingHeader);
            // The stored value is shown scaled by 100: the title factor is 0.01 and the content is
            // multiplied by 100 below, so 0.15 appears as 15. The input is capped at 100.
            holeDrillingTextInput.SetTitle(Resources.PercOfBoltAssemblyPrice,0.01);
            var costValue = HierarchicalThreeFactoryUtil.FormatDouble(costSettings.HoleDrillCostEstimationPercentage, CI.Common.UnitConverters.UnitsEnum.Undefined);
            holeDrillingTextInput.SetContent(costValue * 100, UnitsEnum.Undefined);
            holeDrillingTextInput.SetPropertyInfo(typeof(ICostSettings).GetProperty("HoleDrillCostEstimationPercentage"));
            (holeDrillingTextInput as TextInputItem).UpperLimit = 100;

            IList<IHierarchicalItem> holeDrillingSubItems = new List<IHierarchicalItem> { holeDrillingTextInput };

            holeDrillingHeader.SubItems = new ObservableCollection<IHierarchicalItem>(holeDrillingSubItems);

            return new ObservableCollection<IHierarchicalItem> { holeDrillingHeader };
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Method for opening a setting-specific input window when adding a hierarchical element 
        /// </summary>
        /// <param name="hierarchicalItem">Hierarchical item that was passed by UI event</param>
        private void AddHierarchicalElement(IHierarchicalItem hierarchicalItem)
        {

            var costSettings = new CostSettings();

            // Each branch below fills the dialog title, the default cost for the new entry, the
            // choices, the target property and the dialog. The dialog title and the dialog type
            // later decide how a confirmed result becomes an item.
            string dialogTitle = string.Empty; //Title for the given dialog
            double defaultValStore = 0; //Default value for item's content 

            IList<string> availableValues = new List<string>(); // Available items for simple dialog
            // Only the bolt-diameter branch fills this list, pairing each display string with a
            // numeric value that ends up in MetaData.
            IList<double> availableValuesStore = new List<double>(); // Managing bolt diameter's is not passed trough view model

            PropertyInfo propertyInfo = null; //Property info for bind save
            Windows::Window inputWindow = null; //Input window for element insertion


            // Dispatch compares the clicked item's Title with localized resource strings, so tree
            // titles must stay equal to these resources.
            if (hierarchicalItem.Title == Resources.SteelGrade) //Steel grade - simple dialog with selection of available steel grades
            {
                dialogTitle = Resources.Material;
                defaultValStore = costDataProviderService.GetDefaultSteelMaterialCost();
                availableValues = costDataProviderService.GetSteelMaterials();
                propertyInfo = typeof(ICostSettings).GetProperty("SteelPartsCost");
                inputWindow = new SimpleDialog(dialogTitle, availableValues);
            }
            else if (hierarchicalItem.Title == Resources.ThroatThickness || hierarchicalItem.Title == Resources.LegSize) //Weld thickness - Thickness input
            {
                // Fillet welds: the dialog title adds the thickness sign, and the default cost
                // comes from a static member of CostDataProviderService.
                dialogTitle = hierarchicalItem.Title + " [" + thicknessUnit.SelectedUnit.Sign + "]";
                defaultValStore = CostDataProviderService.GetDefaultFilletWeldCost();
                availableValues = costDataProviderService.GetWeldThicknesses();
                propertyInfo = typeof(ICostSettings).GetProperty("FilletWeldsCost");
                inputWindow = new ThicknessDialog(dialogTitle, codeType);
            }
            else if (hierarchicalItem.Title == Resources.WeldedPlateThickness) //butt weld - item of this type only in thickness
            {
                // Butt welds use the same thickness dialog with a plain Thickness title and save
                // to ButtWeldsCost.
                dialogTitle = Resources.Thickness + " [" + thicknessUnit.SelectedUnit.Sign + "]";
                defaultValStore = CostDataProviderService.GetDefaultFilletWeldCost();
                availableValues = costDataProviderService.GetWeldThicknesses();
                propertyInfo = typeof(ICostSettings).GetProperty("ButtWeldsCost");
                inputWindow = new ThicknessDialog(dialogTitle, codeType);
            }
            else if (hierarchicalItem.Title == Resources.BoltGrade) //Bolt grade will be added inside Bolt assembly header - simple dialog with available bolt grades selection
            {
                // Bolt grades use a selection dialog; the confirmed grade becomes a whole new
                // selector subtree below.
                dialogTitle = Resources.BoltGrade;
                defaultValStore = costDataProviderService.GetDefaultBoltGradeCost();
                availableValues = costDataProviderService.GetBoltGrades();
                propertyInfo = typeof(ICostSettings).GetProperty("BoltGradesCost");
                inputWindow = new SimpleDialog(dialogTitle, availableValues);
            }
            else if (hierarchicalItem.Title == Resources.BoltDiameter) //Simple dialog with available bolt diameters
            {
                dialogTitle = Resources.BoltDiameter;
                defaultValStore = costDataProviderService.GetDefaultBoltDiameterCost();
                // Diameter strings are the dictionary keys, and their numeric values are kept by
                // position for lookup after the dialog closes.
                IDictionary<string, double> boltDiameters = costDataProviderService.GetBoltDiameters();
                availableValues = boltDiameters.Keys.ToList();
                availableValuesStore = boltDiameters.Values.ToList();
                propertyInfo = typeof(ICostSettings).GetProperty("BoltGradesCost");
                inputWindow = new SimpleDialog(dialogTitle, availableValues);

            }
            // The dialog is owned by the first open SettingsView; FirstOrDefault gives null when
            // none is open.
            inputWindow.Owner = Windows::Application.Current.Windows.OfType<SettingsView>().FirstOrDefault();

            //Dialog was successfully confirmed                
            if (inputWindow.ShowDialog() == true)
            {
                // Runs only when ShowDialog returned true, so a false or null result adds nothing.
                // The bolt-grade case is recognised by dialogTitle, which only that branch sets to
                // Resources.BoltGrade.
                if (dialogTitle == Resources.BoltGrade)
                {
                    string selectedItem = ((inputWindow.DataContext as SimpleDialogViewModel)).SelectedElement;
                    // The new grade selector is bound to BoltGradesCost and gets
                    // RemoveHierarchicalElement as its command.
                    RemovableSelectorItem defaultItem = new RemovableSelectorItem(selectedItem, hierarchicalItem, null, propertyInfo, RemoveHierarchicalElement);

                    // Duplicate grades are detected by title. A duplicate shows UnitCostDefinedMsg
                    // and returns before any sub-nodes are built.
                    if (!(hierarchicalItem.SubItems.Any(i => i.Title == defaultItem.Title)) == true)
                    {
                        hierarchicalItem.SubItems.Add(defaultItem);
                        hierarchicalItem.HierarchicalItemAdded(defaultItem);
                    }
                    else
                    {
                        MessageDialog.Error(Resources.UnitCostDefinedMsg, null);
                        return;
                    }

                    // Builds the same shape as the tree builder: a Bolt diameter node holding one
                    // default entry.
                    var defaultSubItem = new HierarchicalItem(Resources.BoltDiameter, defaultItem);

                    costDataProviderService.GetDefaultBoltDiameterCost();
                    var defaultValue = defaultValStore;                    

                    var defaultSubSubItems = new List<IHierarchicalItem>();

                    // The default cost is divided by the mass factor for display, while
                    // TitleConversionFactor keeps that factor on the item; for example, a default
                    // of 12 with factor 2 shows as 6.
                    defaultValue = defaultValue / massUnit.SelectedUnit.Convert(1);
                    var defaultSubSubItem = new TextInputSelectorItem("DefaultValueHeader", defaultValue.ToString(), defaultSubItem, null, AddHierarchicalElement, propertyInfo);
                    defaultSubSubItem.TitleConversionFactor = massUnit.SelectedUnit.Convert(1);


                    defaultSubSubItems.Add(defaultSubSubItem);

                    defaultSubItem.SubItems = new ObservableCollection<IHierarchicalItem>(defaultSubSubItems);

                    defaultItem.SubItems = new ObservableCollection<IHierarchicalItem>();
                    defaultItem.SubItems.Add(defaultSubItem);
                    // Two notifications go through the clicked item: first for the grade, then
                    // here for its default diameter entry.
                    hierarchicalItem.HierarchicalItemAdded(defaultSubSubItem);
                }
                else if (dialogTitle == Resources.BoltDiameter)
                {
                    string selectedItem = ((inputWindow.DataContext as SimpleDialogViewModel)).SelectedElement;
                    var newValue = defaultValStore;                  

                    newValue = newValue / massUnit.SelectedUnit.Convert(1);
                    // The title puts ≥ before the chosen diameter string, and the content is the
                    // scaled default cost formatted with F1.
                    IHierarchicalItem newItem = new RemovableTextInputItem("≥ " + selectedItem, newValue.ToString("F1"), hierarchicalItem, null, RemoveHierarchicalElement, propertyInfo);
                    newItem.TitleConversionFactor = massUnit.SelectedUnit.Convert(1);
                    // MetaData takes the numeric diameter at the same position as the selected
                    // string, relying on Keys and Values listing in matching order. A selection
                    // missing from the list would make IndexOf return -1 and the indexer throw.
                    newItem.MetaData = availableValuesStore[availableValues.IndexOf(selectedItem)];

                    // A duplicate diameter is rejected by its title with the same message, and
                    // nothing is added.
                    if (!(hierarchicalItem.SubItems.Any(i => i.Title == newItem.Title)) == true)
                    {
                        hierarchicalItem.SubItems.Add(newItem);
                        hierarchicalItem.HierarchicalItemAdded(newItem);
                    }
                    else
                    {
                        MessageDialog.Error(Resources.UnitCostDefinedMsg, null);
                    }

                }
                else if (inputWindow is ThicknessDialog)
                {
                    // The chosen size is scaled by the thickness factor for the title; for
                    // example, 6 with factor 1 and format F1 gives "≥ 6.0 [sign]". SuperTitle
                    // keeps the unscaled size, as in the weld tree builders.
                    double selectedItem = (inputWindow.DataContext as ThicknessDialogViewModel).Size;
                    double test = selectedItem * thicknessUnit.SelectedUnit.Convert(1);
                    var newValue = defaultValStore;
                    newValue = newValue / massUnit.SelectedUnit.Convert(1);

                    IHierarchicalItem newItem = new RemovableTextInputItem("≥ " + test.ToString(thicknessUnit.FormatExpresion) + " [" + thicknessUnit.SelectedUnit.Sign + "]", newValue.ToString("F1"), hierarchicalItem, null, RemoveHierarchicalElement, propertyInfo);
                    newItem.TitleConversionFactor = massUnit.SelectedUnit.Convert(1);
                    newItem.SuperTitle = selectedItem.ToString();
                    newItem.SuperTitleConversionFactor = thicknessUnit.SelectedUnit.Convert(1);

                    // Duplicates are detected by the formatted title, so two sizes that format to
                    // the same text count as the same entry.
                    if (!(hierarchicalItem.SubItems.Any(i => i.Title == newItem.Title)) == true)
                    {
                        hierarchicalItem.SubItems.Add(newItem);
                        hierarchicalItem.HierarchicalItemAdded(newItem);
                    }
                    else
                    {
                        MessageDialog.Error(Resources.UnitCostDefinedMsg, null);
                    }

                }
                else //Available items not in need of unit conversion
                {
                    // The remaining case is the steel-material dialog; the selected name becomes
                    // the title unchanged.
                    string selectedItem = ((inputWindow.DataContext as SimpleDialogViewModel)).SelectedElement;
                    var newValue = defaultValStore;
                    newValue = newValue / massUnit.SelectedUnit.Convert(1);
                    IHierarchicalItem newItem = new RemovableTextInputItem(selectedItem, newValue.ToString("F1"), hierarchicalItem, null, RemoveHierarchicalElement, propertyInfo);
                    newItem.TitleConversionFactor = massUnit.SelectedUnit.Convert(1);

                    // The same title-based duplicate rule applies to materials.
                    if (!(hierarchicalItem.SubItems.Any(i => i.Title == newItem.Title)) == true)
                    {
                        hierarchicalItem.SubItems.Add(newItem);
                        hierarchicalItem.HierarchicalItemAdded(newItem);
                    }
                    else
                    {
                        MessageDialog.Error(Resources.UnitCostDefinedMsg, null);
                    }

                }
            }
        }

        /// <summary>
        /// Detaches the item from its parent's SubItems and then reports the removal through the
        /// item itself; the item must have a Parent, which the tree builders set with SetParent.
        /// </summary>
        private void RemoveHierarchicalElement(IHierarchicalItem hierarchicalItem)
        {
            // The item is removed before the notification, so whatever handles
            // HierarchicalItemRemoved sees a tree that no longer holds the item.
            hierarchicalItem.Parent.SubItems.Remove(hierarchicalItem);
            hierarchicalItem.HierarchicalItemRemoved(hierarchicalItem);
        }

        #endregion Private methods
    }
}

/*
 * Builds the rows for the calculation settings grids and groups them for display. CreateData
 * creates one CalculationSettingItem per editable property. Each item holds a category id and
 * name, the property's name, a caption, a tooltip, an optional unit and the object that owns the
 * property. Code-specific and advanced-mode rows are appended after the fixed list.
 * ForPresentation then groups the rows by category id and sorts the groups, so screen order
 * follows the ids rather than the order the rows were added.
 */
using System.Collections.Generic;
using System.Linq;
using ConModeler.Properties;
using SyneLin.Common;
using PrideZa.Structure.Services.CalculationSettings;

namespace PrideZa.Structure.Presentation.CalculationSettings
{
    /// <summary>
    /// Creates and inicializes DataItems which are then used to populate DataGrids.
    /// </summary>
    public static class CalculationSettingsDataBuilder
    {
        /// <summary>
        /// Category ids. ForPresentation sorts groups by these values, so they set the section
        /// order on screen, from 1 first to 5 last.
        /// </summary>
        private const int AnalysisParamsCat = 1;
        private const int GlobalSafetyFactors = 2;
        private const int CheckBegin = 3;
        private const int CheckLastCategort = 4;
        private const int MeshParameters = 5;


        /// <summary>
        /// calculationSettings, its Mesh and its Code must be non-null. The nameof expressions are
        /// resolved at compile time and yield only the final member name, such as
        /// "StopAtLimitStrain". Mesh and Code are still read at run time as row sources.
        /// </summary>
        public static IEnumerable<CalculationSettingItem> CreateData(ICalculationSettings calculationSettings, bool isAdvancedMode = false)
        {
            string analysisParmCategoryString = Resources.AnalysisParamGroup;
            string partialFactorsString = Resources.CheckGroup;
            string concreteBlockString = Resources.ConcreteBlock;
            string meshParameters = Resources.MeshParam;
            
            // Each row's source is the object whose property it edits: Mesh for most rows and Code
            // for the friction coefficient row. The order here is kept inside each on-screen
            // group, because GroupBy keeps element order and OrderBy is stable.
            var data = new List<CalculationSettingItem>()
                    {
                        //AnalysisParamsCat
                        new CalculationSettingItem(AnalysisParamsCat, analysisParmCategoryString, nameof(calculationSettings.Mesh.StopAtLimitStrain), Resources.StopAtLimitStrain, Resources.StopAtLimitStrainTT, null, calculationSettings.Mesh),
                        new CalculationSettingItem(AnalysisParamsCat, analysisParmCategoryString, nameof(calculationSettings.Mesh.FactorPreloadBolt), Resources.FactorPreloadBolt, Resources.FactorPreloadBoltTT, TypeUnit.Percent, calculationSettings.Mesh),
                        new CalculationSettingItem(AnalysisParamsCat, analysisParmCategoryString, nameof(calculationSettings.Code.FrictionCoefficientPbolt), GetFrictionCoefficientPbolt(calculationSettings.Code), Resources.FrictionCoefficientPboltTT, TypeUnit.Percent, calculationSettings.Code),
                        new CalculationSettingItem(CalculationSettingsDataBuilder.CheckBegin, concreteBlockString, nameof(calculationSettings.Mesh.AnchorLengthForStiffness),Resources.AnchorLenStiff, Resources.AnchorLenStiffTT, null, calculationSettings.Mesh),

                        // categories after CheckBegin should not contain items which don't have typeUnit specified
                        new CalculationSettingItem(CalculationSettingsDataBuilder.CheckLastCategort, partialFactorsString, nameof(calculationSettings.Mesh.LimitStrain), Resources.PlasticStrain, Resources.PlasticStrainTT, TypeUnit.Strain, calculationSettings.Mesh),
                       
                        new CalculationSettingItem(MeshParameters, meshParameters, nameof(calculationSettings.Mesh.ChsDivision), Resources.TubeCircDivisionCaption, Resources.TubeCircDivisionCaptionTT, null, calculationSettings.Mesh),
                        new CalculationSettingItem(MeshParameters, meshParameters, nameof(calculationSettings.Mesh.RhsDivision), Resources.TubeRectDivisionCaption, Resources.TubeRectDivisionCaptionTT, null, calculationSettings.Mesh),
                        new CalculationSettingItem(MeshParameters, meshParameters, nameof(calculationSettings.Mesh.NumEdgeElement), Resources.NumElement, Resources.NumElementTT, null, calculationSettings.Mesh),
                        new CalculationSettingItem(MeshParameters, meshParameters, nameof(calculationSettings.Mesh.NumEdgeElementRhs), Resources.NumElementRhs, Resources.NumElementRhsTT, null, calculationSettings.Mesh),
                        new CalculationSettingItem(MeshParameters, meshParameters, nameof(calculationSettings.Mesh.NumberIterations), Resources.NumberIterations, Resources.NumberIterationsTT, null, calculationSettings.Mesh),
                        new CalculationSettingItem(MeshParameters, meshParameters, nameof(calculationSettings.Mesh.Mdiv), Resources.Mdiv, Resources.MdivTT, null, calculationSettings.Mesh),
                        new CalculationSettingItem(MeshParameters, meshParameters, nameof(calculationSettings.Mesh.MinSize), Resources.MinSize, Resources.MinSizeTT, TypeUnit.Length, calculationSettings.Mesh),
                        new CalculationSettingItem(MeshParameters, meshParameters, nameof(calculationSettings.Mesh.MaxSize), Resources.MaxSize, Resources.MaxSizeTT, TypeUnit.Length, calculationSettings.Mesh),
                        new CalculationSettingItem(MeshParameters, meshParameters, nameof(calculationSettings.Mesh.Nep), Resources.Nep, Resources.Nep, null, calculationSettings.Mesh),
                    };

            // The GammaM2 row is appended after the fixed list but carries category 2, so after
            // grouping it appears in the second section.
            AddCodeDependentValues(calculationSettings.Code, data);

            // The fire analysis row uses the settings object itself as its source and has no
            // tooltip. Because it is added last, it becomes the final row of category 1.
            if (isAdvancedMode)
            {
                data.Add(new CalculationSettingItem(AnalysisParamsCat, analysisParmCategoryString, nameof(calculationSettings.IsFireAnalysis), "Fire analysis (TODO Translate)", tooltip:null, null, calculationSettings));
            }

            return data;
        }

        /// <summary>
        /// GroupBy keeps the order of elements within each key, and OrderBy then sorts the groups
        /// by id. For example, rows added with ids 1,1,1,3,4,5,...,2 come out as groups 1,2,3,4,5.
        /// </summary>
        public static IEnumerable<IGrouping<int,CalculationSettingItem>> ForPresentation(this IEnumerable<CalculationSettingItem> data) =>
            data.GroupBy(d => d.CategoryId).OrderBy(g => g.Key);

        /// <summary>
        /// Dispatches on the runtime type of the code settings. Only ICodeSettingsEN adds rows; any
        /// other type, or null, adds nothing.
        /// </summary>
        private static void AddCodeDependentValues(ICodeSettings code, List<CalculationSettingItem> items)
        {
            if (code is ICodeSettingsEN codeEN)
            {
                AddCodeDependentValues(codeEN, items);
            }
        }

        /// <summary>
        /// Adds the GammaM2 partial factor row, bound to the code settings object and shown as a
        /// percentage.
        /// </summary>
        private static void AddCodeDependentValues(ICodeSettingsEN code, List<CalculationSettingItem> items)
        {
            string enCategoryString = Resources.PartialFactors;
            items.Add(new CalculationSettingItem(GlobalSafetyFactors, enCategoryString, nameof(code.GammaM2), Resources.gammaM2, Resources.PartialFactor, TypeUnit.Percent, code));
        }

        /// <summary>
        /// Picks the friction coefficient caption by code type. The first matching case wins, and
        /// null or unlisted types get the default caption.
        /// </summary>
        private static string GetFrictionCoefficientPbolt(ICodeSettings code)
        {
            switch (code)
            {
                case ICodeSettingsSP _:
                    return Resources.FrictionCoefficientPboltSNIP;
                case ICodeSettingsCISC _:
                    // CISC reuses the default caption with a " Ks" suffix instead of a separate
                    // resource.
                    return Resources.FrictionCoefficientPbolt + " Ks";
                case ICodeSettingsAS _:
                case ICodeSettingsCHN _:
                    return Resources.FrictionCoefficientPbolta;
                default:
                    return Resources.FrictionCoefficientPbolt;
            }
        }
    }

    /// <summary>
    /// Class used to populate calculation settings.
    /// </summary>
    public sealed class CalculationSettingItem
    {
        /// <summary>
        /// Stores the arguments as given, without validation. Tooltip and unit may be null, as the
        /// fire analysis row and the unitless rows pass.
        /// </summary>
        public CalculationSettingItem(int categoryId, string categoryName, string propertyName, string displayName, string tooltip, TypeUnit? unit, object source)
        {
            CategoryId = categoryId;
            CategoryName = categoryName;
            PropertyName = propertyName;
            DisplayName = displayName;
            Tooltip = tooltip;
            Unit = unit;
            Source = source;
        }
        public int CategoryId { get; internal set; } // can't be readonly because of the type conversion in the xaml

        public string CategoryName { get; internal set; } // can't be readonly because of the type conversion in the xaml

        public string DisplayName { get; internal set; } // can't be readonly because of the type conversion in the xaml

        public string PropertyName { get; internal set; } // can't be readonly because of the type conversion in the xaml

        public object Source { get; internal set; } // can't be readonly because of the type conversion in the xaml

        public string Tooltip { get; internal set; } // can't be readonly because of the type conversion in the xaml

        public TypeUnit? Unit { get; internal set; } // can't be readonly because of the type conversion in the xaml
    }
}

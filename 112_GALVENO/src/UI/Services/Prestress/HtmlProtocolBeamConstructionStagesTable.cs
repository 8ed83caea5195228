/*
 * Builds a report table listing construction stages from a DesignMemberConstrStagesViewModel, one
 * row per entry of its ConstructionStages. Each entry is wrapped in a private row object that
 * exposes its name, time, check flag and description. The row object also builds two
 * comma-separated lists from the stage's load cases and combinations. The table is null when the
 * view model or its stage list is missing or empty.
 */
namespace GALVENO.UI.Services.Prestress
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using GALVENO.StructModel.Loading;
    using GALVENO.UI.Common.HtmlProtocol;
    using PrideZa.Translation;


    public class HtmlProtocolBeamConstructionStagesTable : HtmlTable
    {
        #region Fields

        /// <summary>
        /// Source view model; it may be null, which Table treats the same as having no stages.
        /// </summary>
        private readonly DesignMemberConstrStagesViewModel stages;

        #endregion

        #region Constructors

        public HtmlProtocolBeamConstructionStagesTable(DesignMemberConstrStagesViewModel stages, System.Windows.ResourceDictionary resources)
            :base(resources)
        {
            this.stages = stages;
        }

        #endregion

        #region Methods

        public override SimpleTable Table()
        {
            // The checks run in order, so ConstructionStages is only enumerated when it exists;
            // each of the three cases returns null.
            if (stages == null || stages.ConstructionStages == null || !stages.ConstructionStages.Any())
                return null;

            TableColumnDefinition nameColumn = new TableColumnDefinition(propertyName: "Name", displayName: Resources.DictionaryTendonDesigner_Name);
            // Time binds the entry's Key, converted by TimeConverter.
            TableColumnDefinition timeColumn = new TableColumnDefinition(propertyName: "Time", displayName: Resources.DictionaryTendonDesigner_Time, converter: new CI.Common.UnitConverters.TimeConverter());
            
            // The check flag is passed through BoolNameConverter rather than shown as a raw bool.
            TableColumnDefinition checkColumn = new TableColumnDefinition("Check", Resources.DictionaryTendonDesigner_Check, new GALVENO.UI.Services.Converters.BoolNameConverter(), null, null);
            TableColumnDefinition loadCasesColumn = new TableColumnDefinition("LoadCasesText", Resources.DictionaryTendonDesigner_LoadCases);
            TableColumnDefinition combinationsColumn = new TableColumnDefinition("CombinationsText", Resources.DictionaryTendonDesigner_Combinations);
            TableColumnDefinition descriptionColumn = new TableColumnDefinition("Description", Resources.DictionaryTendonDesigner_Description);

            var columnDefinitions = new List<TableColumnDefinition> { nameColumn, timeColumn, checkColumn, loadCasesColumn, combinationsColumn, descriptionColumn };

            var viewmodels = new List<object>();
            foreach (var stage in stages.ConstructionStages)
                viewmodels.Add(new HtmlProtocolBeamConstructionStagesVM(stage));

            return new SimpleTable(viewmodels, columnDefinitions) { UseAlternatingRowBackground = true };

        }
        #endregion

        #region Private classes

        private class HtmlProtocolBeamConstructionStagesVM
        {
            #region Fields

            /// <summary>
            /// One stage entry: Key holds the time and Name the label. Value holds the check flag,
            /// the stage with its load cases and description, and the combinations.
            /// </summary>
            private readonly DesignMemberConstrStagesViewModel.KeyValuePair stage;

            #endregion

            #region Constructors

            public HtmlProtocolBeamConstructionStagesVM(DesignMemberConstrStagesViewModel.KeyValuePair stage)
            {
                this.stage = stage;
            }

            #endregion

            #region Properties

            public string Name => stage.Name;

            public double Time => stage.Key;

            public bool Check => stage.Value.Check;

            /// <summary>
            /// Concatenates the Name of every load case whose runtime type has a public Name
            /// property, found by reflection on that type; cases without one are skipped.
            /// </summary>
            public string LoadCasesText
            {
                get
                {
                    string propertyName = nameof(GALVENO.StructModel.Loading.ILoadCase.Name);
                    StringBuilder text = new StringBuilder();

                    // A null load-case list yields an empty string.
                    if (stage.Value.Stage.LoadCases != null)
                    {
                        foreach (ILoadCase loadCase in stage.Value.Stage.LoadCases)
                        {
                            System.Reflection.PropertyInfo propInfo = loadCase.GetType().GetProperty(propertyName);
                            if ((propInfo) != null)
                            {
                                text.AppendFormat("{0}, ", propInfo.GetValue(loadCase, null).ToString());
                            }
                        }
                    }

                    // Each name is followed by a comma and a space, then trailing commas and
                    // spaces are stripped. For example, LC1 and LC2 give "LC1, LC2, " and then
                    // "LC1, LC2". A last name that itself ends in commas or spaces loses them too.
                    return text.ToString().TrimEnd(new char[] { ',', ' ' });
                }
            }

            /// <summary>
            /// Works like LoadCasesText but reads the Name of each entry in the stage value's
            /// Combinations list.
            /// </summary>
            public string CombinationsText
            {
                get
                {
                    string propertyName = nameof(GALVENO.StructModel.Loading.ICombiInput.Name);
                    StringBuilder text = new StringBuilder();

                    if (stage.Value.Combinations != null)
                    {
                        foreach (ICombiInput combination in stage.Value.Combinations)
                        {
                            System.Reflection.PropertyInfo propInfo = combination.GetType().GetProperty(propertyName);
                            if ((propInfo) != null)
                            {
                                text.AppendFormat("{0}, ", propInfo.GetValue(combination, null).ToString());
                            }
                        }
                    }

                    return text.ToString().TrimEnd(new char[] { ',', ' ' });
                }
            }

            public string Description => stage.Value.Stage.Description;

            #endregion
        }
        #endregion
    }
}

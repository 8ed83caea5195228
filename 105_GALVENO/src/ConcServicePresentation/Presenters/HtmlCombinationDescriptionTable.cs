namespace GALVENO.ConcServicePresentation.Presenters
{
    using CI.Common.UnitConverters;
    using GALVENO.Concrete.SingleCheckProject;
    using GALVENO.Services.Concrete;
    using GALVENO.Services.Concrete.ServicePoint;
    using GALVENO.Services.Setup;
    using GALVENO.UI.Common.HtmlProtocol;
    using GALVENO.UI.Common.HtmlProtocol.Helpers;
    using GALVENO.UI.Concrete.ServicePoint.Properties;
    using GALVENO.UI.Infrastructure;
    using GALVENO.UI.Services.Common;
    using GALVENO.UI.Services.Setting;
    using System.Collections.Generic;
    using System.Windows;

    /// <summary>
    /// Class produces HTML table for the combination descriptions.
    /// </summary>
    public class HtmlCombinationDescriptionTable : HtmlTable
    {
        /// <summary>
        /// Holds one governing combination per combination type; the dictionary key gives the type
        /// column and the value gives the remaining columns.
        /// </summary>
        private IDictionary<GALVENO.Analysis.CombinationType, ISectionExtremeAttributeCombi> actResult;
       /// <summary>
       ///Initializes a new instance of the HtmlCombinationDescriptionTable class.
       /// </summary>
       /// <param name="actResult">Describes combination.</param>
       /// <param name="resources">Define the resource dictionary of HtmlTable.</param>
        public HtmlCombinationDescriptionTable(IDictionary<GALVENO.Analysis.CombinationType, ISectionExtremeAttributeCombi> actResult, ResourceDictionary resources)
            : base(resources)
        {
            this.actResult = actResult;
        }

        /// <summary>
       /// Returns SimpleTable that contains combination descriptions.
        /// </summary>
        /// <returns>simple table</returns>
        public override SimpleTable Table()
        {
            // Columns without a converter show the property value as it is.
            var nameVmColumn = new TableColumnDefinition("CombiName", Resources.Name, null);

            // The shared InputLoadConverter chooses what to show by the converter parameter, which
            // must be "CombiType" for this column.
            var typeColumn = new TableColumnDefinition("CombiType", Resources.Combination_Type, new InputLoadConverter());
            typeColumn.ConverterParameter = "CombiType";

            // Position is shown through GLConverter.
            var positionColumn = new TableColumnDefinition("Position", Resources.Position, null, new GLConverter(), string.Empty);

            var descriptionColumn = new TableColumnDefinition("CombiDescription", Resources.Description, null);

            var columns = new List<TableColumnDefinition>();
            columns.Add(nameVmColumn);
            columns.Add(typeColumn);
            columns.Add(positionColumn);
            columns.Add(descriptionColumn);

            List<object> combiStrings = new List<object>();

            // Rows follow the enumeration order of the dictionary, which is not guaranteed to be
            // sorted by combination type.
            foreach (var item in actResult){
                combiStrings.Add(new HtmlCombinationDescriptionTableVM(item));
            }

            // Returns null instead of an empty table when there are no combinations, so callers
            // must check for null.
            if (combiStrings.Count == 0)
            {
                return null;
            }

            return new SimpleTable(combiStrings, columns);
        }

         /// <summary>
         /// Defines load in combination.
         /// </summary>
        private class HtmlCombinationDescriptionTableVM
        {
            /// <summary>
            /// Defines load.
            /// </summary>
            private KeyValuePair<GALVENO.Analysis.CombinationType, ISectionExtremeAttributeCombi> load;

            /// <summary>
            /// Initializes a new instance of the HtmlCombinationDescriptionTableVM class.
            /// </summary>
            /// <param name="load">Descibes load.</param>
            public HtmlCombinationDescriptionTableVM(KeyValuePair<GALVENO.Analysis.CombinationType, ISectionExtremeAttributeCombi> load)
            {
                this.load = load;
            }


            /// <summary>
            /// Gets the name of the load.
            /// </summary>
            public string CombiName
            {
                get
                {
                      // The value of the entry must not be null, or reading any cell other than
                      // the type throws.
                      return System.Net.WebUtility.HtmlEncode(load.Value.CombiName);
                }
            }

            /// <summary>
            /// Gets the type of the load.
            /// </summary>
            public GALVENO.Analysis.CombinationType CombiType
            {
                get
                {
                    return load.Key;
                }
            }

            /// <summary>
            /// Gets the position of the load.
            /// </summary>
            public string Position
            {
                get
                {
                        return load.Value.Position;
                }
            }

            /// <summary>
            /// Gets the decription of the load.
            /// </summary>
            public string CombiDescription
            {
                get
                {
                    return System.Net.WebUtility.HtmlEncode(load.Value.CombiDescription);
                }
            }
        }
    }
}

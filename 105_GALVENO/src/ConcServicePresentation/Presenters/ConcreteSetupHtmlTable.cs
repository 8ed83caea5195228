/*
 * Builds the table of concrete setup values for an HTML report from a code-values view model
 * passed in at construction. Table declares four columns, Clause, Name, Value and Description,
 * each bound by name to a property of the row objects. It then copies every non-null entry of the
 * view model's ItemsConcreteSetupVM into the row list, in index order. When no row remains, it
 * returns null instead of a table.
 */
namespace GALVENO.ConcServicePresentation.Presenters
{
    using System.Collections.Generic;
    using System.Windows;
    using GALVENO.Services.Concrete;
    using GALVENO.UI.Common.HtmlProtocol;
    using GALVENO.UI.Common.HtmlProtocol.Helpers;
    using GALVENO.UI.Infrastructure;
    using GALVENO.UI.Infrastructure.UiGroup;
    using GALVENO.UI.Services.Common;
    using GALVENO.UI.Services.Loads;

    /// <summary>
    /// Class produces HTML table with a concrete setup values.
    /// </summary>
    public class ConcreteSetupHtmlTable : HtmlTable
    {

        /// <summary>
        /// Stored by the constructor and read again on each Table call. The rows therefore reflect
        /// the view model's contents when Table runs, not when the table object was created.
        /// </summary>
        private GALVENO.UI.Services.CodeValuesPresenter.HtmlCodeValuesViewModel htmlCodeValuesViewModel;

        /// <summary>
        /// Initializes a new instance of the ConcreteSetupHtmlTable class.
        /// </summary>
        /// <param name="resources">Describes the resource dictionary of HTML table</param>
        /// <param name="htmlCodeValuesViewModel">describe all concreteSetup values.</param>
        public ConcreteSetupHtmlTable(ResourceDictionary resources, GALVENO.UI.Services.CodeValuesPresenter.HtmlCodeValuesViewModel htmlCodeValuesViewModel)
            : base(resources)
        {
            this.htmlCodeValuesViewModel = htmlCodeValuesViewModel;
        }

        /// <summary>
        /// Returns SimpleTable that contains concrete setup values.
        /// </summary>
        /// <returns>simple table</returns>
        public override SimpleTable Table()
        {
            var clauseColumn = new TableColumnDefinition("Clause", "Clause", null, string.Empty, true);

            var nameColumn = new TableColumnDefinition("Name", "Name", null, string.Empty, true);

            var valueColumn = new TableColumnDefinition("Value", "Value", null, string.Empty, true);

            var descriptionColumn = new TableColumnDefinition("Description", "Description", null, string.Empty, true);
            var columns = new List<TableColumnDefinition>();
            columns.Add(clauseColumn);
            columns.Add(nameColumn);
            columns.Add(valueColumn);
            columns.Add(descriptionColumn);

            List<object> loadsStrings = new List<object>();

            // Count is used as the number of slots to read from ItemsConcreteSetupVM by index. A
            // null slot is skipped, so a Count of 5 with two null slots yields three rows.
            for (int i = 0; i < htmlCodeValuesViewModel.Count; i++)
            {
                if (htmlCodeValuesViewModel.ItemsConcreteSetupVM.GetValue(i) != null)
                {
                    loadsStrings.Add(htmlCodeValuesViewModel.ItemsConcreteSetupVM.GetValue(i));
                }
            }

            if (loadsStrings.Count == 0)
            {
                // Null rather than a header-only table is returned when Count is zero or every
                // slot is null.
                return null;
            }

            return new SimpleTable(loadsStrings, columns);
        }
    }
}

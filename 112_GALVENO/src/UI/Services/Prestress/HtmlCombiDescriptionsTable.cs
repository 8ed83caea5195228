/*
 * Builds a report table listing combination descriptions, one row per
 * SectionExtremeCombiDescription, with columns for combination type, name and description. The
 * rows are the description objects themselves, so the column property names must match that
 * class's properties.
 */
namespace GALVENO.UI.Services.Prestress
{
    using System.Collections.Generic;
    using System.Windows;

    using GALVENO.Concrete.SingleCheckProject;
    using GALVENO.Services.Concrete.ServicePoint;
    using GALVENO.UI.Common.HtmlProtocol;
    using GALVENO.UI.Services.Prestress.Properties;


    public class HtmlCombiDescriptionsTable : HtmlTable
    {
        #region Fields

        private readonly IList<SectionExtremeCombiDescription> actResult;
        #endregion Fields

        #region Constructors

        public HtmlCombiDescriptionsTable(IList<SectionExtremeCombiDescription> actResult, ResourceDictionary resources) : base(resources)
        {
            this.actResult = actResult;
        }

        #endregion Constructors

        #region Methods

        public override SimpleTable Table()
        {
            // Each first argument is a property read from the row object: CombiType, CombiName and
            // CombiDescription. The variable names do not follow the headers they carry.
            var nameColumn = new TableColumnDefinition("CombiType", Properties.Resources.CombinationType);
            var referenceNameColumn = new TableColumnDefinition("CombiName", Properties.Resources.Name);
            var referenceTypeColumn = new TableColumnDefinition("CombiDescription", Properties.Resources.Description);
            var columnDefinitions = new List<TableColumnDefinition>{ nameColumn, referenceNameColumn, referenceTypeColumn };
            var viewmodels = new List<object>();
            foreach (SectionExtremeCombiDescription actresult in actResult)
                viewmodels.Add(actresult);
            // With no descriptions the method returns null instead of an empty table.
            if (viewmodels.Count == 0)
                return null;
            return new SimpleTable(viewmodels, columnDefinitions) { UseAlternatingRowBackground = true };
        }
        #endregion Methods
    }
}

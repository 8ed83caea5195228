/*
 * Builds a reduced concrete fibre table that shows only index, coordinates, strain and stress,
 * without limits, utilisation or check result. Its rows come from
 * HtmlTablePresentationOfAllConcreteFibres.GetFibers, so fibre selection by DetailedResultInPoint
 * matches the full table: nothing for None or a null result, at most two fibres for Extreme, and
 * otherwise the selected set. No direction is passed, so no fibre is highlighted. Table() returns
 * null when no fibres are found.
 */
using System.Collections.Generic;
using System.Windows;
using GALVENO.Concrete.SingleCheckProject.Protocol;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Services.Concrete.Global.Presenters.HtmlTables;
using PrideZa.Translation;
using CI.Common.UnitConverters;
using static GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs;

namespace GALVENO.ConcServicePresentation.Presenters
{
    /// <summary>
    /// Presenter for the fibre table without limit columns.
    /// </summary>
    public class HtmlTablePresentationOfAllConcreteFibresNoLimits : HtmlTable
    {
        /// <summary>
        /// Selection mode passed straight to GetFibers.
        /// </summary>
        GALVENO.Concrete.SingleCheckProject.Protocol.DetailedResultInPoint detailedResultInPoint;
        /// <summary>
        /// Fibre results. A null value makes Table() return null.
        /// </summary>
        GALVENO.Services.Concrete.ServicePoint.Results.IExtremeResultsOnCSS extremeResultsOnCSS;

        /// <summary>
        /// Both values are stored unchanged and used only when Table() builds the rows.
        /// </summary>
        public HtmlTablePresentationOfAllConcreteFibresNoLimits(GALVENO.Concrete.SingleCheckProject.Protocol.DetailedResultInPoint detailedResultInPoint,
                                                                GALVENO.Services.Concrete.ServicePoint.Results.IExtremeResultsOnCSS extremeResultsOnCSS,
                                                                ResourceDictionary resources)
            : base(resources)
        {
            this.detailedResultInPoint = detailedResultInPoint;
            this.extremeResultsOnCSS = extremeResultsOnCSS;
        }

        /// <summary>
        /// Create table
        /// </summary>
        public override SimpleTable Table()
        {
            // These five definitions repeat the matching columns of the full fibre table, so
            // captions and converters stay consistent between the two tables.
            TableColumnDefinition Index = new TableColumnDefinition("Index", Resources.DictionaryConcreteResultsString_ConcreteFiber, null, Resources.DictionaryConcreteResultsString_ExplanationConcreteFiber, true);
            TableColumnDefinition Yi = new TableColumnDefinition("Yi", WriteSubscriptValue("y", "i"), new PLConverter(), Resources.DictionaryConcreteResultsString_ExplanationYiCoordination, true);
            TableColumnDefinition Zi = new TableColumnDefinition("Zi", WriteSubscriptValue("z", "i"), new PLConverter(), Resources.DictionaryConcreteResultsString_ExplanationZiCoordination, true);
            TableColumnDefinition Strain = new TableColumnDefinition("Strain", "ε", new StrainConverter(), Resources.DictionaryConcreteResultsString_ExplanationULSEps, true);
            TableColumnDefinition Stress2 = new TableColumnDefinition("Stress", "σ", new StressConverter(), Resources.DictionaryConcreteResultsString_ExplanationSLSStress, true);

            // The row objects are the same view models as in the full table, but only five of
            // their values are shown.
            List<TableColumnDefinition> columnDefinitions = new List<TableColumnDefinition>
            {
                Index,
                Yi,
                Zi,
                Strain,
                Stress2
            };

            List<object> dataForDisplay = new List<object>();
            IList<ConcreteResultCheckPointVM> concreteFibers;
            // The dir argument is omitted, so no row gets a highlighted background.
            var isEmpty = HtmlTablePresentationOfAllConcreteFibres.GetFibers(detailedResultInPoint, extremeResultsOnCSS, out concreteFibers);
            if (!isEmpty)
            {
                foreach (var item in concreteFibers)
                {
                    dataForDisplay.Add(item);
                }
            }

            // Null, rather than an empty table, signals that no fibres exist.
            if (dataForDisplay.Count == 0)
            {
                return null;
            }
            return new SimpleTable(dataForDisplay, columnDefinitions);
        }
    }
}

/*
 * Builds a two-row protocol table of geometric imperfection data for a column, one row for each
 * bending axis. Each row is created from that axis's result data of the given IResColumnForcesSia.
 * Each column is given its header, unit converter and explanation text.
 */
namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.SIA
{
    using CI.Common.UnitConverters;
    using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
    using GALVENO.UI.Common.HtmlProtocol;
    using GALVENO.UI.Common.HtmlProtocol.Helpers;
    using PrideZa.Translation;
    using System.Collections.Generic;
    using System.Windows;

    public class HtmlTableResGeomImperfectionColumnSia : HtmlTable
    {
        /// <summary>
        /// The column force result passed in by the caller, read only when Table() is called.
        /// </summary>
        private IResColumnForcesSia results;

        public HtmlTableResGeomImperfectionColumnSia(IResColumnForcesSia results, ResourceDictionary resources)
            : base(resources)
        {
            this.results = results;
        }

        public override SimpleTable Table()
        {
            // Length, critical length and depth use length converters, while the alpha factors use
            // a coefficient converter. The Axis and m columns have no converter.
            List<TableColumnDefinition> columns = new()
            {
                new TableColumnDefinition("Axis", Resources.DictionaryConcreteResultsString_RecalculationAxis, null, Resources.DictionaryConcreteResultsString_biaxialExplanation),
                new TableColumnDefinition("Length", "l", new GLConverter(), Resources.DictionaryConcreteResultsString_SecondOrderEffectlLExplanation),
                new TableColumnDefinition("Lcr", ProtocolHelpersCs.WriteSubscriptValue("l", "cr"), new GLConverter(), Resources.DictionaryConcreteResultsString_SecondOrderEffectlL0Explanation),
                new TableColumnDefinition("AlphaI", ProtocolHelpersCs.WriteSubscriptValue("α", "i"), new CoeffConverter(), Resources.DictionaryConcreteResultsSiaString_SecondOrderEffectAlphaiExpl),
                new TableColumnDefinition("AlphaIM", ProtocolHelpersCs.WriteSubscriptValue("α", "im"), new CoeffConverter(), Resources.DictionaryConcreteResultsSiaString_SecondOrderEffectAlphaimExpl),
                new TableColumnDefinition("M", "m", null, Resources.DictionaryConcreteResultsSiaString_SecondOrderEffectMExpl),
                new TableColumnDefinition("D", "d", new PLConverter(), Resources.DictionaryConcreteResultsString_ExplanationEffectiveDepth),
            };

            // The y row always comes first and the z row second. Each axis label gets the
            // ProtocolHelpersCs.Perpend suffix.
            List<HtmlTableResGeomImperfectionColumnSiaVM> m_Lst = new()
            {
                new HtmlTableResGeomImperfectionColumnSiaVM(results.ResultDataY) { Axis = $"y{ProtocolHelpersCs.Perpend}"},
                new HtmlTableResGeomImperfectionColumnSiaVM(results.ResultDataZ) { Axis = $"z{ProtocolHelpersCs.Perpend}"},
            };

            return new SimpleTable(m_Lst, columns);
        }
    }
}

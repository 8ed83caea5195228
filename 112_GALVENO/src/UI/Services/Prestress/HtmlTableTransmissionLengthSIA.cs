/*
 * Builds a one-row report table of transmission-length values from an ITransmissionLength object.
 * Table defines six columns whose first arguments name its Fctmt, Gammac, Ap, Sigmap0, Fbdt and
 * Lbd0 values. Each column has a subscripted symbol header, a translated explanation and a
 * converter suited to the quantity. A null object yields no table.
 */
using CI.Common.UnitConverters;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Converters;
using GALVENO.UI.Services.Prestress.Properties;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Windows;

namespace GALVENO.UI.Services.Prestress
{
    public class HtmlTableTransmissionLengthSIA : HtmlTable
    {
        /// <summary>
        /// Kept as passed; it may be null, which Table handles by returning no table.
        /// </summary>
        GALVENO.Services.Prestress.ITransmissionLength transmissionLength;
        public HtmlTableTransmissionLengthSIA(ResourceDictionary resources, GALVENO.Services.Prestress.ITransmissionLength transmissionLength)
        : base(resources)
        {
            this.transmissionLength = transmissionLength;
        }

        public override SimpleTable Table()
        {
            // fctm(t), σp0 and the bond value use StressConverter, γc uses CoeffConverter, Ap uses
            // PLLConverter and lpt uses GLConverter.
            TableColumnDefinition fcmt = new TableColumnDefinition("Fctmt", GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("f", "ctm") + "(t)", new StressConverter(), PrideZa.Translation.Resources.DictionaryTendonDesignerSIA_FctmExpl, true);
            TableColumnDefinition resultGammac = new TableColumnDefinition("Gammac", GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("γ", "c"), new CoeffConverter(), PrideZa.Translation.Resources.DictionaryTendonDesignerSIA_GammacExpl, true);
            TableColumnDefinition resultAp = new TableColumnDefinition("Ap", GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("A","p"), new PLLConverter(), PrideZa.Translation.Resources.DictionaryTendonDesignerSIA_ApExpl, true);
            TableColumnDefinition resultSigmap0 = new TableColumnDefinition("Sigmap0", GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("σ", "p0"), new StressConverter(), PrideZa.Translation.Resources.DictionaryTendonDesignerSIA_Sigmap0Expl, true);

            TableColumnDefinition resultFbdt = new TableColumnDefinition("Fbdt", GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("f", "bpt"), new StressConverter(), PrideZa.Translation.Resources.DictionaryTendonDesignerSIA_FbdtExpl, true);
            TableColumnDefinition resultLbd0 = new TableColumnDefinition("Lbd0", GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("l", "pt"), new GLConverter(), PrideZa.Translation.Resources.DictionaryTendonDesignerSIA_Lbd0Expl, true);

            List<TableColumnDefinition> columns = new List<TableColumnDefinition>();
            columns.Add(fcmt); //0
            columns.Add(resultGammac); //1
            columns.Add(resultAp); //2
            columns.Add(resultSigmap0); //3
            columns.Add(resultFbdt);
            columns.Add(resultLbd0);

            // A null object returns null here, before any row is made; the columns are built
            // either way.
            if (transmissionLength == null) return null;
            // The single row is the transmission-length object itself.
            List<object> table = new List<object>() { transmissionLength };
            if (table.Count == 0) return null;
            return new SimpleTable(table, columns);
        }
    }
}

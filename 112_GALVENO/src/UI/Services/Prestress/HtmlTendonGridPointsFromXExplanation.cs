/*
 * Builds an explanation-only table describing the symbols used in tendon grid point tables: X with
 * subscript B, X with subscript T, "Y, Z" and "Y-, Y+, Z-, Z+", each paired with its translated
 * description.
 */
using CI.Common.UnitConverters;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Windows;

namespace GALVENO.UI.Services.Prestress
{
    public class HtmlTendonGridPointsFromXExplanation : HtmlTable
    {
        public HtmlTendonGridPointsFromXExplanation(ResourceDictionary resources) : base(resources) { }

        /// <summary>
        /// All four columns have an empty key, no converter, OnlyForExplanations set and right
        /// alignment. Null is passed as the row source, so no row data is supplied and only the
        /// column headers and their descriptions are defined.
        /// </summary>
        public override SimpleTable Table() {
            List<TableColumnDefinition> columns = new List<TableColumnDefinition>();
            columns.Add(new TableColumnDefinition("", ProtocolHelpersCs.WriteSubscriptValue("X", "B"), null, PrideZa.Translation.Resources.DictionaryDocTendon_relatedBeginningBeam, true) { OnlyForExplanations = true, HorizontalAlignment = System.Windows.HorizontalAlignment.Right });
            columns.Add(new TableColumnDefinition("", ProtocolHelpersCs.WriteSubscriptValue("X", "T"), null, PrideZa.Translation.Resources.DictionaryDocTendon_relatedBeginningTendon, true) { OnlyForExplanations = true, HorizontalAlignment = System.Windows.HorizontalAlignment.Right });
            columns.Add(new TableColumnDefinition("", "Y, Z", null, PrideZa.Translation.Resources.DictionaryDocTendon_referenceCurve, true) { OnlyForExplanations = true, HorizontalAlignment = System.Windows.HorizontalAlignment.Right });
            columns.Add(new TableColumnDefinition("", "Y-, Y+, Z-, Z+", null, PrideZa.Translation.Resources.DictionaryDocTendon_relatedEdge, true) { OnlyForExplanations = true, HorizontalAlignment = System.Windows.HorizontalAlignment.Right });
            return new SimpleTable(null, columns) { UseAlternatingRowBackground = true };
        }
    }
}

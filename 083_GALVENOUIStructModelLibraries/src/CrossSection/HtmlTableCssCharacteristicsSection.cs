/*
 * Builds a one-row HTML table of section properties from a single cross-section characteristics
 * object.
 */
using CI.Common.UnitConverters;
using GALVENO.UI.Common.HtmlProtocol;
using System.Collections.Generic;

namespace GALVENO.UI.StructModel.Libraries.CrossSection
{
    /// <summary>
    /// Holds one characteristics object and turns it into a table on demand.
    /// </summary>
    public class HtmlTableCssCharacteristicsSection
    {
        private CI.Geometry2D.ICssCharacteristics characteristic;
        public HtmlTableCssCharacteristicsSection(CI.Geometry2D.ICssCharacteristics characteristic)
        {
            this.characteristic = characteristic;
        }
        /// <summary>
        /// Each column pairs a key (A, Sx, Ix, Cgx, Rgx and so on) with a header label and a unit
        /// converter for its value. The labels use y and z subscripts for the keys ending in x and
        /// y: the Sx column is headed S with subscript y, and Rgy is headed i with subscript z. A
        /// new table is built on every call.
        /// </summary>
        public SimpleTable Table()
        {
            List<TableColumnDefinition> columnDefinitions
            = new List<TableColumnDefinition>
            {
                    new TableColumnDefinition("A", "A", new PLLConverter()),
                    new TableColumnDefinition("Sx", GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("S",  "y"), new PLLLConverter()),
                    new TableColumnDefinition("Sy", GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("S",  "z"), new PLLLConverter()),
                    new TableColumnDefinition("Ix", GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("I",  "y"), new PLLLLConverter()),
                    new TableColumnDefinition("Iy", GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("I",  "z"), new PLLLLConverter()),
                    new TableColumnDefinition("Cgx", GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("C", "gy"), new PLConverter()),
                    new TableColumnDefinition("Cgy", GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("C", "gz"), new PLConverter()),
                    new TableColumnDefinition("Rgx", GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("i",  "y"), new PLConverter()),
                    new TableColumnDefinition("Rgy", GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("i",  "z"), new PLConverter())
            };
            SimpleTable table = new SimpleTable(new List<CI.Geometry2D.ICssCharacteristics>() { characteristic }, columnDefinitions);
            
            return table;
        }
    }
}

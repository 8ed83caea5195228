/*
 * Builds a simple table of the internal forces used for one combination's layer check. It lists
 * angle, whether a virtual strut is present, upper and lower membrane forces, design normal force,
 * design moment and design shear. Each column has a localized header, a converter for units or
 * text and an explanation. The rows are taken from the stored result's ForcesForCheck whenever
 * Table() is called.
 */
using System.Collections.Generic;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Common.HtmlProtocol;
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2.Check;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Converters;
using System.Windows;
using PrideZa.Translation;
using Resources = PrideZa.Translation.Resources;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results
{
    public class HtmlTableCheckForcesLayer : HtmlTable
    {
        /// <summary>
        /// Held only to supply rows to Table(). The constructor does not check it for null, so a
        /// null value fails only when the table is built.
        /// </summary>
        private ResSlabDimForcesOneCombi dimForces;
        public HtmlTableCheckForcesLayer(ResSlabDimForcesOneCombi dimForces, ResourceDictionary resources) : base(resources)
        {
            this.dimForces = dimForces;
        }

        public override SimpleTable Table()
        {
            // Force columns use F_LConverter and the moment column uses M_LConverter. The strut
            // column converts a boolean to a name and passes its explanation in the fifth argument
            // with null in the fourth, unlike the others.
            List<TableColumnDefinition> columns = new List<TableColumnDefinition>()
            {
                new TableColumnDefinition("Angle", PrideZa.Translation.Resources.DictionaryConcreteResultsString_angle, new AngleConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_angleExpl),
                new TableColumnDefinition("DirectionConcreteStruct", PrideZa.Translation.Resources.DictionaryConcreteResultsString_virtualStrut, new BoolNameConverter(), null, PrideZa.Translation.Resources.DictionaryConcreteResultsString_strutExpl),
                new TableColumnDefinition("NdUpper", ProtocolHelpersCs.WriteSubscriptValue("n", PrideZa.Translation.Resources.DictionaryConcreteResultsString_upper), new F_LConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_nupper),
                new TableColumnDefinition("NdLower", ProtocolHelpersCs.WriteSubscriptValue("n", PrideZa.Translation.Resources.DictionaryConcreteResultsString_lower), new F_LConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_nlower),
                new TableColumnDefinition("Nd", ProtocolHelpersCs.WriteSubscriptValue("n", "d"), new F_LConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_nd),
                new TableColumnDefinition("Md", ProtocolHelpersCs.WriteSubscriptValue("m", "d"), new M_LConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_md),
                new TableColumnDefinition("Vd", ProtocolHelpersCs.WriteSubscriptValue("v", "d"), new F_LConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_vd)
            };
            // A new column list and table are built on every call, so changes to ForcesForCheck
            // show up the next time Table() runs.
            return new SimpleTable(dimForces.ForcesForCheck, columns);
        }
    }
}

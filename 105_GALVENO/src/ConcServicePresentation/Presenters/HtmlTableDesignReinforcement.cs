/*
 * Builds a one-row report table of design reinforcement for one combination: axial force N,
 * bending moment My and the two reinforcement values As1 and As2. If the result's section
 * nonconformity has reached Misinformation or Error severity, Table() returns null, so no table is
 * produced from an unusable result. Otherwise the stored result object itself is the only row.
 */
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.NonConformity;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Services.Concrete.Global.Presenters.HtmlTables;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using System.Collections.Generic;
using System.Windows;
using PrideZa.Translation;
using CI.Common.UnitConverters;
using static GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs;

namespace GALVENO.ConcServicePresentation.Presenters
{
    /// <summary>
    /// Table presenter for one design reinforcement result, using captions from the resource
    /// dictionary.
    /// </summary>
    public class HtmlTableDesignReinforcement : HtmlTable
    {
        /// <summary>
        /// Result
        /// </summary>
        private readonly ResDesignReinforcementOneCombi resDesignReinforcementOneCombi;

        /// <summary>
        /// Constructor
        /// </summary>
        public HtmlTableDesignReinforcement(ResDesignReinforcementOneCombi resDesignReinforcementOneCombi, ResourceDictionary resources) :
            base(resources)
        {
            // The result is kept as given and read each time Table() runs.
            this.resDesignReinforcementOneCombi = resDesignReinforcementOneCombi;
        }

        /// <summary>
        /// Create table
        /// </summary>
        public override SimpleTable Table()
        {
            // Only these two severities suppress the table. Any other extreme severity still
            // produces a row.
            if (resDesignReinforcementOneCombi.NonConformityInSection.ExtremeSeverity == NonConformitySeverity.Misinformation
                || resDesignReinforcementOneCombi.NonConformityInSection.ExtremeSeverity == NonConformitySeverity.Error)
            {
                return null;
            }

            // The N and My keys are dotted ("Fd.N", "Fd.My"), while As1 and As2 use plain keys.
            TableColumnDefinition N = new TableColumnDefinition("Fd.N", "N", new ForceConverter(), Resources.DictionaryConcreteResultsString_ConcreteForceNExplanation, true);
            TableColumnDefinition My = new TableColumnDefinition("Fd.My", WriteSubscriptValue("M", "y"), new BendMomentConverter(), Resources.DictionaryConcreteResultsString_ConcreteForceMyExplanation, true);
            // As1 and As2 pass an empty string where the other columns pass an explanation text.
            TableColumnDefinition As1 = new TableColumnDefinition("As1", WriteSubscriptValue("A", "s1"), new PLLConverter(), string.Empty, true);
            TableColumnDefinition As2 = new TableColumnDefinition("As2", WriteSubscriptValue("A", "s2"), new PLLConverter(), string.Empty, true);

            // Only the N and My columns receive a converter parameter, the strings "N" and "My".
            // As1 and As2 keep whatever default the column definition has.
            N.ConverterParameter = "N";
            My.ConverterParameter = "My";


            List<TableColumnDefinition> columnDefinitions = new List<TableColumnDefinition>
            {
                N, My, As1, As2
            };

            // The row is the result object itself, not a wrapper view model.
            List<object> dataForDisplay = new List<object>
            {
                resDesignReinforcementOneCombi
            };

            if (dataForDisplay.Count == 0)
            {
                return null;
            }
            return new SimpleTable(dataForDisplay, columnDefinitions);
        }
    }
}

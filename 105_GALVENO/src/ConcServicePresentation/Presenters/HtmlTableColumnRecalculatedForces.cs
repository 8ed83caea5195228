/*
 * Builds a report table of the recalculated design forces and moments from a second-order effect
 * result. Table() defines six columns with unit converters and explanation texts, then adds two
 * rows built from the BiaxialBending part of the stored result. When that part is absent there are
 * no rows, and Table() returns null instead of an empty table.
 */
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Services.Concrete.Global.Presenters.HtmlTables;
using System.Collections.Generic;
using System.Windows;
using PrideZa.Translation;
using CI.Common.UnitConverters;
using static GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs;

namespace GALVENO.ConcServicePresentation.Presenters
{
    /// <summary>
    /// Table presenter for a single second-order effect result, using the resource dictionary
    /// passed to the base class for its captions.
    /// </summary>
    public class HtmlTableColumnRecalculatedForces : HtmlTable
    {
        /// <summary>
        /// Result read on every call to Table(). It is set once in the constructor and never
        /// reassigned.
        /// </summary>
        IResSecondOrderEffectEc2 resSecondOrderEffectEc2;

        public HtmlTableColumnRecalculatedForces(IResSecondOrderEffectEc2 resSecondOrderEffectEc2, ResourceDictionary resources)
            : base(resources)
        {
            this.resSecondOrderEffectEc2 = resSecondOrderEffectEc2;
        }

        /// <summary>
        /// Create table
        /// </summary>
        public override SimpleTable Table()
        {
            // The Direction column has no converter, so its value is shown as given. The others
            // use force or moment converters, and their subscripts mark the value as covering both
            // the y and z axes.
            TableColumnDefinition direction = new TableColumnDefinition("Direction", Resources.DictionaryConcreteResultsString_RecalculationAxis, null);
            TableColumnDefinition Ned = new TableColumnDefinition("Ned", WriteSubscriptValue("N", "Ed"), new ForceConverter(), Resources.DictionaryConcreteResultsString_RecalculationNedExplanation, true);
            TableColumnDefinition Med = new TableColumnDefinition("Med", WriteSubscriptValue("M", "Ed,y/z"), new BendMomentConverter(), Resources.DictionaryConcreteResultsString_RecalculationMedExplanation, true);
            TableColumnDefinition Medo = new TableColumnDefinition("Med1", WriteSubscriptValue("M", "0,y/z"), new BendMomentConverter(), Resources.DictionaryConcreteResultsString_RecalculationM0Explanation, true);
            TableColumnDefinition Mos = new TableColumnDefinition("M0ed", WriteSubscriptValue("M", "0Ed,y/z"), new BendMomentConverter(), Resources.DictionaryConcreteResultsString_RecalculationM0edExplanation, true);
            TableColumnDefinition M2 = new TableColumnDefinition("M2", WriteSubscriptValue("M", "2,y/z"), new BendMomentConverter(), Resources.DictionaryConcreteResultsString_RecalculationM2Explanation, true);


            // The order of this list sets the order of columns in the output.
            List<TableColumnDefinition> columnDefinitions = new List<TableColumnDefinition>
            {
                direction, Ned, Med, Medo, Mos, M2
            };

            List<object> dataForDisplay = new List<object>();
            // Both rows come from BiaxialBending, so when it is null no rows are added at all.
            if (resSecondOrderEffectEc2.BiaxialBending != null)
            {
                // The two rows share the same BiaxialBending object and differ only in the index
                // argument, 0 or 1.
                dataForDisplay.Add(new RecalculatedForcesVM(resSecondOrderEffectEc2.BiaxialBending, 0));
                dataForDisplay.Add(new RecalculatedForcesVM(resSecondOrderEffectEc2.BiaxialBending, 1));
            }

            // Callers must expect null rather than an empty table when nothing is available.
            if (dataForDisplay.Count == 0)
            {
                return null;
            }
            return new SimpleTable(dataForDisplay, columnDefinitions);
        }
    }
}

/*
 * Builds a report table of nominal curvature values for a column, with one row for the y axis and
 * one for the z axis. Table takes the per-axis results from the stored column forces result and
 * wraps each one in a row view model. That view model copies the values, or fills them with NaN
 * when the axis result is null. The rows are then paired with column definitions, each of which
 * formats its value through its own unit converter.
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

    /// <summary>
    /// One row of nominal curvature data for a single axis; a null result gives NaN in every cell.
    /// </summary>
    internal class HtmlTableResSecondOrderColumnSiaVM
    {
        internal HtmlTableResSecondOrderColumnSiaVM(IResNominalCurvatureSia result)
        {
            if (result != null)
            {
                // Values are copied raw, with no unit conversion; formatting happens only through
                // the converters given to the columns in Table.
                Curvature = result.Curvature;
                Lcr = result.Lcr;
                C = result.C;
                EpsSd = result.EpsSd;
                EpsSd_ = result.EpsSd_;
                D = result.D;
                D_ = result.D_;
                Kc = result.Kc;
            }
            else
            {
                Curvature = double.NaN;
                Lcr = double.NaN;
                C = double.NaN;
                EpsSd = double.NaN;
                EpsSd_ = double.NaN;
                D = double.NaN;
                D_ = double.NaN;
                Kc = double.NaN;
            }
        }

        /// <summary>
        /// The constructor leaves Axis unset; the caller fills it through an object initializer
        /// when it builds each row.
        /// </summary>
        internal string Axis { get; set; }

        internal double Curvature { get; set; }

        internal double Lcr { get; set; }

        internal double C { get; set; }

        internal double EpsSd { get; set; }

        internal double EpsSd_ { get; set; }

        internal double D { get; set; }

        internal double D_ { get; set; }

        internal double Kc { get; set; }
    }

    /// <summary>
    /// Report table of the second-order nominal curvature values for a column, one row per axis.
    /// </summary>
    public class HtmlTableResSecondOrderColumnSia : HtmlTable
    {
        /// <summary>
        /// The whole column result is kept, and Table picks ResultDataY and ResultDataZ from it on
        /// each call, so every call builds new rows from its current contents.
        /// </summary>
        private IResColumnForcesSia results;

        public HtmlTableResSecondOrderColumnSia(IResColumnForcesSia results, ResourceDictionary resources)
            : base(resources)
        {
            this.results = results;
        }

        public override SimpleTable Table()
        {
            // Each column's first argument equals a row view model property name, for example
            // Curvature, Lcr or Kc; the primed values EpsSd_ and D_ carry a trailing underscore in
            // the name and a prime in the header.
            List<TableColumnDefinition> columns = new()
            {
                new TableColumnDefinition("Axis", Resources.DictionaryConcreteResultsString_RecalculationAxis, null, Resources.DictionaryConcreteResultsString_biaxialExplanation),
                new TableColumnDefinition("Curvature", ProtocolHelpersCs.WriteSubscriptValue("χ", "d"), new CurvatureConverter(), Resources.DictionaryConcreteResultsSiaString_SecondOrderEffectlRotationExpl),
                new TableColumnDefinition("Lcr", ProtocolHelpersCs.WriteSubscriptValue("l", "cr"), new GLConverter(), Resources.DictionaryConcreteResultsString_SecondOrderEffectlL0Explanation),
                new TableColumnDefinition("C", "c", new CoeffConverter(), Resources.DictionaryConcreteResultsSiaString_SecondOrderEffectCExpl),
                new TableColumnDefinition("EpsSd", ProtocolHelpersCs.WriteSubscriptValue("ε", "sd"), new StrainConverter(), Resources.DictionaryConcreteResultsSiaString_SecondOrderEffectlEpsSdExpl),
                new TableColumnDefinition("EpsSd_", ProtocolHelpersCs.WriteSubscriptValue("ε'", "sd"), new StrainConverter(), Resources.DictionaryConcreteResultsSiaString_SecondOrderEffectlEpsSd_Expl),
                new TableColumnDefinition("D", "d", new PLConverter(), Resources.DictionaryConcreteResultsString_ExplanationEffectiveDepth),
                new TableColumnDefinition("D_", "d'", new PLConverter(), Resources.DictionaryConcreteResultsSiaString_SecondOrderEffectlD_Expl),
                new TableColumnDefinition("Kc", "kc", new CoeffConverter(), Resources.DictionaryConcreteResultsSiaString_ShearKcExplanation),
            };

            // ResultDataY and ResultDataZ may be null; the row view model then shows NaN values.
            List<HtmlTableResSecondOrderColumnSiaVM> m_Lst = new()
            {
                new HtmlTableResSecondOrderColumnSiaVM(results.ResultDataY) { Axis = $"y{ProtocolHelpersCs.Perpend}"},
                new HtmlTableResSecondOrderColumnSiaVM(results.ResultDataZ) { Axis = $"z{ProtocolHelpersCs.Perpend}", Kc = double.NaN},
            };

            // Rows are in y then z order. The z row's Kc comes from its object initializer, which
            // runs after the constructor, so that cell holds NaN even when ResultDataZ supplies a
            // Kc.
            return new SimpleTable(m_Lst, columns);
        }
    }
}

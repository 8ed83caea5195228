/*
 * Builds the protocol table of reinforcement bar results at one check point, or returns null when
 * there is nothing to list. Table defines nine columns, then asks GetBars for the row objects.
 * GetBars returns true as a failure flag whenever it yields no bars, so Table adds rows only on
 * false. The detail level passed to the constructor decides the rows: no bars at all, only the
 * component held in ResultComponentWithEpsr, or every reinforcement component whose bar has a
 * defined check value.
 */
using CI.Common;
using CI.Common.UnitConverters;
using GALVENO.Concrete.Results;
using GALVENO.Concrete.Results.Ec2;
using GALVENO.Concrete.SingleCheckProject.Protocol;
using CI.Math.Materials.Concrete.Ec2;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using PrideZa.Translation;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public class HtmlTablePresentationOfAllReinforcementBars : HtmlTable
    {
        /// <summary>
        /// Decides which bars GetBars lists. It is set once in the constructor and only compared
        /// against NotShow and ShowExtremes; every other value falls through to the full listing.
        /// </summary>
        private DetailedResultInPoint detailedResultInPoint;
        private IExtremeResultsOnCSS extremeResultsOnCSS;

        public HtmlTablePresentationOfAllReinforcementBars(DetailedResultInPoint detailedResultInPoint, IExtremeResultsOnCSS extremeResultsOnCSS, ResourceDictionary resources) : base(resources)
        {
            this.detailedResultInPoint = detailedResultInPoint;
            this.extremeResultsOnCSS = extremeResultsOnCSS;
        }

        public override SimpleTable Table()
        {
            // The first argument of each column matches the name of a property on
            // ReinforcementResultCheckPointVM, which is the row type added below. These are Index,
            // Yi, Zi, Strain, LimStrain, Stress, LimStress, CheckValue and Result.
            var cnIndex = new TableColumnDefinition("Index", Resources.DictionaryConcreteResultsString_ConcreteReinforcementBar, null, null, Resources.DictionaryConcreteResultsString_ExplanationConcreteReinforcementBar);
            cnIndex.ConverterParameter = "ReinfBar";
            var cnYi = new TableColumnDefinition("Yi", ProtocolHelpersCs.WriteSubscriptValue("y", "i"), new PLConverter(), Resources.DictionaryConcreteResultsString_ExplanationYiCoordination, true);
            var cnZi = new TableColumnDefinition("Zi", ProtocolHelpersCs.WriteSubscriptValue("z", "i"), new PLConverter(), Resources.DictionaryConcreteResultsString_ExplanationZiCoordination, true);
            var cnEps = new TableColumnDefinition("Strain", "ε", new StrainConverter(), Resources.DictionaryConcreteResultsString_ExplanationULSEps, true);
            var cnEpsLim = new TableColumnDefinition("LimStrain", ProtocolHelpersCs.WriteSubscriptValue("ε", "lim"), new StrainConverter(), Resources.DictionaryConcreteResultsString_ExplanationEpsLim, true);
            var cnSigma = new TableColumnDefinition("Stress", "σ", new StressConverter(), Resources.DictionaryConcreteResultsString_ExplanationSLSStress, true);
            var cnSigmaLim = new TableColumnDefinition("LimStress", ProtocolHelpersCs.WriteSubscriptValue("σ", "lim"), new StressConverter(), Resources.DictionaryConcreteResultsString_ExplanationSLSStressLim, true);
            var cnCheckValue = new TableColumnDefinition("CheckValue", Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation, true);
            var cnResult = new TableColumnDefinition("Result", Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);

            // The columns appear in the order they are added: index, the two coordinates, strain
            // and its limit, stress and its limit, check value, and result.
            List<TableColumnDefinition> cns = new List<TableColumnDefinition>();
            cns.Add(cnIndex);
            cns.Add(cnYi);
            cns.Add(cnZi);
            cns.Add(cnEps);
            cns.Add(cnEpsLim);
            cns.Add(cnSigma);
            cns.Add(cnSigmaLim);
            cns.Add(cnCheckValue);
            cns.Add(cnResult);
            // Rows are held as plain objects because SimpleTable receives them as a List<object>.
            List<object> rows = new List<object>();

            IList<ReinforcementResultCheckPointVM> reinforcementBars;
            // GetBars returns true when it has no bars to offer, so the negation means the list
            // holds at least one bar.
            if (!GetBars(extremeResultsOnCSS, out reinforcementBars))
            {
                foreach (ReinforcementResultCheckPointVM reinforcementBar in reinforcementBars)
                {
                    rows.Add(reinforcementBar);
                }
            }

            // No rows means GetBars failed. The result is then null rather than an empty table, so
            // callers of Table must handle null.
            if (rows.Count == 0)
            {
                return null;
            }
            return new SimpleTable(rows, cns);
        }

        /// <summary>
        /// Assigns an empty list up front so the out parameter is set on every early return. It
        /// returns true when extremes is null, when the detail level is NotShow, or when the
        /// resulting list is empty. It returns false only when at least one bar was collected.
        /// </summary>
        private bool GetBars(IExtremeResultsOnCSS extremes, out IList<ReinforcementResultCheckPointVM> reinforcementBars)
        {
            reinforcementBars = new List<ReinforcementResultCheckPointVM>();
            bool fail = false;
            if (extremes == null)
            {
                return true; //because I do not know
            }

            if (detailedResultInPoint == DetailedResultInPoint.NotShow)
            {
                return true;
            }
            else if (detailedResultInPoint == DetailedResultInPoint.ShowExtremes)
            {
                reinforcementBars = new List<ReinforcementResultCheckPointVM>();
                // When Epsr is null nothing is added, the list stays empty and the method reports
                // failure.
                if (extremes.Epsr != null)
                {
                    reinforcementBars.Add(new ReinforcementResultCheckPointVM(extremes.ResultComponentWithEpsr));
                }
            }
            else
            {

                // OfType skips components of other types, and bars whose CheckValue is NaN are
                // dropped. For example, with two reinforcement components whose check values are
                // 0.8 and NaN, only the first becomes a row.
                reinforcementBars = (from bb in extremes.ComponentResults.OfType<IResultReinforcementComponent>().Where(bb => !Double.IsNaN(bb.Bar.CheckValue))
                                     select new ReinforcementResultCheckPointVM(bb)).ToList();
            }

            if (reinforcementBars != null)
            {
                // An empty list counts as failure, which makes Table return null instead of a
                // table with headers only.
                if (reinforcementBars.Count == 0)
                {
                    fail = true;
                }
            }
            else
            {
                fail = true;
            }
            return fail;
        }
    }
}

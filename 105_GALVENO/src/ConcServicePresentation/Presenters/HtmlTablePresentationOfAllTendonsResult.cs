/*
 * Builds the protocol table of tendon results at one check point, or returns null when there is
 * nothing to list. Table defines nine columns and fills the rows from GetTendons. GetTendons
 * returns true as a failure flag whenever no tendons result, so rows are added only on false. The
 * detail level set at construction selects the rows: no tendons, only the component held in
 * ResultComponentWithEpstt, or every tendon component in the results.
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
    public class HtmlTablePresentationOfAllTendonsResult : HtmlTable
    {
        /// <summary>
        /// Decides which tendons GetTendons lists. Table passes it to GetTendons as an argument,
        /// whose parameter of the same name hides this field inside that method.
        /// </summary>
        private DetailedResultInPoint detailedResultInPoint;
        private IExtremeResultsOnCSS extremeResultsOnCSS;

        public HtmlTablePresentationOfAllTendonsResult(DetailedResultInPoint detailedResultInPoint, IExtremeResultsOnCSS extremeResultsOnCSS, ResourceDictionary resources) : base(resources)
        {
            this.detailedResultInPoint = detailedResultInPoint;
            this.extremeResultsOnCSS = extremeResultsOnCSS;
        }

        public override SimpleTable Table()
        {
            // Uses the same nine column keys and converters as the reinforcement bar table. The
            // index column is labelled and explained as a tendon, and its converter parameter is
            // "Tendon" instead of "ReinfBar".
            var cnIndex = new TableColumnDefinition("Index", Resources.DictionaryConcreteResultsString_ConcreteTendon, null, null, Resources.DictionaryConcreteResultsString_ExplanationConcreteTendon);
            cnIndex.ConverterParameter = "Tendon";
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
            List<object> rows = new List<object>();

            IList<TendonResultCheckPointVM> tendons;
            // A false return means at least one tendon was collected. Each tendon view model
            // becomes one row.
            if (!GetTendons(detailedResultInPoint, extremeResultsOnCSS, out tendons))
            {
                foreach (TendonResultCheckPointVM tendonResult in tendons)
                {
                    rows.Add(tendonResult);
                }
            }

            // GetTendons reports failure on every empty outcome, so an empty table is never built;
            // the result is null instead.
            if (rows.Count == 0)
            {
                return null;
            }
            return new SimpleTable(rows, cns);
        }
        /// <summary>
        /// Returns true when extremes is null, when the detail level is NotShow, or when the
        /// resulting list is empty, and false otherwise. The out list is assigned before any check,
        /// so the caller always receives a non-null list, possibly empty.
        /// </summary>
        private bool GetTendons(DetailedResultInPoint detailedResultInPoint, IExtremeResultsOnCSS extremes, out IList<TendonResultCheckPointVM> tendons)
        {
            tendons = new List<TendonResultCheckPointVM>();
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
                // The single extreme tendon is added to the list created above only when Epstt is
                // non-null. Otherwise the list stays empty and the method reports failure.
                if (extremes.Epstt != null)
                {
                    tendons.Add(new TendonResultCheckPointVM(extremes.ResultComponentWithEpstt));
                }
            }
            else
            {
                // Unlike the reinforcement bar listing, there is no NaN filter on check values.
                // Every tendon component in ComponentResults becomes a row, whatever its check
                // value.
                tendons = (from tt in extremes.ComponentResults.OfType<IResultTendonComponent>()
                           select new TendonResultCheckPointVM(tt)).ToList();
            }
            if (tendons != null)
            {
                // An empty list is failure. A section with no tendon components therefore produces
                // no table.
                if (tendons.Count == 0)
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

/*
 * Builds a tendon table at one check point whose columns show coordinates, three strain values and
 * a distance, without any limit, check value or result column. Table defines seven columns and
 * fills them from GetTendons. GetTendons follows the same rules as in the tendon result table: it
 * returns true as a failure flag on null extremes, on NotShow, or on an empty list, in which case
 * Table returns null. The constructor also stores a plane deformation, which is not read by any
 * member shown in this class.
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
    public class HtmlTablePresentationOfAllTendonsResultNoLimits : HtmlTable
    {
        private DetailedResultInPoint detailedResultInPoint;
        private IExtremeResultsOnCSS extremeResultsOnCSS;
        private PlaneDeformation planeDeformation;

        /// <summary>
        /// Stores the detail level, extreme results and plane deformation, and hands the resource
        /// dictionary to the HtmlTable base.
        /// </summary>
        public HtmlTablePresentationOfAllTendonsResultNoLimits(DetailedResultInPoint detailedResultInPoint, IExtremeResultsOnCSS extremeResultsOnCSS, PlaneDeformation planeDeformation, ResourceDictionary resources) : base(resources)
        {
            this.detailedResultInPoint = detailedResultInPoint;
            this.extremeResultsOnCSS = extremeResultsOnCSS;
            this.planeDeformation = planeDeformation;
        }

        public override SimpleTable Table()
        {
            // The index and coordinate columns match the tendon result table, including the
            // "Tendon" converter parameter on the index column.
            var cnIndex = new TableColumnDefinition("Index", Resources.DictionaryConcreteResultsString_ConcreteTendon, null, null, Resources.DictionaryConcreteResultsString_ExplanationConcreteTendon);
            cnIndex.ConverterParameter = "Tendon";
            var cnYi = new TableColumnDefinition("Yi", ProtocolHelpersCs.WriteSubscriptValue("y", "i"), new PLConverter(), Resources.DictionaryConcreteResultsString_ExplanationYiCoordination, true);
            var cnZi = new TableColumnDefinition("Zi", ProtocolHelpersCs.WriteSubscriptValue("z", "i"), new PLConverter(), Resources.DictionaryConcreteResultsString_ExplanationZiCoordination, true);
            // The three strain columns and Dist use the shorter constructor, with no explanation
            // text and no trailing flag, unlike the coordinate columns above.
            var cnEpscIni = new TableColumnDefinition("EpscIni", ProtocolHelpersCs.WriteSubscriptValue("ε", "ini"), new StrainConverter());
            var cnEpscAdd = new TableColumnDefinition("EpscAdd", ProtocolHelpersCs.WriteSubscriptValue("ε", "add"), new StrainConverter());
            var cnEpscTot = new TableColumnDefinition("EpscTot", ProtocolHelpersCs.WriteSubscriptValue("ε", "tot"), new StrainConverter());
            var cnDist = new TableColumnDefinition("Dist", "dist", new PLConverter());

            // The columns appear in the order they are added: index, coordinates, the initial,
            // additional and total strain, then the distance.
            List<TableColumnDefinition> cns = new List<TableColumnDefinition>();
            cns.Add(cnIndex);
            cns.Add(cnYi);
            cns.Add(cnZi);
            cns.Add(cnEpscIni);
            cns.Add(cnEpscAdd);
            cns.Add(cnEpscTot);
            cns.Add(cnDist);
            List<object> rows = new List<object>();

            IList<TendonResultCheckPointVM> tendons;
            // Rows are added only when GetTendons returns false, which means at least one tendon
            // was found.
            if (!GetTendons(detailedResultInPoint, extremeResultsOnCSS, out tendons))
            {
                foreach (TendonResultCheckPointVM tendonResult in tendons)
                {
                    rows.Add(tendonResult);
                }
            }

            // An empty row list gives null, so callers must check for a missing table.
            if (rows.Count == 0)
            {
                return null;
            }
            return new SimpleTable(rows, cns);
        }

        /// <summary>
        /// The detail-level parameter hides the field of the same name, and Table passes the field
        /// in. The method assigns an empty list first so that every early return leaves a non-null
        /// out list.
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
                // With ShowExtremes, at most one tendon is listed: the component in
                // ResultComponentWithEpstt, and only when Epstt is non-null.
                if (extremes.Epstt != null)
                {
                    tendons.Add(new TendonResultCheckPointVM(extremes.ResultComponentWithEpstt));
                }
            }
            else
            {

                // Every other detail level lists all tendon components in ComponentResults, with
                // no filtering on their values.
                tendons = (from tt in extremes.ComponentResults.OfType<IResultTendonComponent>()
                           select new TendonResultCheckPointVM(tt)).ToList();
            }
            if (tendons != null)
            {
                // An empty result is failure, so Table returns null.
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

/*
 * Builds a report table of concrete fibres in a cross-section: coordinates, strain and its limit,
 * stress and its limit, utilisation and check result for each fibre. Table() fills its rows from
 * the static GetFibers method, which other presenters also call. GetFibers selects fibres by the
 * DetailedResultInPoint mode and can optionally highlight two fibres chosen from a direction. A
 * table is returned only when at least one fibre is found; otherwise Table() returns null.
 */
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Services.Concrete.Global.Presenters.HtmlTables;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using PrideZa.Translation;
using GALVENO.Concrete.SingleCheckProject.Protocol;
using CI.Geometry2D;
using GALVENO.Concrete.Results;
using CI.Common.UnitConverters;
using static GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs;

namespace GALVENO.ConcServicePresentation.Presenters
{
    /// <summary>
    /// Presenter for the full fibre table with limit values, utilisation and check result columns.
    /// </summary>
    public class HtmlTablePresentationOfAllConcreteFibres : HtmlTable
    {
        /// <summary>
        /// Chooses which fibres GetFibers returns: none, only the extreme ones, or the selected
        /// set.
        /// </summary>
        GALVENO.Concrete.SingleCheckProject.Protocol.DetailedResultInPoint detailedResultInPoint;
        /// <summary>
        /// Source of fibre results. When it is null, the table is always null.
        /// </summary>
        GALVENO.Services.Concrete.ServicePoint.Results.IExtremeResultsOnCSS extremeResultsOnCSS;

        public HtmlTablePresentationOfAllConcreteFibres(GALVENO.Concrete.SingleCheckProject.Protocol.DetailedResultInPoint detailedResultInPoint,
                                                        GALVENO.Services.Concrete.ServicePoint.Results.IExtremeResultsOnCSS extremeResultsOnCSS,
                                                        ResourceDictionary resources)
            : base(resources)
        {
            this.detailedResultInPoint = detailedResultInPoint;
            this.extremeResultsOnCSS = extremeResultsOnCSS;
        }

        /// <summary>
        /// Create table
        /// </summary>
        public override SimpleTable Table()
        {
            TableColumnDefinition Index = new TableColumnDefinition("Index", Resources.DictionaryConcreteResultsString_ConcreteFiber, null, Resources.DictionaryConcreteResultsString_ExplanationConcreteFiber, true);
            TableColumnDefinition Yi = new TableColumnDefinition("Yi", WriteSubscriptValue("y", "i"), new PLConverter(), Resources.DictionaryConcreteResultsString_ExplanationYiCoordination, true);
            TableColumnDefinition Zi = new TableColumnDefinition("Zi", WriteSubscriptValue("z", "i"), new PLConverter(), Resources.DictionaryConcreteResultsString_ExplanationZiCoordination, true);
            TableColumnDefinition Strain = new TableColumnDefinition("Strain", "ε", new StrainConverter(), Resources.DictionaryConcreteResultsString_ExplanationULSEps, true);
            TableColumnDefinition CssStrain = new TableColumnDefinition("LimStrain", WriteSubscriptValue("ε", "lim"), new StrainConverter(), Resources.DictionaryConcreteResultsString_ExplanationEpsLim, true);
            TableColumnDefinition Stress2 = new TableColumnDefinition("Stress", "σ", new StressConverter(), Resources.DictionaryConcreteResultsString_ExplanationSLSStress, true);
            TableColumnDefinition cl2 = new TableColumnDefinition("LimStress", WriteSubscriptValue("σ", "lim"), new StressConverter(), Resources.DictionaryConcreteResultsString_ExplanationSLSStressLim, true);
            TableColumnDefinition cl4 = new TableColumnDefinition("CheckValue", Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation, true);

            // Unlike the other columns, Result passes null in the fourth position and the
            // explanation text in the fifth.
            TableColumnDefinition Result = new TableColumnDefinition("Result", Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);

            // Nine columns, shown in the order listed here.
            List<TableColumnDefinition> columnDefinitions = new List<TableColumnDefinition>
            {
                Index,
                Yi,
                Zi,
                Strain,
                CssStrain,
                Stress2,
                cl2,
                cl4,
                Result
            };

            List<object> dataForDisplay = new List<object>();
            IList<ConcreteResultCheckPointVM> concreteFibers;
            // GetFibers reports emptiness as its return value, so true means there is nothing to
            // show.
            var isEmpty = GetFibers(detailedResultInPoint, extremeResultsOnCSS, out concreteFibers);
            if (!isEmpty)
            {
                foreach (var item in concreteFibers)
                {
                    dataForDisplay.Add(item);
                }
            }

            if (dataForDisplay.Count == 0)
            {
                return null;
            }
            return new SimpleTable(dataForDisplay, columnDefinitions);
        }

        /// <summary>
        /// Returns true when there are no fibres to show and fills concreteFibers with view models.
        /// The optional dir marks up to two fibres, those matching Eps1 and Eps2 for the value
        /// derived from dir, by calling SetBackGround on them.
        /// </summary>
        public static bool GetFibers(GALVENO.Concrete.SingleCheckProject.Protocol.DetailedResultInPoint detailedResultInPoint, GALVENO.Services.Concrete.ServicePoint.Results.IExtremeResultsOnCSS extremeResultsOnCSS, out IList<ConcreteResultCheckPointVM> concreteFibers, IdaComPoint2D? dir = null)
        {
            // Assigned before any early return, so callers always get a non-null list, even when
            // the method returns true.
            concreteFibers = new List<ConcreteResultCheckPointVM>();
            bool isEmpty = false;
            // A null results object or the None mode both return true at once, skipping fibre
            // selection and highlighting.
            if (extremeResultsOnCSS == null)
            {
                isEmpty = true;
                return isEmpty;
            }

            if (detailedResultInPoint == GALVENO.Concrete.SingleCheckProject.Protocol.DetailedResultInPoint.None)
            {
                isEmpty = true;
                return isEmpty;
            }
            // Extreme mode yields at most two fibres. Epscc is added whenever it is present, and
            // Epsct is added only when its stress is not zero within 1e-9. For example, a stress
            // of 5e-10 drops Epsct, while 2e-9 keeps it.
            if (detailedResultInPoint == GALVENO.Concrete.SingleCheckProject.Protocol.DetailedResultInPoint.Extreme)
            {
                concreteFibers = new List<ConcreteResultCheckPointVM>();
                if (extremeResultsOnCSS.Epscc != null)
                {
                    concreteFibers.Add(new ConcreteResultCheckPointVM(extremeResultsOnCSS.Epscc));
                }

                if (extremeResultsOnCSS.Epsct != null && !extremeResultsOnCSS.Epsct.Stress.IsZero(1e-9))
                {
                    concreteFibers.Add(new ConcreteResultCheckPointVM(extremeResultsOnCSS.Epsct));
                }
            }
            else
            {
                // In every mode other than None and Extreme, each point returned by SelectedEps
                // becomes one view model, in the same order.
                concreteFibers = extremeResultsOnCSS.SelectedEps<IResultPolygonComponent>().Select(mm => new ConcreteResultCheckPointVM(mm)).ToList();
            }

            if (dir != null)
            {
                // Eps1 and Eps2 are looked up with the result of applying ! to dir, not with dir
                // itself.
                IdaComPoint2D normal = !dir.Value;
                IResultCheckPoint eps1 = extremeResultsOnCSS.Eps1(normal);
                IResultCheckPoint eps2 = extremeResultsOnCSS.Eps2(normal);
                // Matching uses == against each view model's ResultCheckPoint, and only the first
                // match is highlighted. A point not among the listed fibres, such as Epsct dropped
                // in Extreme mode, gets no highlight.
                var cs3 = concreteFibers.Where(cf => cf.ResultCheckPoint == eps1).FirstOrDefault();
                if (cs3 != null)
                {
                    cs3.SetBackGround();
                }
                cs3 = concreteFibers.Where(cf => cf.ResultCheckPoint == eps2).FirstOrDefault();
                if (cs3 != null)
                {
                    cs3.SetBackGround();
                }
            }

            if (concreteFibers != null)
            {
                // An empty selection, for example SelectedEps returning nothing, is reported as
                // empty so that the table is skipped.
                if (concreteFibers.Count == 0)
                {
                    isEmpty = true;
                }
            }
            else
            {
                isEmpty = true;
            }

            return isEmpty;
        }
    }
}

/*
 * Writes the long-term losses chapter: the heading, a summary table, the creep and shrinkage
 * blocks, and the nonconformity table. The standalone chapter merges the concrete-results string
 * dictionary on each data-context change and calls the static Body with its own result, while the
 * action-stages chapter calls Body directly. When the result's most severe nonconformity is a
 * missing limit value, Body writes only the heading and, if requested, a nonconformity table
 * reduced to the missing-limit entries, then stops.
 */
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using PrideZa.Translation;
using System;
using System.Linq;
using System.Windows;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.SIA
{
    public class ChapterLongTermLossesSIA : HtmlProtocolChapter
    {
        public ChapterLongTermLossesSIA() : base()
        {
            DataContextChanged += OnDataContextChanged;
        }

        private static void OnDataContextChanged(object sender,
                DependencyPropertyChangedEventArgs e)
        {
            (sender as ChapterLongTermLossesSIA).SetItemsSource();
        }

        private void SetItemsSource()
        {
            Resources.MergedDictionaries.Add(new ResourceDictionary()
            { Source = new Uri(@"pack://application:,,,/CI.ConcServicePresentation;component/" +
                @"Presenters/ResultsPresentations/DictionaryConcreteResultsString.xaml") });

            ResultCheckViewModel resResult = this.DataContext as ResultCheckViewModel;
            var resLongthermLosses = resResult.Result as ResLongthermLosses;
            var longTermLosses = ((ResLongthermLosses)resLongthermLosses).LongTermLosses;

            Body(resResult, resResult.Result as ResLongthermLosses, this, Resources);
        }

        /// <summary>
        /// The heading is always added first, whatever the result holds.
        /// </summary>
        public static void Body(ResultCheckViewModel result, IResLongthermLosses resLongthermLosses, HtmlProtocolChapter htmlProtocolChapter, ResourceDictionary resources)
        {
            htmlProtocolChapter.AddChapterDestription(PrideZa.Translation.Resources.DictionaryConcreteResultsString_ChapterLongTermLosses, 1);
            
            // The severity check applies only when the result is the concrete ResLongthermLosses
            // type; any other implementation goes straight to the tables.
            if (resLongthermLosses is ResLongthermLosses &&
                (resLongthermLosses as ResLongthermLosses).NonConformityInSection.ExtremeSeverity == GALVENO.Services.NonConformity.NonConformitySeverity.MissingLimitValue)
            {
                if (result.AddNonConformities)
                {
                    GALVENO.Services.NonConformity.INonConformityInSection nonconformity =
                           resLongthermLosses.NonConformityInSection.Clone();

                    // RemoveAllExcept works on the value returned by Clone, not on the result's
                    // own NonConformityInSection, which the normal path below writes in full.
                    nonconformity.RemoveAllExcept(GALVENO.Services.NonConformity.NonConformitySeverity.MissingLimitValue);
                    htmlProtocolChapter.AddText(
                            ProtocolHelpersCs.WriteNonconformityTable(nonconformity, result.Setup.NonConformity,
                            true, true).ToString(),
                            PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity);
                }
                // Returning here skips the summary, creep, shrinkage and full nonconformity output
                // below.
                return;
            }

            var htmlTable = new GALVENO.ConcServicePresentation.Presenters.HtmlTableLongTermLosses(resLongthermLosses, resources).Table();
            if (htmlTable is not null)
            {
                htmlProtocolChapter.AddTable(htmlTable, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Summary, sorttable: false, needTransposition: true);
            }

            // Creep and shrinkage entries share one list. OfType splits them by result type, and
            // each block is added only when at least one entry of its type exists.
            var list = (resLongthermLosses as ResLongthermLosses).CreepAndShrinkage;

            var creepList = list.OfType<ResCreepStageSIA>();
            if (creepList is not null && creepList.Count() != 0)
            {
                HtmlDocumentBlocksSIA.Creep(htmlProtocolChapter, creepList,false,true);
            }

            var shrinkageList = list.OfType<ResShrinkageSIA>();
            if (shrinkageList is not null && shrinkageList.Count() != 0)
            {
                HtmlDocumentBlocksSIA.Shrinkage(htmlProtocolChapter, shrinkageList, false);
            }

            // In the normal path the full, unfiltered nonconformity set is written last, after the
            // creep and shrinkage blocks.
            if (result.AddNonConformities)
            {
                htmlProtocolChapter.AddText(
                    ProtocolHelpersCs.WriteNonconformityTable(resLongthermLosses.NonConformityInSection, result.Setup.NonConformity,
                    true, true).ToString(),
                    PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity);
            }
        }
    }
}

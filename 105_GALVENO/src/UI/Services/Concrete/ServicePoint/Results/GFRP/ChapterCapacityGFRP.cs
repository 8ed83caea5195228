/*
 * Builds the capacity chapter of an HTML protocol from a ResultCheckViewModel supplied as
 * DataContext. Each DataContext change runs SetItemsSource, which merges the concrete-results
 * resource dictionary and casts the view model's Result to ResULSDiagramCapacityGFRP. If the
 * section has an Error-severity nonconformity, only the Error entries are written, and only when
 * nonconformities are requested. Otherwise the method writes a level-1 heading, the
 * resistance-forces table and the full nonconformity table, in that order.
 */
using GALVENO.Analysis;
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.GFRP;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup.Concrete;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using System;
using System.Windows;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.GFRP
{
    public class ChapterCapacityGFRP : HtmlProtocolChapter
    {
        /// <summary>
        /// Assigned from DataContext in SetItemsSource. Its Result, Setup and AddNonConformities
        /// decide what the chapter contains.
        /// </summary>
        ResultCheckViewModel result;
        public ChapterCapacityGFRP()
        {
            // Content is built only when DataContext changes, so the chapter stays blank until a
            // view model is assigned.
            DataContextChanged += new DependencyPropertyChangedEventHandler(OnDataContextChanged);
        }

        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as ChapterCapacityGFRP).SetItemsSource();
        }

        private void SetItemsSource()
        {
            // The dictionary is merged before any table is built, because the table builders below
            // receive this Resources collection.
            Resources.MergedDictionaries.Add(new ResourceDictionary()
            {
                Source =
                    new Uri(
                        "pack://application:,,,/GALVENO.ConcServicePresentation;component/Presenters/ResultsPresentations/DictionaryConcreteResults.xaml")
            });

            result = DataContext as ResultCheckViewModel;

            ResULSDiagramCapacityGFRP res = result.Result as ResULSDiagramCapacityGFRP;

            // A Result of any other type leaves the chapter without content.
            if (res == null)
            {
                return;
            }

            //Capacity does have nonconformities. No other check is done
            if (res.NonConformityInSection.ExtremeSeverity == NonConformitySeverity.Error)
            {
                if (result.AddNonConformities)
                {
                    // RemoveAllExcept runs on the clone, not on NonConformityInSection itself.
                    // This leaves only the Error entries for the table.
                    var temp = result.Result.NonConformityInSection.Clone();
                    temp.RemoveAllExcept(NonConformitySeverity.Error);
                    //Append nonconformities
                    AddText(ProtocolHelpersCs.WriteNonconformityTable(temp, result.Setup.NonConformity, true, true).ToString(),
                        PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity);
                }

                // Returning here skips the heading and every table. An Error result therefore
                // shows at most the filtered nonconformity table.
                return;
            }

            //Capacity summary
            SimpleTable table = new HtmlTableSummaryCapacity(res.ExtremeCombi as ResultDiagramCapacityOneCombi, this.Resources, result.Setup as IConcSetup).Table();

            // The heading is written only on the non-Error path, before the resistance table.
            AddChapterDestription(PrideZa.Translation.Resources.DictionaryConcreteResultsString_ChapterNameCapacity,
                1);

            //Capacity
            table = new HtmlTableResistanceForces(res.ExtremeCombi as ResultDiagramCapacityOneCombi,
                Resources).Table();

            // When Table() returns null, the heading stays without a resistance table, but the
            // nonconformity table can still follow.
            if (table != null)
            {
                AddTable(table, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNameCapacityDesignResistnace);
            }

            //Nonconformities
            if (result.AddNonConformities)
            {
                //Append nonconformities
                AddText(ProtocolHelpersCs.WriteNonconformityTable(res.NonConformityInSection, result.Setup.NonConformity, true, true).ToString(),
                    PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity);
            }
        }
    }
}

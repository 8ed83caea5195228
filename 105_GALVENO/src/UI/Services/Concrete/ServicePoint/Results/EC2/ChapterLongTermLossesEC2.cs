/*
 * Writes the EC2 long-term losses chapter of the HTML protocol, and Body always adds the chapter
 * heading. If the section carries a blocking error, Body writes at most a table of its error-level
 * nonconformities. Otherwise it writes a summary table, creep and shrinkage blocks, three detailed
 * tables for equation 5.46 of EN 1992-1-1 and the full nonconformity table. Body is static so that
 * the action-stages chapter can embed the same content; SetItemsSource calls it when this class is
 * the chapter itself.
 */
using System;
using System.Linq;
using System.Windows;
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.ConcServicePresentation.Presenters.Ec2;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.Services.NonConformity;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using ServicePointResources = GALVENO.UI.Concrete.ServicePoint.Properties.Resources;
using TranslationResources = PrideZa.Translation.Resources;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Ec2
{
    public class ChapterLongTermLossesEC2 : HtmlProtocolChapter
    {
        public ChapterLongTermLossesEC2()
        {
            DataContextChanged += OnDataContextChanged;
        }

        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((ChapterLongTermLossesEC2)sender).SetItemsSource();
        }

        /// <summary>
        /// Runs on each DataContext change and assumes a ResultCheckViewModel whose Result is a
        /// ResLongthermLosses; the dictionary is merged first, so the Resources passed to Body
        /// already include it.
        /// </summary>
        private void SetItemsSource()
        {
            Resources.MergedDictionaries.Add(new ResourceDictionary
            {
                Source = new Uri(@"pack://application:,,,/GALVENO.ConcServicePresentation;component/Presenters/ResultsPresentations/DictionaryConcreteResultsString.xaml")
            });

            var result = (DataContext as ResultCheckViewModel);
            var resLongthermLosses = result.Result as ResLongthermLosses;
            var ein = resLongthermLosses.LongTermLosses;
            Body(result, resLongthermLosses, this, Resources);
        }

        public static void Body(ResultCheckViewModel result, IResLongthermLosses resLongthermLosses, HtmlProtocolChapter htmlProtocolChapter, ResourceDictionary resources)
        {
            htmlProtocolChapter.AddChapterDestription(TranslationResources.DictionaryConcreteResultsString_ChapterLongTermLosses);
            if ((resLongthermLosses is ResLongthermLosses) && (((ResLongthermLosses)resLongthermLosses).NonConformityInSection.ExtremeSeverity == NonConformitySeverity.Error))
            {
                if (result.AddNonConformities)
                {
                    // RemoveAllExcept is applied to the object returned by Clone(), not to
                    // NonConformityInSection itself, leaving only Error entries for the table.
                    var nonconformitiesWithBlockingError = ((ResOneCombiBase)(resLongthermLosses as ResLongthermLosses)).NonConformityInSection.Clone();
                    nonconformitiesWithBlockingError.RemoveAllExcept(NonConformitySeverity.Error);
                    htmlProtocolChapter.AddText(ProtocolHelpersCs.WriteNonconformityTable(nonconformitiesWithBlockingError, result.Setup.NonConformity).ToString(), TranslationResources.DictionaryConcreteResultsString_TableNonconformity, false);
                }
            }
            else
            {
                // Without a blocking error, the parts below follow in a fixed order, and each
                // table is added only if its builder returns non-null.
                var htmlTable = new HtmlTableLongTermLosses(resLongthermLosses, resources).Table();
                if (htmlTable != null)
                {
                    htmlProtocolChapter.AddTable(htmlTable, ServicePointResources.Summary);
                }

                // The result of this as-cast is dereferenced directly, so this branch also
                // requires resLongthermLosses to be a ResLongthermLosses.
                var resCreepsAndShrinkages = (resLongthermLosses as ResLongthermLosses).CreepAndShrinkage;

                // Creep and shrinkage results share one collection and are separated by type; each
                // block is written only when at least one item of its type is present.
                var resCreeps = resCreepsAndShrinkages.OfType<ResCreepStageEC2>();
                if (resCreeps != null && resCreeps.Count() != 0)
                {
                    HtmlDocumentBlocksEc2.Creep(htmlProtocolChapter, resCreeps, false);
                }

                var resShrinkages = resCreepsAndShrinkages.OfType<ResShrinkageEC2>();
                if (resShrinkages != null && resShrinkages.Count() != 0)
                {
                    HtmlDocumentBlocksEc2.Shrinkage(htmlProtocolChapter, resShrinkages, false);
                }

                // The three equation 5.46 tables cover creep, shrinkage and relaxation in that
                // order, each titled by its own translation string.
                var table5_46Creep = new HtmlDenominatorValues_EN1992_1_1_5_46Creep(resLongthermLosses, resources).Table();
                if (table5_46Creep != null)
                {
                    htmlProtocolChapter.AddTable(table5_46Creep, TranslationResources.DictionaryConcreteResultsString_TableNameDetailedResultsEquation5_46Creep);                   
                }

                var table5_46Shrinkage = new HtmlDenominatorValues_EN1992_1_1_5_46Shrinkage(resLongthermLosses, resources).Table();
                if (table5_46Shrinkage != null)
                {
                    htmlProtocolChapter.AddTable(table5_46Shrinkage, TranslationResources.DictionaryConcreteResultsString_TableNameDetailedResultsEquation5_46Shrinkage);                   
                }

                var table5_46Relaxation = new HtmlDenominatorValues_EN1992_1_1_5_46Relaxation(resLongthermLosses, resources).Table();
                if (table5_46Relaxation != null)
                {
                    htmlProtocolChapter.AddTable(table5_46Relaxation, TranslationResources.DictionaryConcreteResultsString_TableNameDetailedResultsEquation5_46Relaxation);                   
                }

                // Unlike the error branch, this writes the section's nonconformities unfiltered.
                if (result.AddNonConformities)
                {
                    htmlProtocolChapter.AddText(ProtocolHelpersCs.WriteNonconformityTable(resLongthermLosses.NonConformityInSection, result.Setup.NonConformity).ToString(), TranslationResources.DictionaryConcreteResultsString_TableNonconformity, false);
                }
            }
        }
    }
}

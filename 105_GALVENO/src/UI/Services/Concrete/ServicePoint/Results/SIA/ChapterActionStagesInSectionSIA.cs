/*
 * Fills a protocol chapter for an action-stages result each time its data context changes. It
 * first merges the concrete-results string dictionary into the chapter's resources. It then writes
 * the long-term losses section and after it the initial cross-section state section, each only
 * when that part of the result exists. Both sections are written by the static Body methods of
 * their own chapter classes, with this chapter as the target.
 */
using System;
using System.Windows;

using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using PrideZa.Translation;

using static System.Windows.ResourceDictionary;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.SIA;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.UI.Concrete.ServicePoint.Properties;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.SIA
{
    public class ChapterActionStagesInSectionSIA : HtmlProtocolChapter
    {
        public ChapterActionStagesInSectionSIA() : base()
        {
            // The content is built only when the data context changes, so a chapter whose
            // DataContext is never set stays empty.
            DataContextChanged += OnDataContextChanged;
        }

        private static void OnDataContextChanged(object sender,
                DependencyPropertyChangedEventArgs e)
        {
            (sender as ChapterActionStagesInSectionSIA).SetItemsSource();
        }

        private void SetItemsSource()
        {
            // This is merged before the Body calls, which pass this same Resources on to the table
            // presenters.
            Resources.MergedDictionaries.Add(new ResourceDictionary()
            { Source = new Uri(@"pack://application:,,,/CI.ConcServicePresentation;component/" +
                @"Presenters/ResultsPresentations/DictionaryConcreteResultsString.xaml") });

            ResultCheckViewModel resResult = this.DataContext as ResultCheckViewModel;
            // The result is expected to be ResActionStagesInSectionSIA. Any other type, or no
            // DataContext, yields null and nothing is appended.
            var actionStages = resResult?.Result as ResActionStagesInSectionSIA;
            if (actionStages is null)
                return;
            // The long-term losses section comes before the initial-state section because of the
            // order of these two calls.
            if (actionStages.ResLongthermLosses is not null)
            {
                ChapterLongTermLossesSIA.Body(resResult,
                    actionStages.ResLongthermLosses, this, Resources);
            }


            if (actionStages.ResInitialStateOfCrossSection is not null)
            {
                // The reference points come from the view model, not from the action-stages
                // result.
                ChapterInitialStateOfCSSSIA.Body(resResult,
                    actionStages.ResInitialStateOfCrossSection as ResInitialStateOfCrossSection, this, Resources,resResult.ReferencePoints);
            }
        }
    }
}

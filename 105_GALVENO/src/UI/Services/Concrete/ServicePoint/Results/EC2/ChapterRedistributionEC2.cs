/*
 * Writes the EC2 moment-redistribution chapter as flow-document blocks after merging the
 * concrete-results dictionary. If the section's nonconformities reach Error, the chapter shows
 * only a title and its error-level nonconformities, and only when the view model asks for them.
 * Otherwise one combination result is chosen, starting from the extreme combination and switching
 * to the ULS or Accidental entry according to the view model's ActualResultCombi. That result is
 * shown in a redistribution table, followed, if requested, by its explanations and the
 * nonconformity section.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using GALVENO.ConcServicePresentation.Presenters.Ec2;
using GALVENO.ConcServicePresentation.Presenters.PresenterHelpers;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.Services.NonConformity;
using GALVENO.UI.Common;
using TranslationResources = PrideZa.Translation.Resources;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Ec2
{
	public class ChapterRedistributionEC2 : ProtocolChapter
	{
		public ChapterRedistributionEC2()
		{
			DataContextChanged += OnDataContextChanged;
		}

		private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			((ChapterRedistributionEC2)sender).SetItemsSource();
		}

		private void SetItemsSource()
		{
			// Assumes the DataContext is a ResultCheckViewModel; a Result that is not a
			// ResULSRedistributionEC2 adds nothing.
			var result = (DataContext as ResultCheckViewModel);
			Resources.MergedDictionaries.Add(new ResourceDictionary
			{
				Source = new Uri(@"pack://application:,,,/GALVENO.ConcServicePresentation;component/Presenters/ResultsPresentations/DictionaryConcreteResults.xaml")
			});

            var resultEc2 = result.Result as ResULSRedistributionEC2;
			if (resultEc2 == null)
			    return;
            // On a blocking error the chapter returns here whether or not nonconformities are
            // shown, so no redistribution table is written; ChapterDescription is set only in this
            // branch.
            if (resultEc2.NonConformityInSection.ExtremeSeverity == NonConformitySeverity.Error)
                {
                    if (result.AddNonConformities)
                    {
                        ChapterDescription = TranslationResources.DictionaryConcreteResultsString_ChapterNameRedistribution;
                        Blocks.Add(FlowDocumentHelpers.CreateChapterTitle());
                        // result.Result is the same object as resultEc2, and the filtering is
                        // applied to the object returned by Clone().
                        var nonconformitiesWithBlockingError = result.Result.NonConformityInSection.Clone();
                        nonconformitiesWithBlockingError.RemoveAllExcept(NonConformitySeverity.Error);
                        Blocks.Add(ResultPresentationHelper.CreateNonconformitiesSection(result.Setup.NonConformity, nonconformitiesWithBlockingError));
                    }

                    return;
                }

          // The extreme combination is the default. It is kept when CombiResults is null, when no
          // entry of the wanted type exists, or when that entry is not a
          // ResULSRedistributionOneCombiEC2.
          var combiResult = ((ResListChecks)resultEc2).ExtremeCombi;
            if (result.ActualResultCombi == UI.Services.Concrete.ReinforcedSection.ActualResultCombi.ULS && ((ResListChecks)resultEc2).CombiResults != null)
            {
                var resultCombinationULS = ((ResListChecks)resultEc2).CombiResults.FirstOrDefault(r => r.CombiType == GALVENO.Analysis.CombinationType.ULS);
                if (resultCombinationULS != null)
                {
                    if (resultCombinationULS is ResULSRedistributionOneCombiEC2)
                    {
                        combiResult = resultCombinationULS as ResULSRedistributionOneCombiEC2;
                    }
                }
            }
            else if (result.ActualResultCombi == UI.Services.Concrete.ReinforcedSection.ActualResultCombi.SLS && ((ResListChecks)resultEc2).CombiResults != null)
            {
                // For the SLS setting the Accidental combination is looked up, not a
                // serviceability one.
                var resultCombinationUFS = ((ResListChecks)resultEc2).CombiResults.FirstOrDefault(r => r.CombiType == GALVENO.Analysis.CombinationType.Accidental);
                if (resultCombinationUFS != null)
                {
                    if (resultCombinationUFS is ResULSRedistributionOneCombiEC2)
                    {
                        combiResult = resultCombinationUFS as ResULSRedistributionOneCombiEC2;
                    }
                }
            }
            
			var tablePlainOfRedistribution = new TablePlainOfRedistribution()
			{
				DataContext = combiResult
			};
            // The header, the table and its explanations are added together, and only when the
            // table has content.
            if (!tablePlainOfRedistribution.IsTableEmpty)
            {
                Blocks.Add(FlowDocumentHelpers.CreateSectionHeader(TranslationResources.DictionaryConcreteResultsString_TableNameRedistribution));
                Blocks.Add(tablePlainOfRedistribution);
                if (result.AddExplanations)
                {
                    Explanations.AddRange(Explanations.GetExplanationsFromTable(tablePlainOfRedistribution.Table));
                }
            }          

            if (result.AddNonConformities)
			{
				// This overload takes the whole view model rather than a filtered list.
				Blocks.Add(ResultPresentationHelper.CreateNonconformitiesSection(result));
			}
		}
	}
}

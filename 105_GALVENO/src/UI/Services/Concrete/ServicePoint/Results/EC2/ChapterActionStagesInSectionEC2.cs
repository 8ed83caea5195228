/*
 * Builds the HTML protocol chapter for EC2 action stages in a section by reusing the static bodies
 * of two other chapters. When the DataContext changes, the chapter merges the concrete-results
 * string dictionary. It then writes the long-term losses part followed by the initial-state part,
 * each only if its sub-result is present. It passes its own Resources so that those bodies work
 * with the merged dictionary.
 */
using System;
using System.Windows;
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.Services.NonConformity;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using TranslationResources = PrideZa.Translation.Resources;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Ec2
{
	public class ChapterActionStagesInSectionEC2 : HtmlProtocolChapter
	{
		public ChapterActionStagesInSectionEC2()
		{
			// Content is produced only once a DataContext arrives, not at construction.
			DataContextChanged += OnDataContextChanged;

		}

        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			((ChapterActionStagesInSectionEC2) sender).SetItemsSource();
		}

		private void SetItemsSource()
		{
			Resources.MergedDictionaries.Add(new ResourceDictionary
			{
				Source = new Uri(@"pack://application:,,,/GALVENO.ConcServicePresentation;component/Presenters/ResultsPresentations/DictionaryConcreteResultsString.xaml")
			});
            // Expects a ResultCheckViewModel holding a ResActionStagesInSectionEC2; any other
            // context, or none, appends nothing.
            var result = DataContext as ResultCheckViewModel;
			var resEc2 = result?.Result as ResActionStagesInSectionEC2;
			if (resEc2 == null)
				return;
			if (resEc2.ResLongthermLosses != null)
			{
				ChapterLongTermLossesEC2.Body(result, resEc2.ResLongthermLosses, this, Resources);
			}

            if (resEc2.ResInitialStateOfCrossSection != null)
			{
				ChapterInitialStateOfCSSEC2.Body(result, resEc2.ResInitialStateOfCrossSection as ResInitialStateOfCrossSection, this, Resources, result.ReferencePoints);

                // This nonconformity table lists the initial-state section's nonconformities and
                // is written only when the view model asks for nonconformities; the long-term
                // losses body writes its own.
                if (result.AddNonConformities)
                {
                    AddText(ProtocolHelpersCs.WriteNonconformityTable(resEc2.ResInitialStateOfCrossSection.NonConformityInSection, result.Setup.NonConformity).ToString(), TranslationResources.DictionaryConcreteResultsString_TableNonconformity, false);
                }
			}
		}
	}
}

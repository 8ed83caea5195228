/*
 * Builds a prestressing summary chapter for SIA output at construction time rather than on a
 * data-context change. The constructor stores the tendon results, view models, tendons, stage
 * results and concrete setup, then calls SetItemsSource once. SetItemsSource merges the general
 * and SIA tendon resource dictionaries and writes the chapter description. It then appends a brief
 * result text with its explanation table, followed by the main check table, each only when its
 * builder returns a value.
 */
using GALVENO.Results.Checks;
using GALVENO.Services.Prestress;
using GALVENO.Services.Setup.Concrete;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using System;
using System.Collections.Generic;
using System.Windows;

namespace GALVENO.UI.Services.Prestress
{
	public class ChapterSummaryCheckTendonsSIA : HtmlProtocolChapter
    {
	    private TendonResults tendonResults;
        private IList<TendonsViewModel> tendonsViewModels;
		private IEnumerable<ITendon> tendons;
        private TendonsStageResultProvider tendonsStageResultProvider;
        private IConcSetup concSetup;

        public ChapterSummaryCheckTendonsSIA(TendonResults tendonResults, IList<TendonsViewModel> tendonsViewModels, IEnumerable<ITendon> tendons, TendonsStageResultProvider tendonsStageResultProvider, bool addExplanations, 
            IConcSetup concSetup)
	    {
            this.tendonResults = tendonResults;
            this.tendonsViewModels = tendonsViewModels;
			this.tendons = tendons;
			// Set before SetItemsSource so the flag is already in place while the content is
			// built.
			AddExplanations = addExplanations;
            this.tendonsStageResultProvider = tendonsStageResultProvider;
            this.concSetup = concSetup;
            SetItemsSource();
	    }

	    private void SetItemsSource()
		{
			Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri("pack://application:,,,/GALVENO.PrestressUI;component/Presenters/Doc/DictionaryTendonDesigner.xaml") });
			// This dictionary is merged after the general one, so for a key present in both, WPF
			// resource lookup returns the SIA entry.
			Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri("pack://application:,,,/GALVENO.PrestressUI;component/Presenters/Doc/SIA/DictionaryTendonDesignerSIA.xaml") });

            AddChapterDestription(Resources["Prestressing"] as string);

			var briefTest = new HtmlTableTendonResultBrief(Resources, tendonResults, tendons, tendonsStageResultProvider, concSetup).Table();
			// The explanation table only belongs with the brief text, so both are skipped together
			// when no brief text is produced.
			if (briefTest != null)
			{
				AddText(briefTest);
				AddTable(new HtmlTableTendonResultBriefExplanation(Resources).Table());
			}

			var tableMain = new HtmlTableTendonsCheckHeaderSIA(Resources, tendonResults, tendonsViewModels, tendons, tendonsStageResultProvider, concSetup).Table();
		    if (tableMain != null)
		    {
				AddTable(tableMain);
		    }
	    }
    }
}

/*
 * Builds a creep-and-shrinkage chapter from a ResultCheckViewModel supplied as DataContext. It
 * writes a heading and then splits the result's CreepAndShrinkage list by runtime type into
 * ResCreepSIA and ResShrinkageSIA entries. Each non-empty group is handed to HtmlDocumentBlocksSIA
 * to render into this chapter. A nonconformity table follows when requested.
 */
using GALVENO.UI.Common;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
using System;
using System.Linq;
using System.Windows;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.SIA
{
    public class ChapterCreepAndShrinkageSIA : HtmlProtocolChapter
    {
        /// <summary>
        /// Set in SetItemsSource and read again when the nonconformity table gets its Setup.
        /// </summary>
        ResultCheckViewModel result;
        public ChapterCreepAndShrinkageSIA()
        {
            DataContextChanged += new DependencyPropertyChangedEventHandler(OnDataContextChanged);
        }

        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as ChapterCreepAndShrinkageSIA).SetItemsSource();
        }

        private void SetItemsSource()
        {
            Resources.MergedDictionaries.Add(new ResourceDictionary()
            {
                Source =
                new Uri(
                    "pack://application:,,,/GALVENO.ConcServicePresentation;component/Presenters/ResultsPresentations/DictionaryConcreteResults.xaml")
            });

            result = DataContext as ResultCheckViewModel;

            CreepAndShrinkageCoefficientsSIA res = result.Result as CreepAndShrinkageCoefficientsSIA;

            // The heading is written before the result is checked, so a result of another type
            // still produces a heading with nothing under it.
            AddChapterDestription(GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ChapterDescriptionCreepAndShrinkage, 1);

            // Both a non-matching result and an empty CreepAndShrinkage list skip the tables.
            if (res != null && res.CreepAndShrinkage.Count != 0)
            {
                // OfType keeps only entries of the given runtime type. A list mixing both types
                // feeds both blocks, and each block runs only when its subset is non-empty.
                var creeps = res.CreepAndShrinkage.OfType<ResCreepSIA>();
                if (creeps.Count() > 0)
                {
                    HtmlDocumentBlocksSIA.Creep(this, creeps, result.AddExplanations);
                }

                var shrinkages = res.CreepAndShrinkage.OfType<ResShrinkageSIA>();
                if (shrinkages.Count() > 0)
                {
                    HtmlDocumentBlocksSIA.Shrinkage(this, shrinkages, result.AddExplanations);
                }
            }

            //Nonconformities
            if (result.AddNonConformities && res != null)
            {
                //Append nonconformities
                AddText(GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteNonconformityTable(res.NonConformityInSection, this.result.Setup.NonConformity, true, true).ToString(),
                    PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity);
            }
        }
    }
}

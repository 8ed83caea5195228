/*
 * Produces the creep and shrinkage explanation chapter of a protocol document. The static
 * TableExplanation builds an ExplanationTable from a new CreepAndShrinkageTableEC2Explanations
 * section, but only when a view model with a result is given. SetItemsSource runs on each
 * DataContext change: it clears the blocks and merged dictionaries, merges the concrete results
 * dictionary and asks TableExplanation for the table. It adds the chapter title and the table only
 * when the table is not empty.
 */
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Common;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using TranslationResources = PrideZa.Translation.Resources;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Ec2
{
    /// <summary>
    /// Visual part for concrete creep and shrinkage
    /// </summary>
    public class ChapterCreepAndShrinkageTableEC2Explanations : ProtocolChapter
    {
        #region Members
        /// <summary>
        /// ResultCheckViewModel
        /// </summary>
        private GALVENO.Services.Concrete.ServicePoint.Results.ResultCheckViewModel result;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public ChapterCreepAndShrinkageTableEC2Explanations()
        {
            DataContextChanged += OnDataContextChanged;
        }
        #endregion

        #region Public functions
        /// <summary>
        /// Create explanation table
        /// </summary>
        public static ExplanationTable TableExplanation(GALVENO.Services.Concrete.ServicePoint.Results.ResultCheckViewModel result)
        {
            // The empty table returned for a null view model or a null result lets callers decide
            // through IsTableEmpty without their own null checks.
            var tableExplanation = new ExplanationTable { };
            if (result == null || result.Result == null) return tableExplanation;
            // The added content does not depend on the values in result; result only decides
            // whether any content is added at all.
            tableExplanation.AddRange(new CreepAndShrinkageTableEC2Explanations());
            // Generation runs after AddRange, so the table is built from the content just added.
            tableExplanation.GenerateExplanationTable();
            return tableExplanation;
        }
        #endregion  



        /// <summary>
        /// OnDataContextChanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((ChapterCreepAndShrinkageTableEC2Explanations)sender).SetItemsSource();
        }

        /// <summary>
        /// SetItemsSource: connect objects + data
        /// </summary>
        private void SetItemsSource()
        {
            Blocks.Clear();
            // Clearing the merged dictionaries first keeps exactly one copy of the concrete
            // results dictionary, however often the DataContext changes.
            Resources.MergedDictionaries.Clear();
            Resources.MergedDictionaries.Add(new ResourceDictionary()
            {
                Source = new System.Uri(@"pack://application:,,,/GALVENO.ConcServicePresentation;component/Presenters/ResultsPresentations/DictionaryConcreteResults.xaml")
            });
            result = DataContext as GALVENO.Services.Concrete.ServicePoint.Results.ResultCheckViewModel;
            // A DataContext that is not a ResultCheckViewModel gives null here, which
            // TableExplanation turns into an empty table, so the chapter stays without blocks.
            var tableExplanation = TableExplanation(result);
            if (!tableExplanation.IsTableEmpty)
            {
                // The title is set only together with a non-empty table, so an empty chapter shows
                // no heading.
                this.ChapterDescription = TranslationResources.DictionaryConcreteResultsString_ChapterNameCreepandShrinkage;
                Blocks.Add(FlowDocumentHelpers.CreateChapterTitle());
                Blocks.Add(tableExplanation.Table);
            }
        }


    }
}

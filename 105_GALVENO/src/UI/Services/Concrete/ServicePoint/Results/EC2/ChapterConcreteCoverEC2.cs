/*
 * Builds the concrete cover chapter of a protocol document each time the DataContext changes. The
 * constructor subscribes to DataContextChanged, and the static handler casts the sender back and
 * calls SetItemsSource. SetItemsSource stores the view model and clears the chapter's blocks. For
 * a ResultCheckViewModel it then merges the concrete results resource dictionary, sets the chapter
 * description and adds the chapter title block. Any other DataContext, including null, leaves the
 * chapter with no blocks.
 */
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.Services.NonConformity;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using PrideZa.Translation;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DataItem = System.Collections.Generic.KeyValuePair<string, string>;
using CommonTable1 = GALVENO.UI.Concrete.ServicePoint.Properties;


namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Ec2
{
    /// <summary>
    /// Protocol chapter for the concrete cover (EC2)
    /// </summary>
    public class ChapterConcreteCoverEC2 : ProtocolChapter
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
        public ChapterConcreteCoverEC2()
        {
            // The handler is static, so it reaches the instance through sender; the chapter is
            // rebuilt on every DataContext change, not only the first.
            DataContextChanged += OnDataContextChanged;
        }
        #endregion

        #region EventHandlers

        /// <summary>
        /// OnDataContextChanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private static void OnDataContextChanged(object sender,
            DependencyPropertyChangedEventArgs e)
        {
            ((ChapterConcreteCoverEC2)sender).SetItemsSource();
        }

        #endregion

        #region Private functions

        /// <summary>
        /// SetItemsSource: connect objects + data
        /// </summary>
        private void SetItemsSource()
        {
            // The chapter is only built when the DataContext is a ResultCheckViewModel.
            result = DataContext as GALVENO.Services.Concrete.ServicePoint.Results.ResultCheckViewModel;
            // Clearing comes before the null check, so a DataContext that is null or not a
            // ResultCheckViewModel leaves no blocks from an earlier result.
            Blocks.Clear();
            if (result == null)
            {
                return;
            }
            // The guard merges the dictionary only on the first build, so repeated DataContext
            // changes do not stack copies of it.
            if (Resources.MergedDictionaries.Count == 0)
            Resources.MergedDictionaries.Add(new ResourceDictionary()
            {
                Source = new Uri(@"pack://application:,,,/GALVENO.ConcServicePresentation;component/Presenters/ResultsPresentations/DictionaryConcreteResults.xaml")
            });


            var res = result.Result as ResConcreteCover;
            ChapterDescription = CommonTable1.Resources.ChapterDescriptionCreepAndShrinkage;
            // ChapterDescription is assigned before the title block is created, the same order the
            // other chapters in this folder use.
            Blocks.Add(FlowDocumentHelpers.CreateChapterTitle());
        }
        #endregion
    }
}

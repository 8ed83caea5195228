/*
 * Builds the cross-section characteristics chapter each time the DataContext changes.
 * SetItemsSource merges the concrete results dictionary, adds the title, and reads the short, long
 * and stage characteristics from the ResCrossSectionCharacteristicsEC2 result. It passes the short
 * set to PrepareDocument, which adds a header and a GeometricalCrossSectionCharacteristics table
 * when that table has content and collects the table's explanations. The collected explanations
 * are then generated into one table placed after the data, followed by the non-conformity section
 * when requested. PrepareDocument must run before GenerateExplanationTable so that Explanations is
 * already filled.
 */
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using PrideZa.Translation;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using PropertiesResources = GALVENO.UI.Concrete.ServicePoint.Properties.Resources;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Ec2
{
    /// <summary>
    /// Protocol chapter with the cross-section characteristics (EC2)
    /// </summary>
    public class ChapterCrossSectionCharacteristicsEC2 : ProtocolChapter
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
        public ChapterCrossSectionCharacteristicsEC2()
        {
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
            ((ChapterCrossSectionCharacteristicsEC2)sender).SetItemsSource();
        }

        #endregion

        #region Private functions

        /// <summary>
        /// SetItemsSource: connect objects + data
        /// </summary>
        private void SetItemsSource()
        {
            Resources.MergedDictionaries.Add(new ResourceDictionary()
            {
                Source = new Uri(@"pack://application:,,,/GALVENO.ConcServicePresentation;component/Presenters/ResultsPresentations/DictionaryConcreteResults.xaml")
            });
            result = DataContext as GALVENO.Services.Concrete.ServicePoint.Results.ResultCheckViewModel;
            ChapterDescription = PropertiesResources.ChapterDescriptionCrossSectionCharacteristics;
            // The title is added before any data check, so it appears even when no table follows.
            Blocks.Add(FlowDocumentHelpers.CreateChapterTitle());

            // DataContext must be a ResultCheckViewModel whose Result is a
            // ResCrossSectionCharacteristicsEC2, because res is dereferenced without a null check
            // on the next line.
            var res = (DataContext as GALVENO.Services.Concrete.ServicePoint.Results.ResultCheckViewModel).Result as ResCrossSectionCharacteristicsEC2;
            var resultShort = res.ShortCrossSectionCharacteristics;
            var resultLong = res.LongCrossSectionCharacteristics;
            var resultStage = res.StageCrossSectionCharacteristics;

            // Only the short set is written. A null short set skips the data table, but the
            // explanations and non-conformity steps below still run.
            if (resultShort != null)
            {
                // The empty string gives the section header no text.
                PrepareDocument(string.Empty, resultShort);
            }

            if (result.AddExplanations)
            {
                // The rows come from the tables PrepareDocument added; if none were added, the
                // IsTableEmpty check keeps an empty explanation table out of the document.
                Explanations.GenerateExplanationTable();
                if (!Explanations.IsTableEmpty) Blocks.Add(Explanations.Table);
            }
            if (result.AddNonConformities)
            {
                Blocks.Add(ResultPresentationHelper.CreateNonconformitiesSection(result));
            }
        }

        /// <summary>
        /// Prepares the document.
        /// </summary>
        private void PrepareDocument(string header, IResCrossSectionCharacteristicsEC2 resCrossSectionCharacteristicsBaseEC2)
        {
            // Header, table and explanations are added only together, so an empty table leaves no
            // header without content.
            var tablesection = new GeometricalCrossSectionCharacteristics { DataContext = resCrossSectionCharacteristicsBaseEC2 };
            
            if(!tablesection.IsTableEmpty)
            {
                Blocks.Add(FlowDocumentHelpers.CreateSectionHeader(header));
                Blocks.Add(tablesection);
                // Explanations are gathered only when requested, the same condition SetItemsSource
                // uses before generating the explanation table.
                if (result.AddExplanations) Explanations.AddRange(Explanations.GetExplanationsFromTable(tablesection.Table));
            }
        }

        #endregion
    }
}

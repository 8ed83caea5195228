/*
 * Builds the state of cross-section chapter each time the DataContext changes. SetItemsSource
 * stores the view model, merges the concrete results dictionary, sets the description and adds the
 * title. It binds a TableStateOfCrossSectionEC2 to the ResStateOfCrossSection result and adds the
 * table only when the table reports rows. A non-conformity section follows when the view model
 * asks for it.
 */
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using PrideZa.Translation;
using System;
using System.Windows;
using PropertiesResources = GALVENO.UI.Concrete.ServicePoint.Properties.Resources;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Ec2
{
    /// <summary>
    /// Protocol chapter with the state of cross-section (EC2)
    /// </summary>
    public class ChapterStateOfCrossSectionEC2 : ProtocolChapter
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
        public ChapterStateOfCrossSectionEC2()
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
            ((ChapterStateOfCrossSectionEC2)sender).SetItemsSource();
        }

        #endregion

        #region Private functions

        /// <summary>
        /// SetItemsSource: connect objects + data
        /// </summary>
        private void SetItemsSource()
        {
            result = DataContext as GALVENO.Services.Concrete.ServicePoint.Results.ResultCheckViewModel;
            Resources.MergedDictionaries.Add(new ResourceDictionary()
            {
                Source = new Uri(@"pack://application:,,,/GALVENO.ConcServicePresentation;component/Presenters/ResultsPresentations/DictionaryConcreteResults.xaml")
            });
            // DataContext must be a ResultCheckViewModel, because its Result is read without a
            // null check; res is null when Result is of another type.
            var res = (DataContext as GALVENO.Services.Concrete.ServicePoint.Results.ResultCheckViewModel).Result as ResStateOfCrossSection;

            ChapterDescription = PropertiesResources.ChapterDescriptionStateOfCrossSection;
            Blocks.Add(FlowDocumentHelpers.CreateChapterTitle());
            // Assigning DataContext in the initializer fires the table's DataContextChanged, which
            // sets IsTableEmpty before the next line reads it.
            var table = new TableStateOfCrossSectionEC2{ DataContext = res };
            if(!table.IsTableEmpty) Blocks.Add(table);

            // Adds Nonconformities.
            if (result.AddNonConformities)
            {
                // The section is added after the table, so non-conformities always follow the data
                // in this chapter.
                Blocks.Add(ResultPresentationHelper.CreateNonconformitiesSection(result));
            }
        }
        #endregion
    }
}

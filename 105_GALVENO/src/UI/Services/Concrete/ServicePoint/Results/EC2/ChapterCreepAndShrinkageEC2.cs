/*
 * Writes the creep and shrinkage chapter of an HTML protocol each time the DataContext changes.
 * SetItemsSource merges the concrete results dictionary, takes the ResultCheckViewModel and its
 * CreepAndShrinkageCoefficientsEC2 result, and adds the chapter description. It then splits the
 * CreepAndShrinkage collection by runtime type into creep and shrinkage entries and hands each
 * non-empty group to HtmlDocumentBlocksEc2. Shrinkage gets both a summary block and a detailed
 * block. When the view model asks for non-conformities, the section's non-conformity table is
 * rendered to text and appended last.
 */
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using PrideZa.Translation;
using System;
using System.Linq;
using System.Windows;
using PropertiesResources = GALVENO.UI.Concrete.ServicePoint.Properties.Resources;
using TranslationResources = PrideZa.Translation.Resources;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Ec2
{
    /// <summary>
    /// Protocol chapter with the creep and shrinkage coefficients (EC2)
    /// </summary>
    public class ChapterCreepAndShrinkageEC2 : HtmlProtocolChapter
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
        public ChapterCreepAndShrinkageEC2()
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
            ((ChapterCreepAndShrinkageEC2)sender).SetItemsSource();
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
            // The cast yields null for other result types. The table block and the non-conformity
            // step below allow for that.
            var res = result?.Result as CreepAndShrinkageCoefficientsEC2;

            // The description is written before any check, so the chapter shows it even when res
            // is null or has no entries.
            AddChapterDestription(PropertiesResources.ChapterDescriptionCreepAndShrinkage, 1);
            if (res != null && res.CreepAndShrinkage.Count != 0)
            {
                // OfType filters by runtime type, so an entry that is neither ResCreep nor
                // ResShrinkageEC2 appears in neither group.
                var dataCreep = res.CreepAndShrinkage.OfType<ResCreep>();
                // OfType is lazy, so each Count() call enumerates the whole CreepAndShrinkage
                // collection again.
                if (dataCreep.Count() > 0 )
                    HtmlDocumentBlocksEc2.Creep(this, dataCreep, result.AddExplanations);

                var dataShrinkage = res.CreepAndShrinkage.OfType<ResShrinkageEC2>();
                if (dataShrinkage.Count() > 0)
                    HtmlDocumentBlocksEc2.Shrinkage(this, dataShrinkage, result.AddExplanations);

                // The detailed block reuses the same shrinkage group as the summary above and is
                // placed directly after it, so the summary always precedes the details.
                if(dataShrinkage.Count() > 0)
                   HtmlDocumentBlocksEc2.ShrinkageDetailed(this,dataShrinkage, result.AddExplanations);
            }

            // The non-conformity table reads res.NonConformityInSection, so it is only written
            // when res is not null.
            if (res != null && result.AddNonConformities)
            {
                // WriteNonconformityTable takes the section's non-conformities and the setup's
                // non-conformity settings; its result is converted to a string and added as text
                // under the non-conformity caption, after all coefficient blocks.
                AddText(ProtocolHelpersCs.WriteNonconformityTable(res.NonConformityInSection, result.Setup.NonConformity, true, true).ToString(), TranslationResources.DictionaryConcreteResultsString_TableNonconformity, false, -1, -1);
            }
        }
        #endregion
    }
}

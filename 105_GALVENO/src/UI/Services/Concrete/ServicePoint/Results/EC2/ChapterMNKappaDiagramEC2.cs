/*
 * Writes the M-N-kappa diagram chapter of an HTML protocol. SetItemsSource takes the
 * ResultCheckViewModel and its ResMNKappaDiagramEC2 result, merges the concrete results dictionary
 * and adds the chapter description. Unless the section's extreme non-conformity is critical, it
 * asks the result for the ULS, short-term SLS and long-term SLS results, each in the Y and then
 * the Z direction. From the extreme combination's points of each result it builds an
 * HtmlTableMNKappaDiagramResult table, captioning only the first table of each pair. The creep
 * block of the long-term extreme combination follows the long-term tables, and the non-conformity
 * table comes last when requested.
 */
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.Services.Concrete.ServicePoint.Calculations;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using PrideZa.Translation;
using System;
using System.Windows;
using System.Windows.Documents;
using PropertiesResources = GALVENO.UI.Concrete.ServicePoint.Properties.Resources;
using TranslationResources = PrideZa.Translation.Resources;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Ec2
{
    /// <summary>
    /// Protocol chapter with the M-N-kappa diagram results (EC2)
    /// </summary>
    public class ChapterMNKappaDiagramEC2 : HtmlProtocolChapter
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
        public ChapterMNKappaDiagramEC2()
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
        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((ChapterMNKappaDiagramEC2)sender).SetItemsSource();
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

            // DataContext must be a ResultCheckViewModel holding a ResMNKappaDiagramEC2, because
            // result and res are both used below without null checks.
            var res = result.Result as ResMNKappaDiagramEC2;

            AddChapterDestription(PropertiesResources.ChapterDescriptionMNKappaDiagram, 1);
            // A critical extreme severity skips every diagram table and the creep block; the
            // non-conformity table after this block is still written.
            if (res.NonConformityInSection.ExtremeSeverity != GALVENO.Services.NonConformity.NonConformitySeverity.Critical)
            {
                // addString records whether the Y table of a pair received the caption, so the Z
                // table is then added with a null caption and the pair reads as one group.
                // Example: Y table built, so Y is captioned and Z gets null; Y result null, so Z
                // takes the caption.
                bool addString = false;
                IResMNKappaDiagramEC2 resULS = res.ULS(CalculatedDirection.Y);
                if (resULS != null)
                {
                    // The ULS tables are built only when IsFundamentalNull reports false for the
                    // combinations that were not input.
                    if (!CombinationValidatorHelper.IsFundamentalNull(resULS.NotInputCombinations))
                    {
                        // ExtremeCombi must be an MNKappaDiagramOneCombiEC2, because the result of
                        // the as cast is read without a null check.
                        var mnKappaPoint = (resULS.ExtremeCombi as MNKappaDiagramOneCombiEC2).MNKappaPoints;

                        //trying to create a table
                        SimpleTable tableTmp = new HtmlTableMNKappaDiagramResult(Resources, mnKappaPoint, CalculatedDirection.Y).Table();
                        // Table() can return null; addString then stays false, so the Z table
                        // below receives the ULS caption instead.
                        if (tableTmp != null)
                        {
                            addString = true;
                            AddTable(tableTmp, TranslationResources.DictionaryConcreteResultsString_TableNameMNKappaDiagramULS, false);
                        }
                    }
                }

                // The same variable is reused for the Z direction, so the Y result is no longer
                // reachable after this line.
                resULS = res.ULS(CalculatedDirection.Z);
                if (resULS != null)
                {
                    if (!CombinationValidatorHelper.IsFundamentalNull(resULS.NotInputCombinations))
                    {
                        var mnKappaPoint = (resULS.ExtremeCombi as MNKappaDiagramOneCombiEC2).MNKappaPoints;

                        //trying to create a table
                        SimpleTable tableTmp = new HtmlTableMNKappaDiagramResult(Resources, mnKappaPoint, CalculatedDirection.Z).Table();
                        if (tableTmp != null)
                        {
                            AddTable(tableTmp, addString ? null : TranslationResources.DictionaryConcreteResultsString_TableNameMNKappaDiagramULS, false);
                        }
                    }
                }


              
                // Resetting addString gives the short-term pair its own caption, independent of
                // what happened to the ULS pair.
                addString = false;


                IResMNKappaDiagramEC2 resSLSShortResY = res.SLSShort(CalculatedDirection.Y);
                if (resSLSShortResY != null)
                {
                    // The SLS tables are guarded by IsQuasiPermanentNull, unlike the ULS tables,
                    // which use IsFundamentalNull.
                    if (!CombinationValidatorHelper.IsQuasiPermanentNull(resSLSShortResY.NotInputCombinations))
                    {
                        var mnKappaPoint = (resSLSShortResY.ExtremeCombi as MNKappaDiagramOneCombiEC2).MNKappaPoints;

                        //trying to create a table
                        SimpleTable tableTmp = new HtmlTableMNKappaDiagramResult(Resources, mnKappaPoint, CalculatedDirection.Y).Table();
                        if (tableTmp != null)
                        {
                            addString = true;
                            AddTable(tableTmp, TranslationResources.DictionaryConcreteResultsString_TableNameMNKappaDiagramShort, false);
                        }
                    }
                }

                // Despite its name, this variable holds the Z-direction short-term result from
                // here on.
                resSLSShortResY = res.SLSShort(CalculatedDirection.Z);
                if (resSLSShortResY != null)
                {
                    if (!CombinationValidatorHelper.IsQuasiPermanentNull(resSLSShortResY.NotInputCombinations))
                    {
                        var mnKappaPoint = (resSLSShortResY.ExtremeCombi as MNKappaDiagramOneCombiEC2).MNKappaPoints;

                        //trying to create a table
                        SimpleTable tableTmp = new HtmlTableMNKappaDiagramResult(Resources, mnKappaPoint, CalculatedDirection.Z).Table();
                        if (tableTmp != null)
                        {
                            AddTable(tableTmp, addString ? null : TranslationResources.DictionaryConcreteResultsString_TableNameMNKappaDiagramShort, false);
                        }
                    }
                }

                // Resetting addString again gives the long-term pair its own caption.
                addString = false;

                IResMNKappaDiagramEC2 resSLSLongResY = res.SLSLong(CalculatedDirection.Y);
                if (resSLSLongResY != null)
                {
                    if (!CombinationValidatorHelper.IsQuasiPermanentNull(resSLSLongResY.NotInputCombinations))
                    {
                        var mnKappaPoint = (resSLSLongResY.ExtremeCombi as MNKappaDiagramOneCombiEC2).MNKappaPoints;

                        //trying to create a table
                        SimpleTable tableTmp = new HtmlTableMNKappaDiagramResult(Resources, mnKappaPoint, CalculatedDirection.Y).Table();
                        if (tableTmp != null)
                        {
                            addString = true;
                            AddTable(tableTmp, TranslationResources.DictionaryConcreteResultsString_TableNameMNKappaDiagramLong, false);
                        }
                    }
                }

                resSLSLongResY = res.SLSLong(CalculatedDirection.Z);
                if (resSLSLongResY != null)
                {
                    if (!CombinationValidatorHelper.IsQuasiPermanentNull(resSLSLongResY.NotInputCombinations))
                    {
                        var mnKappaPoint = (resSLSLongResY.ExtremeCombi as MNKappaDiagramOneCombiEC2).MNKappaPoints;

                        //trying to create a table
                        SimpleTable tableTmp = new HtmlTableMNKappaDiagramResult(Resources, mnKappaPoint, CalculatedDirection.Z).Table();
                        if (tableTmp != null)
                        {
                            AddTable(tableTmp, addString ? null : TranslationResources.DictionaryConcreteResultsString_TableNameMNKappaDiagramLong, false);
                            // Only the long-term pair also sets addString after the Z table, so
                            // the creep block below runs when either long-term table was added.
                            addString = true;
                        }
                    }
                }

                // resSLSLongResY now holds the Z-direction long-term result, so the creep
                // coefficient comes from that combination. Example: the Y table is added but the Z
                // result is null, so addString is true, the condition fails and no creep block is
                // written.
                if (addString && resSLSLongResY != null)
                {
                    // Unlike the earlier casts, this one is checked for null before its creep
                    // coefficient is used.
                    var res2 = (resSLSLongResY.ExtremeCombi as MNKappaDiagramOneCombiEC2);
                    if (res2 != null)
                        HtmlDocumentBlocksEc2.Creep(this, res2.CreepCoefficient, result.AddExplanations);
                }
            }
            // This block sits outside the severity guard, so non-conformities are listed even when
            // every diagram table was skipped.
            if (result.AddNonConformities)
            {
                AddText(ProtocolHelpersCs.WriteNonconformityTable(res.NonConformityInSection, result.Setup.NonConformity, true, true).ToString(), TranslationResources.DictionaryConcreteResultsString_TableNonconformity, false, -1, -1);
            }
        }



        #endregion
    }
}

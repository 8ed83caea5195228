/*
 * Fills a protocol chapter with the response-check tables for one SIA result each time the
 * control's data context changes. SetItemsSource reads a ResultCheckViewModel and merges the
 * results resource dictionary into Resources. It stops unless the result is a
 * ResULSCheckResponseSIA. A WrongType severity cuts the chapter down to a filtered non-conformity
 * table. Otherwise one combination is chosen, either the extreme one or the Fundamental or SLS
 * entry the view model asks for, and every table is built from it, in a fixed order that starts
 * with forces and ends with non-conformities.
 */
using GALVENO.Analysis;
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
using GALVENO.Services.NonConformity;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using TranslationResources = PrideZa.Translation.Resources;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.SIA
{
    public class ChapterResponseSIA : HtmlProtocolChapter
    {
        public ChapterResponseSIA()
        {
            DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// Only the constructor registers this handler, on its own instance, so the cast always
        /// yields this chapter.
        /// </summary>
        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as ChapterResponseSIA).SetItemsSource();
        }

        private void SetItemsSource()
        {
            var content = DataContext as ResultCheckViewModel;
            // The dictionary is merged before any table builder below is handed Resources.
            Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri("pack://application:,,,/GALVENO.ConcServicePresentation;component/Presenters/ResultsPresentations/DictionaryConcreteResults.xaml") });

            var thisResult = content.Result as ResULSCheckResponseSIA;
            // Any other result type, or a null result, leaves the chapter with no tables.
            if (thisResult == null)
                return;

            // severity
            if (thisResult.NonConformityInSection.ExtremeSeverity == NonConformitySeverity.WrongType)
            {
                // With WrongType severity no combination tables are written; if non-conformities
                // are requested, only the heading and the WrongType entries appear.
                if (content.AddNonConformities)
                {
                    this.AddChapterDestription(TranslationResources.DictionaryConcreteResultsString_ChapterNameResponse);
                    // RemoveAllExcept is applied to the clone, so only WrongType entries reach
                    // this table.
                    var nonConf = content.Result.NonConformityInSection.Clone();
                    nonConf.RemoveAllExcept(NonConformitySeverity.WrongType);
                    base.AddText(nonConf.WriteNonconformityTable(content.Setup.NonConformity, true, true).ToString(), TranslationResources.DictionaryConcreteResultsString_TableNonconformity);
                }
                
                // Returns even when non-conformities are not requested, so the chapter then stays
                // empty.
                return;
            }

            // combination result
            ResULSCheckResponseOneCombiSIA extremCombi = thisResult.ResponseExtremeCombi;
            // Starts from the extreme combination and replaces it only when the requested kind has
            // an entry of the SIA one-combination type. Example: ActualResultCombi SLS with
            // CombiResults holding a Fundamental and an SLS entry picks the SLS entry; with no SLS
            // entry, or with CombiResults null, the extreme combination stays. Any other
            // ActualResultCombi value keeps the extreme combination.
            if (content.ActualResultCombi == ActualResultCombi.Fundamental)
            {
                if (thisResult.CombiResults != null)
                {
                    var combi = thisResult.CombiResults.FirstOrDefault(r => r.CombiType == CombinationType.Fundamental);
                    // The type check guards the cast; an entry of another type keeps the extreme
                    // combination.
                    if (combi != null && combi is ResULSCheckResponseOneCombiSIA)
                        extremCombi = combi as ResULSCheckResponseOneCombiSIA;
                }
            }
            else if (content.ActualResultCombi == ActualResultCombi.SLS)
            {
                if (thisResult.CombiResults != null)
                {
                    var combi = thisResult.CombiResults.FirstOrDefault(r => r.CombiType == CombinationType.SLS);
                    // FirstOrDefault takes the first SLS entry only; later SLS entries are never
                    // considered.
                    if (combi != null && combi is ResULSCheckResponseOneCombiSIA)
                        extremCombi = combi as ResULSCheckResponseOneCombiSIA;
                }
            }

            // table forces
            var tableExtremeForcesRelatedCss = new HtmlTableForceRelatedToCss(extremCombi.Fd, ForceHelper.Move(extremCombi.Fd, content.ReferencePoint), Resources).Table();
            // The table gets both the design forces Fd and the same forces moved to
            // content.ReferencePoint by ForceHelper.Move; a null table is skipped.
            if (tableExtremeForcesRelatedCss != null)
                AddTable(tableExtremeForcesRelatedCss, TranslationResources.DictionaryConcreteResultsString_RecalculatedInternalForcesTo);

            // table results checks
            var table = new HtmlTableSummaryResponse(extremCombi, Resources).Table();
            // The chapter heading is written only together with the summary table, so when this
            // builder returns null the later tables follow without a heading.
            if (table != null)
            {
                this.AddChapterDestription(TranslationResources.DictionaryConcreteResultsString_ChapterNameResponse);
                string result = content.ActualResutlCombinationName(extremCombi.CombiType);
                // The combination prefix is prepended even when result is empty, so description is
                // never empty from here on.
                string description = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ResultCombination + result;

                // Because description already holds the prefix, the check-angle text always starts
                // on a new line.
                if (extremCombi.CheckAngle != null)
                {
                    if (!string.IsNullOrEmpty(description))
                    {
                        description += ProtocolHelpersCs.NewLine;
                    }

                    description += new CheckAngleConverter().Convert(extremCombi.CheckAngle.Value, typeof(string), null, CultureInfo.CurrentCulture).ToString(); ;
                }

                // With an empty combination name the table is added with no caption at all, so the
                // check-angle text built above is not shown either.
                if (!result.Equals(string.Empty))
                    AddTable(table, description);
                else
                    AddTable(table);
            }

            // table axial of strain
            var tableAxisAndCurvature = new HtmlTablePlainOfStrainResponse(GALVENO.Services.Setup.NationalAnnexCode.IDEA, extremCombi, Resources).Table();
            // The plane-of-strain table is always built with NationalAnnexCode.IDEA, whatever the
            // setup's annex.
            if (tableAxisAndCurvature != null)
                AddTable(tableAxisAndCurvature, TranslationResources.DictionaryConcreteResultsString_TableNamePlainOfStrainResponse);

            // table forces in components
            var tableForcesInComponents = new HtmlTableForceInComponent(extremCombi, Resources).Table();
            if (tableForcesInComponents != null)
                AddTable(tableForcesInComponents, TranslationResources.DictionaryConcreteResultsString_TableNameForceInComponents);

            // table iterative calculated forces for bended columns
            if (extremCombi.ResColumnForcesSia != null)
            {
                // Recalculated column forces appear only when ResColumnForcesSia is set and its
                // builder returns a table.
                var table2 = new HtmlTableResRecalcForcesColumnSia(extremCombi.ResColumnForcesSia, Resources).Table();
                if (table2 != null)
                    AddTable(table2, TranslationResources.DictionaryConcreteResultsString_TableNameRecalculationInternalForces);
            }

            // ReinfSection
            HtmlDocumentBlocks.DetailedComponentResults(this, extremCombi.Extremes, content.TypeDetailedConcrete, content.TypeDetailedReinforcement, content.TypeDetailedTendon);
            // Slab reinforcement layers follow the detailed component results, and both write into
            // this chapter from the chosen combination's Extremes. The closing non-conformity
            // table uses that combination's entries, not those of the whole result.
            HtmlDocumentBlocks.SlabReinforcemenLayers(this, extremCombi.Extremes, content.ReinfSection);

            // NonConformity
            if (content.AddNonConformities)
                base.AddText(extremCombi.NonConformityInSection.WriteNonconformityTable(content.Setup.NonConformity, true, true).ToString(), TranslationResources.DictionaryConcreteResultsString_TableNonconformity);
        }
    }
}

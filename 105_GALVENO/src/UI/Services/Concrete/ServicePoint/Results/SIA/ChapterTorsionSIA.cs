/*
 * Fills a protocol chapter with the SIA torsion-check tables each time the control's data context
 * changes. SetItemsSource merges the SIA results dictionary and then stops when the data context
 * is not a ResultCheckViewModel or its result does not implement IResULSTorsionSIA. A WrongType
 * severity leaves only a filtered non-conformity table. Otherwise one combination is chosen, the
 * extreme one or the requested Fundamental or SLS entry, and its forces and summary are written,
 * followed by moment and intermediate tables for results other than CheckResult.A and finally its
 * non-conformities.
 */
using GALVENO.Analysis;
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.ConcServicePresentation.Presenters.SIA;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
using GALVENO.Services.NonConformity;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using System;
using System.Linq;
using System.Windows;
using TranslationResources = PrideZa.Translation.Resources;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.SIA
{
    public class ChapterTorsionSIA : HtmlProtocolChapter
    {
        public ChapterTorsionSIA()
        {
            DataContextChanged += OnDataContextChanged;
        }

        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as ChapterTorsionSIA).SetItemsSource();
        }

        private void SetItemsSource()
        {
            var content = DataContext as ResultCheckViewModel;
            // The dictionary is merged before the null check below, so it is added even when there
            // is nothing to show.
            Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri("pack://application:,,,/GALVENO.ConcServicePresentation;component/Presenters/ResultsPresentationSIA/DictionaryConcreteResultsSIA.xaml") });

            // A data context of another type gives a null content and an empty chapter.
            if (content == null)
                return;

            var thisResult = content.Result as IResULSTorsionSIA;
            // A result that does not implement IResULSTorsionSIA, or a null result, leaves the
            // chapter with no tables.
            if (thisResult == null)
                return;

            // severity
            if (thisResult.NonConformityInSection.ExtremeSeverity == NonConformitySeverity.WrongType)
            {
                // With WrongType severity no combination tables are written; if non-conformities
                // are requested, only the torsion heading and the WrongType entries appear.
                if (content.AddNonConformities)
                {
                    this.AddChapterDestription(TranslationResources.DictionaryConcreteResultsString_ChapterNameTorsion);
                    var nonConf = content.Result.NonConformityInSection.Clone();
                    nonConf.RemoveAllExcept(NonConformitySeverity.WrongType);
                    base.AddText(nonConf.WriteNonconformityTable(content.Setup.NonConformity, true, true).ToString(), TranslationResources.DictionaryConcreteResultsString_TableNonconformity);
                }
                
                // Returns even when non-conformities are not requested, so the chapter then stays
                // empty.
                return;
            }

            // TorsionExtremeCombi stays in use unless the requested kind has a matching entry
            // below.
            IResULSTorsionOneCombiSIA extremCombi = thisResult.TorsionExtremeCombi;

            // combination result
            if (content.ActualResultCombi == ActualResultCombi.Fundamental)
            {
                // The first entry of the requested kind replaces the extreme combination only if
                // it implements IResULSTorsionOneCombiSIA; a null CombiResults, or an
                // ActualResultCombi other than Fundamental or SLS, keeps the extreme one.
                if (thisResult.CombiResults != null)
                {
                    var combi = thisResult.CombiResults.FirstOrDefault(r => r.CombiType == CombinationType.Fundamental);
                    if (combi != null && combi is IResULSTorsionOneCombiSIA)
                        extremCombi = combi as IResULSTorsionOneCombiSIA;
                }
            }
            else if (content.ActualResultCombi == ActualResultCombi.SLS)
            {
                if (thisResult.CombiResults != null)
                {
                    var combi = thisResult.CombiResults.FirstOrDefault(r => r.CombiType == CombinationType.SLS);
                    if (combi != null && combi is IResULSTorsionOneCombiSIA)
                        extremCombi = combi as IResULSTorsionOneCombiSIA;
                }
            }

            // table forces
            var tableExtremeForcesRelatedCss = new HtmlTableForceRelatedToCss(extremCombi.Fd, ForceHelper.Move(extremCombi.Fd, content.ReferencePoint), Resources).Table();
            // The table gets Fd and the same forces moved to content.ReferencePoint; a null table
            // is skipped.
            if (tableExtremeForcesRelatedCss != null)
                AddTable(tableExtremeForcesRelatedCss, TranslationResources.DictionaryConcreteResultsString_RecalculatedInternalForcesTo);

            // torsion checks
            var table = new HtmlTableSummaryTorsionSIA(extremCombi, Resources).Table();
            if (table != null)
            {
                // The heading is written only with the summary table, so when this builder returns
                // null the later tables follow without a heading.
                this.AddChapterDestription(TranslationResources.DictionaryConcreteResultsString_ChapterNameTorsion);

                string description = string.Empty;
                string result = content.ActualResutlCombinationName(extremCombi.CombiType);
                // The combination prefix appears only when a name exists; the newline below is
                // added only when that prefix precedes the check angle.
                if (!result.Equals(string.Empty))
                    description += GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ResultCombination + result;

                if (extremCombi.CheckAngle != null)
                {
                    if (!string.IsNullOrEmpty(description))
                    {
                        description += ProtocolHelpersCs.NewLine;
                    }

                    description += new CheckAngleConverter().Convert(extremCombi.CheckAngle.Value, typeof(string), null, System.Globalization.CultureInfo.CurrentCulture).ToString(); ;
                }

                // Added even when description is still empty, that is, with no combination name
                // and no check angle.
                AddTable(table, description);
                
            }

            // The moment and intermediate tables are skipped when the result is CheckResult.A; the
            // non-conformity table is written either way when requested.
            if(extremCombi.Result!=CheckResult.A)
            {
                // torsion forces
                var tableTorsionMoment = new HtmlTableTorsionForcesSIA(extremCombi, Resources).Table();
                if (tableTorsionMoment != null)
                    AddTable(tableTorsionMoment, TranslationResources.DictionaryConcreteResultsString_TableNameTorsionDesignAndResistanceTorsionalMoments);

                // torsion intermediate results base
                var tableTorsionIntermediateResultsBase = new HtmlTableTorsionIntermediateResultsBaseSIA(extremCombi, Resources).Table();
                if (tableTorsionIntermediateResultsBase != null)
                    AddTable(tableTorsionIntermediateResultsBase, TranslationResources.DictionaryConcreteResultsString_TableNameTorsionIntermediateResults);

                // concrete strength
                var tableTorsionIntermediateResultsConcrete = new HtmlTableTorsionIntermediateResultsConcreteSIA(extremCombi, Resources).Table();
                // The concrete-strength table is added without a caption.
                if (tableTorsionIntermediateResultsConcrete != null)
                    AddTable(tableTorsionIntermediateResultsConcrete);
            }
            
            // NonConformity
            if (content.AddNonConformities)
                base.AddText(extremCombi.NonConformityInSection.WriteNonconformityTable(content.Setup.NonConformity, true, true).ToString(), TranslationResources.DictionaryConcreteResultsString_TableNonconformity);
        }
    }
}

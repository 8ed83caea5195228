/*
 * Builds the report chapter for the EC2 torsion check from a ResultCheckViewModel supplied as
 * DataContext, and rebuilds it when the context changes. SetItemsSource stops without output
 * unless the context is a view model whose Result implements IResULSTorsionEC2. If the section's
 * extreme severity is Error, only an error-filtered nonconformity table is written, and only when
 * nonconformities are enabled. Otherwise one combination result is chosen: the extreme one, or the
 * one matching ActualResultCombi. Its forces, summary, torsion tables and nonconformities are then
 * written in that order.
 */
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.ConcServicePresentation.Presenters.Ec2;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.Services.NonConformity;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using PrideZa.Translation;
using System.Linq;
using System.Windows;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Ec2
{
    public class ChapterTorsionEc2 : GALVENO.UI.Common.HtmlProtocolChapter
    {
        public ChapterTorsionEc2()
        {
            DataContextChanged += OnDataContextChanged;
        }

        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as ChapterTorsionEc2).SetItemsSource();
        }

        private void SetItemsSource()
        {
            var result = DataContext as ResultCheckViewModel;
            // A context of another type leaves the chapter empty; the resource dictionary is
            // merged only after this check.
            if (result == null)
                return;
            // Merged before any presenter receives Resources.
            Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new System.Uri("pack://application:,,,/CI.ConcServicePresentation;component/Presenters/ResultsPresentationsEC2/DictionaryConcreteResultsEc2.xaml") });

            var resultULS = (result.Result as IResULSTorsionEC2);
            if (resultULS == null)
                return;

            // In the error case the chapter description is added only together with the
            // nonconformity table, so with nonconformities disabled the chapter stays empty.
            if (resultULS.NonConformityInSection.ExtremeSeverity == NonConformitySeverity.Error)
            {
                if (result.AddNonConformities)
                {
                    AddChapterDestription(PrideZa.Translation.Resources.DictionaryConcreteResultsString_ChapterNameTorsion, 1);
                    var nonconformities = result.Result.NonConformityInSection.Clone();
                    nonconformities.RemoveAllExcept(NonConformitySeverity.Error);
                    AddText(ProtocolHelpersCs.WriteNonconformityTable(nonconformities, result.Setup.NonConformity).ToString(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity, false);
                }
            }
            else
            {
                // Defaults to the extreme combination. The branches below replace it with the
                // first combination result of the selected type, but only if one exists and
                // implements IResULSTorsionOneCombiEC2. Any other ActualResultCombi, or a null
                // CombiResults, keeps the extreme combination.
                var r = resultULS.TorsionExtremeCombi;
                if (result.ActualResultCombi == ActualResultCombi.FundamentalCombination && resultULS.CombiResults != null)
                {
                    var combi = resultULS.CombiResults.FirstOrDefault(c => c.CombiType == GALVENO.Analysis.CombinationType.FundamentalCombination);
                    if (combi != null && combi is IResULSTorsionOneCombiEC2)
                    {
                        r = combi as IResULSTorsionOneCombiEC2;
                    }
                }
                else if (result.ActualResultCombi == ActualResultCombi.AccidentalCombination && resultULS.CombiResults != null)
                {
                    var combi = resultULS.CombiResults.FirstOrDefault(c => c.CombiType == GALVENO.Analysis.CombinationType.AccidentalCombination);
                    if (combi != null && combi is IResULSTorsionOneCombiEC2)
                    {
                        r = combi as IResULSTorsionOneCombiEC2;
                    }
                }

                // The forces table is written before the chapter description, which is added only
                // together with the summary table.
                var fdTable = new HtmlTableForceRelatedToCss(r.Fd, ForceHelper.Move(r.Fd, result.ReferencePoint), Resources).Table();
                if (fdTable != null)
                {
                    AddTable(fdTable, PrideZa.Translation.Resources.DictionaryConcreteResultsString_RecalculatedInternalForcesTo, false);
                }

                var summaryTable = new HtmlTableSummaryTorsionEc2(r, Resources).Table();
                if (summaryTable != null)
                {
                    AddChapterDestription(PrideZa.Translation.Resources.DictionaryConcreteResultsString_ChapterNameTorsion, 1);
                    var combinationName = string.Empty;
                    // Example: with a non-empty combination name and a CheckAngle, the header is
                    // ResultCombination plus the name, a protocol line break, then the converted
                    // angle. With an empty name only the angle text is used, without a leading
                    // break.
                    var combi = result.ActualResutlCombinationName(r.CombiType);
                    if (!combi.Equals(string.Empty))
                    {
                        combinationName += GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ResultCombination + combi;
                    }

                    if (r.CheckAngle != null)
                    {
                        if (!string.IsNullOrEmpty(combinationName)) combinationName += ProtocolHelpersCs.NewLine;
                        combinationName += new CheckAngleConverter().Convert(r.CheckAngle.Value, typeof(string), null, System.Threading.Thread.CurrentThread.CurrentCulture).ToString();
                    }
                    AddTable(summaryTable, combinationName, false);
                }

                // A disabled check still shows forces and summary, but not the torsional moment
                // and intermediate result tables.
                if (r.Result != GALVENO.Results.Checks.CheckResult.IsDisabled)
                {
                    var reductionTable = new HtmlTableTorsionForcesEc2(r, Resources).Table();
                    if (reductionTable != null)
                    {
                        AddTable(reductionTable, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNameTorsionDesignAndResistanceTorsionalMoments, false);
                    }

                    var intermediateTable = new HtmlTableTorsionIntermediateResultsEc2(r, Resources).Table();
                    if (intermediateTable != null)
                    {
                        AddTable(intermediateTable, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNameTorsionIntermediateResults, false);
                    }
                }
                // Lists the nonconformities of the chosen combination result r, unfiltered, rather
                // than those of the whole result.
                if (result.AddNonConformities)
                {
                    AddText(ProtocolHelpersCs.WriteNonconformityTable(r.NonConformityInSection, result.Setup.NonConformity).ToString(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity, false);
                }
            }
        }
    }
}

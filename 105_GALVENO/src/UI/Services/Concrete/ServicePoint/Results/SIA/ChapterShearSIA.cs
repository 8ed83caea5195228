/*
 * Fills a protocol chapter with the SIA shear-check tables each time the control's data context
 * changes. SetItemsSource reads a ResultCheckViewModel, merges the SIA results dictionary and
 * stops unless the result implements IResULSShearSIA. A WrongType severity leaves only a filtered
 * non-conformity table. Otherwise one combination is chosen, the extreme one or the requested
 * Fundamental or SLS entry, and its forces and summary are written. Detailed design, joint,
 * intermediate, bent-up-bar and stirrup tables are added only for results other than
 * CheckResult.A, and the chosen combination's non-conformities close the chapter when requested.
 */
using GALVENO.Analysis;
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.ConcServicePresentation.Presenters.SIA;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup.Concrete.SIA;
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
    public class ChapterShearSIA : HtmlProtocolChapter
    {
        public ChapterShearSIA()
        {
            DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// Only the constructor registers this handler, on its own instance, so the cast always
        /// yields this chapter.
        /// </summary>
        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as ChapterShearSIA).SetItemsSource();
        }

        private void SetItemsSource()
        {
            var content = DataContext as ResultCheckViewModel;
            // Merged before the table builders below are handed Resources.
            Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri("pack://application:,,,/GALVENO.ConcServicePresentation;component/Presenters/ResultsPresentationSIA/DictionaryConcreteResultsSia.xaml") });

            // A result that does not implement IResULSShearSIA, or a null result, leaves the
            // chapter with no tables.
            var thisResult = content.Result as IResULSShearSIA;
            if (thisResult == null)
                return;

            // With WrongType severity no combination tables are written; if non-conformities are
            // requested, only the shear heading and the WrongType entries appear.
            if (thisResult.NonConformityInSection.ExtremeSeverity == NonConformitySeverity.WrongType)
            {
                if (content.AddNonConformities)
                {
                    this.AddChapterDestription(TranslationResources.DictionaryConcreteResultsString_ChapterNameShear);
                    var nonConf = content.Result.NonConformityInSection.Clone();
                    // Applied to the clone so only WrongType entries reach this table.
                    nonConf.RemoveAllExcept(NonConformitySeverity.WrongType);
                    base.AddText(nonConf.WriteNonconformityTable(content.Setup.NonConformity, true, true).ToString(), TranslationResources.DictionaryConcreteResultsString_TableNonconformity);
                }
                
                // Returns even when non-conformities are not requested, so the chapter then stays
                // empty.
                return;
            }

            // tables
            IResULSShearOneCombiSIA extremCombi = thisResult.ShearExtremeCombi;

            // combination result
            if (content.ActualResultCombi == ActualResultCombi.Fundamental)
            {
                // The requested kind replaces the extreme combination only when CombiResults holds
                // an entry of that kind that implements IResULSShearOneCombiSIA. Example:
                // ActualResultCombi Fundamental with no Fundamental entry, or with CombiResults
                // null, keeps ShearExtremeCombi.
                if (thisResult.CombiResults != null)
                {
                    var combi = thisResult.CombiResults.FirstOrDefault(r => r.CombiType == CombinationType.Fundamental);
                    if (combi != null && combi is IResULSShearOneCombiSIA)
                        extremCombi = combi as IResULSShearOneCombiSIA;
                }
            }
            else if (content.ActualResultCombi == ActualResultCombi.SLS)
            {
                if (thisResult.CombiResults != null)
                {
                    // FirstOrDefault takes the first SLS entry only; a non-matching type falls
                    // back to the extreme combination.
                    var combi = thisResult.CombiResults.FirstOrDefault(r => r.CombiType == CombinationType.SLS);
                    if (combi != null && combi is IResULSShearOneCombiSIA)
                        extremCombi = combi as IResULSShearOneCombiSIA;
                }
            }

            // table forces
            var tableExtremeForcesRelatedCss = new HtmlTableForceRelatedToCss(extremCombi.Fd, ForceHelper.Move(extremCombi.Fd, content.ReferencePoint), Resources).Table();
            // The table gets Fd and the same forces moved to content.ReferencePoint; a null table
            // is skipped.
            if (tableExtremeForcesRelatedCss != null)
                AddTable(tableExtremeForcesRelatedCss, TranslationResources.DictionaryConcreteResultsString_RecalculatedInternalForcesTo);

            // table results shear checks
            var table = new HtmlTableSummaryShearSIA(extremCombi, Resources).Table();
            if (table != null)
            {
                // The heading is written only with the summary table, so if this builder returns
                // null the later tables follow without a heading.
                this.AddChapterDestription(TranslationResources.DictionaryConcreteResultsString_ChapterNameShear);

                // Unlike the response chapter, description starts empty and gets the combination
                // prefix only when a name exists.
                string description = string.Empty;
                string result = content.ActualResutlCombinationName(extremCombi.CombiType);
                if (!result.Equals(string.Empty))
                    description += GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ResultCombination + result;

                if (extremCombi.CheckAngle != null)
                {
                    // The newline is added only when a combination name precedes the angle.
                    // Example: an empty name with a check angle gives just the angle text.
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

            // Every detailed table below is skipped when the result is CheckResult.A; only the
            // non-conformity table can follow.
            if (extremCombi.Result != CheckResult.A)
            {
                // shear design and resistance on shear force
                if (!extremCombi.Reduction)
                {
                    // Reduction chooses between the plain and the reduced shear-force table; both
                    // share one caption.
                    var tableShearForces = new HtmlTableShearForcesSIA(extremCombi, Resources).Table();
                    if (tableShearForces != null)
                        AddTable(tableShearForces, TranslationResources.DictionaryConcreteResultsString_TableNameShearDesignAndResistanceShearForce);
                }
                else
                {
                    var tableShearForces = new HtmlTableShearForcesWithReductionSIA(extremCombi, Resources).Table();
                    if (tableShearForces != null)
                        AddTable(tableShearForces, TranslationResources.DictionaryConcreteResultsString_TableNameShearDesignAndResistanceShearForce);
                }

                // The taper table appears when either vcd or vtd differs from zero beyond 1e-9.
                // Example: vcd 0 and vtd 0.002 shows it; both within 1e-9 of zero hides it.
                if (!extremCombi.vcd.IsZero(0.000000001) || !extremCombi.vtd.IsZero(0.000000001))
                {
                    var tableShearForcesInTaper = new HtmlTableShearForcesInTaperSIA(extremCombi, Resources).Table();
                    if (tableShearForcesInTaper != null)
                        AddTable(tableShearForcesInTaper, TranslationResources.DictionaryConcreteResultsString_TableNameShearDesignAndResistanceShearForceInTaper);
                }                

                // A null JointResults adds no joint table; an empty list gives flag false and so
                // the code table.
                if (extremCombi.JointResults != null)
                {
                    // One AlongJoint entry is enough to switch the whole joint output to the
                    // forces table.
                    var flag = extremCombi.JointResults.Any(c => c.JointShearStressType == JointShearStressType.AlongJoint);
                    // This branch and the next one exclude each other, so at most one joint table
                    // is added under the same caption.
                    if (!flag)
                    {
                        var tableShearJoints = new HtmlTableShearJointsCodeSIA(extremCombi, Resources).Table();
                        if (tableShearJoints != null)
                            AddTable(tableShearJoints, TranslationResources.DictionaryConcreteResultsString_TableNameShearJointsResults);
                    }

                    if (flag)
                    {
                        var tableShearJoints4 = new HtmlTableShearJointsForcesSIA(extremCombi, Resources).Table();
                        if (tableShearJoints4 != null)
                            AddTable(tableShearJoints4, TranslationResources.DictionaryConcreteResultsString_TableNameShearJointsResults);
                    }
                }

                // shear intermediate results base
                var tableShearIntermediateResultsBase = new HtmlTableShearIntermediateResultsBaseSIA(extremCombi, Resources).Table();
                // Intermediate results come in this order: base, then concrete strength, then
                // bent-up bars and stirrup branches when present.
                if (tableShearIntermediateResultsBase != null)
                    AddTable(tableShearIntermediateResultsBase, TranslationResources.DictionaryConcreteResultsString_TableNameShearIntermediateResults);

                // concrete strength
                var tableShearIntermediateResultsConcrete = new HtmlTableShearIntermediateResultsConcreteSIA(extremCombi, Resources).Table();
                // The concrete-strength table is added without a caption.
                if (tableShearIntermediateResultsConcrete != null)
                    AddTable(tableShearIntermediateResultsConcrete);

                // bent-up bars
                if (!extremCombi.asw_b.IsZero(0.000000001))
                {
                    // The bent-up-bar table appears only when asw_b differs from zero beyond 1e-9.
                    var tableShearIntermediateResultsBentUpBars = new HtmlTableShearIntermediateResultsBentUpBarsSIA(extremCombi, Resources).Table();
                    if (tableShearIntermediateResultsBentUpBars != null)
                        AddTable(tableShearIntermediateResultsBentUpBars, TranslationResources.DictionaryConcreteResultsString_TableShearBentUpBars);
                }

                // Detailed table stirrup branches
                if (extremCombi.StirrupBranches != null && extremCombi.StirrupBranches.Any())
                {
                    // Needs StirrupBranches to be non-null and to hold at least one branch.
                    var tableDetailStirrupBranches = new HtmlTableShearDetailStirrupBranchesSIA(extremCombi, Resources).Table();
                    if (tableDetailStirrupBranches != null)
                        AddTable(tableDetailStirrupBranches, TranslationResources.DictionaryConcreteResultsString_TableShearDetailStirrupBranches);
                }
			}

            // NonConformity
            if (content.AddNonConformities)
                base.AddText(extremCombi.NonConformityInSection.WriteNonconformityTable(content.Setup.NonConformity, true, true).ToString(), TranslationResources.DictionaryConcreteResultsString_TableNonconformity);
        }
    }
}

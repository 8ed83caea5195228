/*
 * Builds the stiffness chapter of an HTML protocol, which has a short-term part and a long-term
 * part. SetItemsSource runs on each DataContext change. It merges the general concrete results
 * dictionary rather than the EC2 one, then picks the short-term and long-term results, using the
 * stage results when the direct ones are missing. An error in either result cuts the chapter down
 * to the error table. Otherwise PrepareDocumentSummaryNew writes one subsection per term that
 * passes its checks. Shrinkage and creep content follows for the long term only.
 */
namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Ec2
{
    using GALVENO.ConcServicePresentation.Presenters;
    using GALVENO.Services.Concrete.ServicePoint.Calculations;
    using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
    using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
    using GALVENO.Services.NonConformity;
    using GALVENO.UI.Common;
    using GALVENO.UI.Common.HtmlProtocol.Helpers;
    using System;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using GALVENO.Services.Concrete.ServicePoint.Results;

    /// <summary>
    /// Represents HTML chapter for EC2 stiffness result.
    /// </summary>
    public class ChapterStiffnessEC2 : HtmlProtocolChapter
    {
        private ResultCheckViewModel result;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChapterStiffnessEC2"/> class.
        /// </summary>
        public ChapterStiffnessEC2()
        {
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(OnDataContextChanged);
        }

        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as ChapterStiffnessEC2)?.SetItemsSource();
        }

        private void SetItemsSource()
        {
            this.Resources.MergedDictionaries.Add(
                new ResourceDictionary { Source = new Uri("pack://application:,,,/GALVENO.ConcServicePresentation;component/Presenters/ResultsPresentations/DictionaryConcreteResults.xaml") });

            this.result = this.DataContext as ResultCheckViewModel;
            if (!(this.result.Result is ResSLSStiffnessEC2 res))
            {
                return;
            }

            // The as cast yields null when ShortStiffness is null or of another type. In either
            // case StageStiffness is tried instead.
            var resShort = res.ShortStiffness as ResSLSStiffnessEC2;
            if (resShort == null)
            {
                resShort = res.StageStiffness as ResSLSStiffnessEC2;
            }

            // Long-term selection follows the same fallback, using StageStiffnessLong.
            var resLong = res.LongStiffness as ResSLSStiffnessEC2;
            if (resLong == null)
            {
                resLong = res.StageStiffnessLong as ResSLSStiffnessEC2;
            }

            // The force table depends only on ExtremeCombi. It is written before the heading,
            // which is added later only if no early return occurs.
            if (res.ExtremeCombi != null)
            {
                var tableRecalculatedInternalForces = new HtmlTableForceRelatedToCss(res.Fd, ForceHelper.Move(res.Fd, this.result.ReferencePoint), this.Resources).Table();
                if (tableRecalculatedInternalForces != null)
                {
                    this.AddTable(tableRecalculatedInternalForces, PrideZa.Translation.Resources.DictionaryConcreteResultsString_RecalculatedInternalForcesTo);
                }
            }

            // If neither term is available, the chapter ends here with at most the force table and
            // no heading.
            if (resShort == null && resLong == null)
            {
                return;
            }

            // The short term is tested first. In both error branches the filtered table comes from
            // the parent result's NonConformityInSection, not from resShort's or resLong's.
            if (resShort != null && resShort.NonConformityInSection.ExtremeSeverity == NonConformitySeverity.ErrorWrongResult)
            {
                if (this.result.AddNonConformities)
                {
                    var nc = this.result.Result.NonConformityInSection.Clone();
                    nc.RemoveAllExcept(NonConformitySeverity.ErrorWrongResult);
                    var s2 = nc.WriteNonconformityTable(this.result.Setup.NonConformity, true).ToString();
                    this.AddText(s2, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity);
                }

                return;
            }

            if (resLong != null && resLong.NonConformityInSection.ExtremeSeverity == NonConformitySeverity.ErrorWrongResult)
            {
                if (this.result.AddNonConformities)
                {
                    var nc = this.result.Result.NonConformityInSection.Clone();
                    nc.RemoveAllExcept(NonConformitySeverity.ErrorWrongResult);
                    var s2 = nc.WriteNonconformityTable(this.result.Setup.NonConformity, true).ToString();
                    this.AddText(s2, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity);
                }

                return;
            }

            // The heading comes from the ServicePoint resource class and is placed after the error
            // checks, so the error paths never get it.
            this.AddChapterDestription(GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ChapterDescriptionStiffness, 1);

            // These flags decide which subsections appear. Both stay false for a missing term.
            var addShort = false;
            var addLong = false;

            if (resShort != null)
            {
                // Example: if resShort has a non-null entry in NotInputCombinations, addShort
                // becomes true. If its Result is CheckResult.NotDefined, the next check resets it
                // to false and the short-term subsection is omitted.
                addShort = !CombinationValidatorHelper.AreAllCombinationsNull(resShort.NotInputCombinations);

                if (resShort.Result == GALVENO.Results.Checks.CheckResult.NotDefined)
                {
                    addShort = false;
                }
            }

            if (resLong != null)
            {
                addLong = !CombinationValidatorHelper.AreAllCombinationsNull(resLong.NotInputCombinations);

                if (resLong.Result == GALVENO.Results.Checks.CheckResult.NotDefined)
                {
                    addLong = false;
                }
            }

            // The output order is the short-term subsection, then the long-term subsection, then
            // the long-term shrinkage cross-section table. Both calls pass true for the
            // transformed centre-of-gravity flag.
            if (addShort || addLong)
            {
                if (addShort)
                {
                    this.PrepareDocumentSummaryNew(resShort, true, false);
                }

                if (addLong)
                {
                    this.PrepareDocumentSummaryNew(resLong, true, true);
                }

                if (addLong)
                {
                    this.PrepareDocumentShrinkage(resLong, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ShrinkageCssCharacteristics);
                }
            }

            // The shrinkage table also needs a non-null ShrinkageCoefficient on the extreme
            // combination. It is built from that combination cast to ResSLSStiffnessOneCombi.
            if (addLong && resLong.StiffnessExtremeCombi != null && resLong.StiffnessExtremeCombi.ShrinkageCoefficient != null)
            {
                var res2 = resLong.StiffnessExtremeCombi as ResSLSStiffnessOneCombi;
                var tableShrinkage = new HtmlTableShrinkage(this.Resources, res2).Table();
                if (tableShrinkage != null)
                {
                    this.AddTable(tableShrinkage, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableShrinkage);
                }
            }

            if (addLong && resLong.StiffnessExtremeCombi != null)
            {
                // Hands this chapter, the creep coefficient and the AddExplanations flag to
                // HtmlDocumentBlocksEc2.Creep to write the creep content.
                HtmlDocumentBlocksEc2.Creep(this, resLong.StiffnessExtremeCombi.CreepCoefficient, this.result.AddExplanations, true);
            }

            // The unfiltered nonconformity table of the parent result closes the chapter whenever
            // AddNonConformities is set.
            if (this.result.AddNonConformities)
            {
                var s2 = res.NonConformityInSection.WriteNonconformityTable(this.result.Setup.NonConformity, true).ToString();
                this.AddText(s2, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity);
            }
        }

        [Obsolete]
        private void PrepareDocumentImmediateResults(ResSLSStiffnessEC2 resSLSStiffnessBaseEC2, string headerTable)
        {
            if (resSLSStiffnessBaseEC2 == null)
            {
                return;
            }

            if (!(resSLSStiffnessBaseEC2.StiffnessExtremeCombi is ResSLSStiffnessOneCombi res))
            {
                return;
            }

            var tableImmediateResults = new HtmlTableImmediateResultsStiffness(this.Resources, res).Table();
            if (tableImmediateResults != null)
            {
                this.AddTable(tableImmediateResults, headerTable);
            }
        }

        [Obsolete]
        private void PrepareDocumentCrossSectionCharacteristics(ResSLSStiffnessEC2 resSLSStiffnessBaseEC2, string headerTable, bool toCenterOfGravityOfTransformedCSS)
        {
            if (resSLSStiffnessBaseEC2 == null)
            {
                return;
            }

            if (!(resSLSStiffnessBaseEC2.StiffnessExtremeCombi is ResSLSStiffnessOneCombiEC2 res))
            {
                return;
            }

            var tableCrossSectionCharacteristics = new HtmlTableCrossSectionCharacteristicsStiffness(this.Resources, res, toCenterOfGravityOfTransformedCSS).Table();
            if (tableCrossSectionCharacteristics != null)
            {
                this.AddTable(tableCrossSectionCharacteristics, headerTable);
            }
        }

        /// <summary>
        /// Returns without output when the result is null or its StiffnessExtremeCombi is not a
        /// ResSLSStiffnessOneCombiEC2. Otherwise it adds an HtmlTableShrinkageCssChar table under
        /// the given header.
        /// </summary>
        private void PrepareDocumentShrinkage(ResSLSStiffnessEC2 resSLSStiffnessBaseEC2, string headerTable)
        {
            if (resSLSStiffnessBaseEC2 == null)
            {
                return;
            }

            if (!(resSLSStiffnessBaseEC2.StiffnessExtremeCombi is ResSLSStiffnessOneCombiEC2 res))
            {
                return;
            }

            var tableCrossSectionCharacteristics = new HtmlTableShrinkageCssChar(this.Resources, res).Table();
            if (tableCrossSectionCharacteristics != null)
            {
                this.AddTable(tableCrossSectionCharacteristics, headerTable);
            }
        }

        [Obsolete]
        private void PrepareDocumentSummary(ResSLSStiffnessEC2 resSLSStiffnessBaseEC2, string headerSummary, bool toCenterOfGravityOfTransformedCSS)
        {
            if (resSLSStiffnessBaseEC2 == null)
            {
                return;
            }

            if (!(resSLSStiffnessBaseEC2.StiffnessExtremeCombi is ResSLSStiffnessOneCombiEC2 res))
            {
                return;
            }

            var angle = resSLSStiffnessBaseEC2.CheckAngle;
            if (angle.HasValue)
            {
                var value2 = new CheckAngleConverter().Convert(angle.Value, typeof(string), null, Thread.CurrentThread.CurrentCulture).ToString();
                if (!string.IsNullOrEmpty(value2))
                {
                    value2 += ProtocolHelpersCs.NewLine;
                    headerSummary = value2 + headerSummary;
                }
            }

            var tableSummary = new HtmlTableSummaryStiffness(this.Resources, res, toCenterOfGravityOfTransformedCSS).Table();
            if (tableSummary != null)
            {
                this.AddTable(tableSummary, headerSummary);
            }

            var tableStiffness = new HtmlTableStiffnessRatio(this.Resources, res, toCenterOfGravityOfTransformedCSS).Table();
            if (tableStiffness != null)
            {
                this.AddTable(tableStiffness, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableStiffnessRatio);
            }

            var tableCurvatures = new HtmlTableCurvatures(this.Resources, res, toCenterOfGravityOfTransformedCSS).Table();
            if (tableCurvatures != null)
            {
                this.AddTable(tableCurvatures, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableCurvature);
            }
        }

        /// <summary>
        /// Writes the subsection for one term. The subsection consists of a term-specific title, a
        /// loading table headed by the check angle, a cross-section characteristics table and a
        /// curvature table. longTerm selects every title. The guard requires an EC2 extreme
        /// combination, although the loading and curvature tables are built from CombiResults.
        /// </summary>
        private void PrepareDocumentSummaryNew(ResSLSStiffnessEC2 resSLSStiffnessBaseEC2, bool toCenterOfGravityOfTransformedCSS, bool longTerm)
        {
            if (resSLSStiffnessBaseEC2 == null)
            {
                return;
            }

            if (!(resSLSStiffnessBaseEC2.StiffnessExtremeCombi is ResSLSStiffnessOneCombiEC2))
            {
                return;
            }

            // Keeps only the CombiResults entries of type ResSLSStiffnessOneCombi. The same list
            // feeds both the loading table and the curvature table.
            var tt = resSLSStiffnessBaseEC2.CombiResults.OfType<ResSLSStiffnessOneCombi>().ToList();

            var chapterName = longTerm ? PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNameStiffnessLongtterm : PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNameStiffnessShortterm;
            this.AddText(chapterName, null, false, 4);

            // When CheckAngle has no value, angleString stays null and the loading table is added
            // with a null header.
            string angleString = null;
            var angle = resSLSStiffnessBaseEC2.CheckAngle;
            if (angle.HasValue)
            {
                // The angle is formatted with CheckAngleConverter using the current thread's
                // culture.
                angleString = new CheckAngleConverter().Convert(angle.Value, typeof(string), null, Thread.CurrentThread.CurrentCulture).ToString();
            }

            var tableRatio = new HtmlTableStiffnessLoading(this.Resources, tt, longTerm).Table();
            if (tableRatio != null)
            {
                this.AddTable(tableRatio, angleString);
            }

            // Unlike the other two tables, this one is built from the whole term result rather
            // than from the filtered combination list.
            var tableCharacteristics = new HtmlTableStiffnessCssChar(this.Resources, resSLSStiffnessBaseEC2, toCenterOfGravityOfTransformedCSS).Table();
            if (tableCharacteristics != null)
            {
                var headerTable = longTerm ? PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNameStiffnessCharacteristicsLong : PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNameStiffnessCharacteristicsShort;
                this.AddTable(tableCharacteristics, headerTable);
            }

            var tableCurvatures = new HtmlTableStiffnessCurvatures(this.Resources, tt, toCenterOfGravityOfTransformedCSS).Table();
            if (tableCurvatures != null)
            {
                var headerName = longTerm ? GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ResultingStiffnessesCurvaturesLongTerm : GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ResultingStiffnessesCurvaturesShortTerm;
                this.AddTable(tableCurvatures, headerName);
            }
        }
    }
}

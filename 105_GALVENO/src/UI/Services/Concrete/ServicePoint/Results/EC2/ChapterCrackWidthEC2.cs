/*
 * Builds the EC2 crack-width chapter of an HTML protocol from the view model placed in
 * DataContext, and rebuilds its content through SetItemsSource whenever DataContext changes. It
 * always adds a description first. It then stops in one of two cases: no stage, short or long
 * result exists, or one of them has a critical nonconformity, in which case only a table of
 * critical nonconformities is written. Otherwise it writes the recalculated force table, then
 * either a stage report or a standard short/long report, and last the full nonconformity table.
 * The report helpers all read the result field that SetItemsSource sets, and they emit combination
 * tables only for WkFinal checks.
 */
using GALVENO.Services.Concrete.ServicePoint.Calculations;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using PrideZa.Translation;
using System;
using System.Linq;
using System.Threading;
using System.Windows;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Ec2
{
    public class ChapterCrackWidthEC2 : GALVENO.UI.Common.HtmlProtocolChapter
    {
        /// <summary>
        /// View model taken from DataContext in SetItemsSource; every helper below reads it, so
        /// they may only run after SetItemsSource has assigned it.
        /// </summary>
        ResultCheckViewModel result;

        public ChapterCrackWidthEC2()
        {
            // The chapter has no content until DataContext is set; each change of DataContext runs
            // SetItemsSource.
            DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// Static handler that casts sender back to the chapter, so it can be shared by every
        /// instance.
        /// </summary>
        static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as ChapterCrackWidthEC2).SetItemsSource();
        }

        /// <summary>
        /// Fills the chapter from the current DataContext. The order is fixed: resources,
        /// description, early exits, force table, stage or standard report, then the nonconformity
        /// table.
        /// </summary>
        void SetItemsSource()
        {
            result = DataContext as ResultCheckViewModel;
            // Merges the concrete-results resource dictionary before any presenter is built,
            // because each presenter below receives this chapter's Resources.
            Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("pack://application:,,,/CI.ConcServicePresentation;component/Presenters/ResultsPresentations/DictionaryConcreteResults.xaml") });
            var res = result.Result as ResSLSCrackWidthEC2;
            // The description is added before any check, so it appears even when the method
            // returns early.
            AddChapterDestription(GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ChapterDescriptionCrackWidth, 1);

            // With no stage, short or long result there is nothing to report, and the chapter
            // keeps only the description.
            if (res.StageCrackWidth == null && res.ShortCrackWidth == null && res.LongCrackWidth == null)
            {
                return;
            }
            else if (res.StageCrackWidth != null && res.StageCrackWidth.NonConformityInSection.ExtremeSeverity == GALVENO.Services.NonConformity.NonConformitySeverity.Critical)
            {
                // The critical table is written only when the view model asks for nonconformities;
                // either way the method returns without force or crack tables.
                if (result.AddNonConformities)
                {
                    // The filter is applied to the Clone result rather than to
                    // result.Result.NonConformityInSection itself. The source is the whole
                    // section's collection, not only the stage result's.
                    var nonconfInSection = result.Result.NonConformityInSection.Clone();
                    // Only critical items are kept, so this table lists just the entries that
                    // caused the early exit.
                    nonconfInSection.RemoveAllExcept(GALVENO.Services.NonConformity.NonConformitySeverity.Critical);
                    var nonConf = UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteNonconformityTable(nonconfInSection, result.Setup.NonConformity, true, true);
                    AddText(nonConf.ToString(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity);
                }
                return;
            }
            else if (res.ShortCrackWidth != null && res.ShortCrackWidth.NonConformityInSection.ExtremeSeverity == GALVENO.Services.NonConformity.NonConformitySeverity.Critical)
            {
                if (result.AddNonConformities)
                {
                    // Same handling as the stage branch. The section-wide collection is filtered,
                    // not the short result's own collection.
                    var nonconfInSection = result.Result.NonConformityInSection.Clone();
                    nonconfInSection.RemoveAllExcept(GALVENO.Services.NonConformity.NonConformitySeverity.Critical);
                    var nonConf = UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteNonconformityTable(nonconfInSection, result.Setup.NonConformity, true, true);
                    AddText(nonConf.ToString(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity);
                }
                return;
            }
            else if (res.LongCrackWidth != null && res.LongCrackWidth.NonConformityInSection.ExtremeSeverity == GALVENO.Services.NonConformity.NonConformitySeverity.Critical)
            {
                if (result.AddNonConformities)
                {
                    // Same handling as the stage branch, reached only when neither stage nor short
                    // is critical.
                    var nonconfInSection = result.Result.NonConformityInSection.Clone();
                    nonconfInSection.RemoveAllExcept(GALVENO.Services.NonConformity.NonConformitySeverity.Critical);
                    var nonConf = UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteNonconformityTable(nonconfInSection, result.Setup.NonConformity, true, true);
                    AddText(nonConf.ToString(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity);
                }
                return;
            }

            // The presenter gets both the original forces Fd and the same forces moved to
            // result.ReferencePoint, so the table can show them side by side.
            var presenterForces = new GALVENO.ConcServicePresentation.Presenters.HtmlTableForceRelatedToCss(res.Fd, Converters.ForceHelper.Move(res.Fd, result.ReferencePoint), Resources);
            var table = presenterForces.Table();
            // Fd
            if (table != null)
                AddTable(table, PrideZa.Translation.Resources.DictionaryConcreteResultsString_RecalculatedInternalForcesTo);

            // A stage result selects the stage report; without one, the standard short/long report
            // is used. The "as" cast yields null when StageCrackWidth is another type, and
            // StageCaseCrackWidth then returns at once.
            if (res.StageCrackWidth == null)
                StandardCaseCrackWidth(res);
            // phase construction
            else StageCaseCrackWidth(res.StageCrackWidth as ResSLSCrackWidthEC2);

            // Unlike the critical branches, this table uses the result's AllNonConformityInSection
            // unfiltered and is written after all crack tables.
            if (result.AddNonConformities)
            {
                var nonConf = UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteNonconformityTable(res.AllNonConformityInSection, result.Setup.NonConformity, true, true);
                AddText(nonConf.ToString(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity);
            }
        }

        /// <summary>
        /// Writes the stage report. It adds one table set for the extreme combination, then
        /// intermediate tables for each combination result.
        /// </summary>
        private void StageCaseCrackWidth(ResSLSCrackWidthEC2 resSLSCrackWidthEC2)
        {
            if (resSLSCrackWidthEC2 is null)
                return;
            var resSLSCrackWidth = resSLSCrackWidthEC2.CrackWidthExtremeCombi;
            if (resSLSCrackWidth is null)
                return;
            // When every not-input combination is null, only a no-forces summary is written in
            // place of the group summaries and detail tables.
            if (CombinationValidatorHelper.AreAllCombinationsNull(resSLSCrackWidth.NotInputCombinations))
            {
                var resultPresenter1 = new ConcServicePresentation.Presenters.HtmlTableSummaryNoForces(resSLSCrackWidth, Resources);
                var table = resultPresenter1.Table();
                if (table != null)
                    AddTable(table, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.HeaderCrackWidthTable);
            }
            else
            {
                // Exactly one check group normally matches the extreme combination's check type,
                // so at most one of these summary tables is added. The order of the checks fixes
                // nothing beyond that.
                // The summary presenters are named apart from the detail tables' presenters below (summaryResultPresenterN): the same names in the enclosing block did not compile (CS0136).
                if (TypeSLSCrackWidthCheckHelper.Groupe(resSLSCrackWidth.TypeCheck) == TypeSLSCrackWidthCheckGroupe.SummaryOfSection)
                {
                    var summaryResultPresenter5 = new ConcServicePresentation.Presenters.HtmlTableSummaryCrackWidth(Resources, resSLSCrackWidth);
                    var tableSummary5 = summaryResultPresenter5.Table();
                    if (tableSummary5 != null)
                        AddTable(tableSummary5);
                }
                if (TypeSLSCrackWidthCheckHelper.Groupe(resSLSCrackWidth.TypeCheck) == TypeSLSCrackWidthCheckGroupe.Decompression)
                {
                    var resultPresenter1 = new ConcServicePresentation.Presenters.HtmlTableSummaryDecompression(Resources, resSLSCrackWidth);
                    var tableSummary1 = resultPresenter1.Table();
                    if (tableSummary1 != null)
                        AddTable(tableSummary1);
                }
                if (TypeSLSCrackWidthCheckHelper.Groupe(resSLSCrackWidth.TypeCheck) == TypeSLSCrackWidthCheckGroupe.Sigma)
                {
                    var summaryResultPresenter2 = new ConcServicePresentation.Presenters.HtmlTableSummaryDeltaSigma(Resources, resSLSCrackWidth);
                    var tableSummary2 = summaryResultPresenter2.Table();
                    if (tableSummary2 != null)
                        AddTable(tableSummary2);
                }
                if (TypeSLSCrackWidthCheckHelper.Groupe(resSLSCrackWidth.TypeCheck) == TypeSLSCrackWidthCheckGroupe.TensileReinforcementSigma)
                {
                    var summaryResultPresenter3 = new ConcServicePresentation.Presenters.HtmlTableSummaryReinforcementSigma(Resources, resSLSCrackWidth);
                    var tableSummary3 = summaryResultPresenter3.Table();
                    if (tableSummary3 != null)
                        AddTable(tableSummary3);
                }
                if (TypeSLSCrackWidthCheckHelper.Groupe(resSLSCrackWidth.TypeCheck) == TypeSLSCrackWidthCheckGroupe.TensileStress)
                {
                    var presenterSummary6 = new ConcServicePresentation.Presenters.HtmlSummaryTableTensileStrength(Resources, resSLSCrackWidth);
                    var tableSummary6 = presenterSummary6.Table();
                    if (tableSummary6 != null)
                        AddTable(tableSummary6);
                }
                if (TypeSLSCrackWidthCheckHelper.Groupe(resSLSCrackWidth.TypeCheck) == TypeSLSCrackWidthCheckGroupe.TensileStrain)
                {
                    var presenterSummaryTensileStrain = new ConcServicePresentation.Presenters.HtmlTableSummaryTensileStrain(Resources, resSLSCrackWidth);
                    var tableSummaryTensileStrain = presenterSummaryTensileStrain.Table();
                    if (tableSummaryTensileStrain != null)
                        AddTable(tableSummaryTensileStrain);
                }
                // The six detail tables are built regardless of the check type. Each presenter
                // gets its own group, and a table is added only when the presenter returns one,
                // each under its own header.
                var resultPresenter = new ConcServicePresentation.Presenters.HtmlTableCrackWidthResult(Resources, resSLSCrackWidthEC2, TypeSLSCrackWidthCheckGroupe.SummaryOfSection);
                var table = resultPresenter.Table();
                if (table != null)
                    AddTable(table, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.HeaderCrackWidthTable);
                var resultPresenter2 = new ConcServicePresentation.Presenters.HtmlTableCrackWidthResult(Resources, resSLSCrackWidthEC2, TypeSLSCrackWidthCheckGroupe.Decompression);
                var table2 = resultPresenter2.Table();
                if (table2 != null)
                    AddTable(table2, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.HeaderDecompressionTable);
                var resultPresenter3 = new ConcServicePresentation.Presenters.HtmlTableCrackWidthResult(Resources, resSLSCrackWidthEC2, TypeSLSCrackWidthCheckGroupe.Sigma);
                var table3 = resultPresenter3.Table();
                if (table3 != null)
                    AddTable(table3, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.HeaderSigmaTable);
                var resultPresenter5 = new ConcServicePresentation.Presenters.HtmlTableCrackWidthResult(Resources, resSLSCrackWidthEC2, TypeSLSCrackWidthCheckGroupe.TensileStrain);
                var table5 = resultPresenter5.Table();
                if (table5 != null)
                    AddTable(table5, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.HeaderTensileStrainTable);
                var resultPresenter6 = new ConcServicePresentation.Presenters.HtmlTableCrackWidthResult(Resources, resSLSCrackWidthEC2, TypeSLSCrackWidthCheckGroupe.TensileStress);
                var table6 = resultPresenter6.Table();
                // The header is the resource text with a literal suffix appended; the same suffix
                // is used for the reinforcement table below.
                if (table6 != null)
                    AddTable(table6, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.HeaderTensileStressInTable + " OVS00030-6");
                // The reinforcement group uses its own presenter type; the other groups share
                // HtmlTableCrackWidthResult.
                var resultPresenter4 = new ConcServicePresentation.Presenters.HtmlTableReinforcementSigma(Resources, resSLSCrackWidthEC2, TypeSLSCrackWidthCheckGroupe.TensileReinforcementSigma);
                var table4 = resultPresenter4.Table();
                if (table4 != null)
                    AddTable(table4, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.HeaderTensileReinforcementInTable + " OVS00030-6");
            }
            // intermediate results add---------
            UI.Services.Concrete.ServicePoint.Results.Converters.CombinationTypeCrackWidthConvertor convertor = new UI.Services.Concrete.ServicePoint.Results.Converters.CombinationTypeCrackWidthConvertor();
            // Runs in both branches above. Each combination gets a header "intermediate text -
            // converted combination type", and PrepareDocumentOneCombination skips any combination
            // whose check is not WkFinal.
            foreach (var item in resSLSCrackWidthEC2.CombiResults)
            {
                var header = convertor.Convert(item.CombiType, null, null, null) as string;
                PrepareDocumentOneCombination(item, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.CrackWidthEC2Intermediate + " - " + header, false);
            }
        }

        /// <summary>
        /// Writes the standard report from the short and long sub-results. With the matching
        /// command-line argument it writes a debug-style summary for each combination instead.
        /// </summary>
        private void StandardCaseCrackWidth(ResSLSCrackWidthEC2 resSLSCrackWidthEC2)
        {
            // The match is a case-insensitive substring test on every argument. For example, an
            // argument "/CRC" or "x/crcy" selects the per-combination dump.
            if (Environment.GetCommandLineArgs().Any(x => x.IndexOf("/crc", StringComparison.OrdinalIgnoreCase) >= 0))
            {
                foreach (var item in resSLSCrackWidthEC2.CombiResults)
                {
                    ConcServicePresentation.Presenters.HtmlTableSummaryCrackWidth resultPresenter = new ConcServicePresentation.Presenters.HtmlTableSummaryCrackWidth(Resources, item as ResSLSCrackWidthOneCombiEC2);
                    UI.Common.HtmlProtocol.SimpleTable tableSummary = resultPresenter.Table();
                    // The header is the combination type and check names joined without a
                    // separator. This table is added without a null check.
                    AddTable(tableSummary, item.CombiType.ToString() + item.Check.ToString());
                }
            }
            else
            {
                // Either cast can yield null. Each later step checks its sub-result, so a missing
                // short or long result only drops its own tables.
                var resSLSCrackWidthEC2_1_1 = resSLSCrackWidthEC2.ShortCrackWidth as ResSLSCrackWidthEC2;
                var resSLSCrackWidthEC2_1_2 = resSLSCrackWidthEC2.LongCrackWidth as ResSLSCrackWidthEC2;

                string angle = null;
                // The angle text ends with a protocol line break and becomes a prefix of the short
                // summary header only. When CheckAngle has no value, angle stays null, and string
                // concatenation then adds nothing.
                if (resSLSCrackWidthEC2.CheckAngle.HasValue)
                {
                    angle = new CheckAngleConverter().Convert(resSLSCrackWidthEC2.CheckAngle.Value, typeof(string), null, Thread.CurrentThread.CurrentCulture).ToString();
                    if (!string.IsNullOrEmpty(angle))
                        angle += ProtocolHelpersCs.NewLine;
                }

                // A null SectionDocSetting means every part is printed. Otherwise the ExS flag
                // gates the short-term tables and the ExL flag gates the long-term ones.
                if (result.SectionDocSetting == null || result.SectionDocSetting.ResSLSCheckCrackWidthEC2_1_1ExS)
                {
                    if (resSLSCrackWidthEC2_1_1 != null)
                        PrepareDocumentSummary(resSLSCrackWidthEC2_1_1, angle + GALVENO.UI.Concrete.ServicePoint.Properties.Resources.CrackWidthEC2HeaderSummaryShort);
                }
                if (result.SectionDocSetting == null || result.SectionDocSetting.ResSLSCheckCrackWidthEC2_1_1ExL)
                {
                    if (resSLSCrackWidthEC2_1_2 != null)
                        PrepareDocumentSummary(resSLSCrackWidthEC2_1_2, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.CrackWidthEC2HeaderSummaryLong);
                }
                // Both summaries come before both intermediate blocks, so the protocol order is
                // short summary, long summary, short details, long details, creep.
                if (result.SectionDocSetting == null || result.SectionDocSetting.ResSLSCheckCrackWidthEC2_1_1ExS)
                {
                    if (resSLSCrackWidthEC2_1_1 != null)
                        PrepareDocument(resSLSCrackWidthEC2_1_1, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.CrackWidthEC2IntermediateShort);
                }
                if (result.SectionDocSetting == null || result.SectionDocSetting.ResSLSCheckCrackWidthEC2_1_1ExL)
                {
                    if (resSLSCrackWidthEC2_1_2 != null)
                        PrepareDocument(resSLSCrackWidthEC2_1_2, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.CrackWidthEC2IntermediateLong);
                }

                // Creep is reported only for the long-term result, and only when it has an extreme
                // combination that supplies the creep coefficient.
                if (result.SectionDocSetting == null || result.SectionDocSetting.ResSLSCheckCrackWidthEC2_1_1ExL)
                {
                    if (resSLSCrackWidthEC2_1_2 is object && resSLSCrackWidthEC2_1_2.CrackWidthExtremeCombi is object)
                        HtmlDocumentBlocksEc2.Creep(this, resSLSCrackWidthEC2_1_2.CrackWidthExtremeCombi.CreepCoefficient, result.AddExplanations);
                }
            }
        }

        /// Summary table - standard case
        void PrepareDocumentSummary(ResSLSCrackWidthEC2 resSLSCrackWidthBaseEC2, string headerSummary)
        {
            // A missing result or a missing extreme combination writes nothing, not even the
            // header.
            if (resSLSCrackWidthBaseEC2 is null)
                return;
            var resSLSCrackWidth = resSLSCrackWidthBaseEC2.CrackWidthExtremeCombi;
            if (resSLSCrackWidth is null)
                return;
            // The no-forces summary is used when every not-input combination is null. Otherwise
            // the crack-width summary is used, and it is added without a null check on the table.
            if (CombinationValidatorHelper.AreAllCombinationsNull(resSLSCrackWidth.NotInputCombinations))
            {
                var resultPresenter = new ConcServicePresentation.Presenters.HtmlTableSummaryNoForces(resSLSCrackWidth, Resources);
                var tableSummary = resultPresenter.Table();
                if (tableSummary != null)
                    AddTable(tableSummary, headerSummary);
            }
            else
            {
                var resultPresenter = new ConcServicePresentation.Presenters.HtmlTableSummaryCrackWidth(Resources, resSLSCrackWidth);
                var tableSummary = resultPresenter.Table();
                AddTable(tableSummary, headerSummary);
            }
        }

        /// One table per one combination
        void PrepareDocument(ResSLSCrackWidthEC2 resSLSCrackWidthBaseEC2, string headerTable)
        {
            if (resSLSCrackWidthBaseEC2 is null)
                return;

            // Intermediate tables are written only when the extreme combination is a WkFinal
            // check. Any other extreme type leaves this part empty.
            if (resSLSCrackWidthBaseEC2.CrackWidthExtremeCombi is null || resSLSCrackWidthBaseEC2.CrackWidthExtremeCombi.TypeCheck != TypeSLSCrackWidthCheck.WkFinal)
                return;

            // List.Find returns the first WkFinal combination or null. That combination feeds the
            // main table and the reinforcement layers.
            var combiOriginal = resSLSCrackWidthBaseEC2.CombiResults.Find(x => (x as IResSLSCrackWidthOneCombiEC2).TypeCheck == TypeSLSCrackWidthCheck.WkFinal) as IResSLSCrackWidthOneCombiEC2;

            if (combiOriginal is null)
                return;

            PrepareDocumentOneCombination(combiOriginal, headerTable, false);

            // The first combination with ShowWk1 set supplies the pressure-depth table.
            var resultDepth = resSLSCrackWidthBaseEC2.CombiResults.Find(x => (x as ResSLSCrackWidthOneCombiEC2).ShowWk1) as ResSLSCrackWidthOneCombiEC2;
            if (resultDepth != null)
            {
                var presenter = new ConcServicePresentation.Presenters.HtmlTableSummaryCrackDepth(Resources, resultDepth);
                var table = presenter.Table();
                if (table != null)
                    AddTable(table, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.HeaderPressureDepth);
            }

            // The strain-range table uses the same predicate, so it is built from the same
            // combination as the depth table.
            var resultStrain = resSLSCrackWidthBaseEC2.CombiResults.Find(x => (x as ResSLSCrackWidthOneCombiEC2).ShowWk1) as ResSLSCrackWidthOneCombiEC2;
            if (resultStrain != null)
            {
                var presenter = new GALVENO.ConcServicePresentation.Presenters.HtmlTableDeltaStrain(Resources, resultStrain);
                var table = presenter.Table();
                if (table != null)
                    AddTable(table, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.HeaderStrainRange);
            }

            // The slab reinforcement layers are written from the WkFinal combination's extremes,
            // whether or not a depth or strain table was added.
            HtmlDocumentBlocks.SlabReinforcemenLayers(this, combiOriginal.Extremes, result.ReinfSection);
        }

        /// <summary>
        /// Prepares document for one combination
        /// </summary>
        void PrepareDocumentOneCombination(IResOneCombiBase resOneCombiBase, string headerTable, bool printDetailed = false)
        {
            // The cast assumes an EC2 one-combination result; its fields decide which Sr,max
            // tables appear.
            var resOneCombi = resOneCombiBase as ResSLSCrackWidthOneCombiEC2;
            string comb = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Combination;
            string phase = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.CssPhase;

            // Combinations with a check other than WkFinal produce no output, so callers can pass
            // every combination.
            if (resOneCombi.TypeCheck != TypeSLSCrackWidthCheck.WkFinal)
                return;

            string type;
            {
                var convertor = new UI.Services.Concrete.ServicePoint.Results.Converters.CombinationTypeCrackWidthConvertor();
                type = convertor.Convert(resOneCombiBase.CombiType, null, null, null) as string;
            }

            string header = headerTable;
            // A phase adds a second header line. For example, headerTable "H", type "T" and phase
            // 2 give "H<br> - " + combination label + ": T, " + phase label + ": 2</br>".
            if (resOneCombiBase.Phase != null) header = headerTable + "<br> - " + comb + ": " + type + ", " + phase + ": " + resOneCombiBase.Phase + "</br>";

            // Sr,max tables are written only for a cracked cross-section. An uncracked one gets
            // none.
            if (resOneCombi.CrackedCrossSection)
            {

                // A null SrMaxAcc_7_11 also writes no Sr,max table.
                if (resOneCombi.SrMaxAcc_7_11 != null)
                {
                    // The three-part 7_11 tables are used when the flag is true or when Sr_max is
                    // NaN. For example, flag false with Sr_max NaN still takes this branch. The
                    // header is put only on the first part.
                    if (resOneCombi.SrMaxAcc_7_11 == true || Double.IsNaN(resOneCombi.Sr_max))
                    {
                        var resultPresenter1st = new ConcServicePresentation.Presenters.HtmlTableCrackWidthSrMax_7_11_1st(Resources, resOneCombi);
                        var table = resultPresenter1st.Table();
                        if (table != null)
                            AddTable(table, header);

                        var resultPresenter2nd = new ConcServicePresentation.Presenters.HtmlTableCrackWidthSrMax_7_11_2nd(Resources, resOneCombi);
                        var table2 = resultPresenter2nd.Table();
                        if (table2 != null)
                            AddTable(table2);

                        var resultPresenter3rd = new ConcServicePresentation.Presenters.HtmlTableCrackWidthSrMax_7_11_3rd(Resources, resOneCombi);
                        var table3 = resultPresenter3rd.Table();
                        if (table3 != null)
                            AddTable(table3);
                    }
                    else
                    {
                        // Reached only when the flag is false and Sr_max is a number; a single
                        // 7_14 table carries the header.
                        var resultPresenter = new ConcServicePresentation.Presenters.HtmlTableCrackWidthSrMax_7_14(Resources, resOneCombi);
                        var table = resultPresenter.Table();
                        if (table != null)
                            AddTable(table, header);
                    }
                }
            }


            if (printDetailed)
                HtmlDocumentBlocks.DetailedComponentResultsNoLimits(this, resOneCombi.Plane, resOneCombi.Extremes, GALVENO.Concrete.SingleCheckProject.Protocol.DetailedResultInPoint.Detailed, GALVENO.Concrete.SingleCheckProject.Protocol.DetailedResultInPoint.Detailed, GALVENO.Concrete.SingleCheckProject.Protocol.DetailedResultInPoint.Detailed,
                    result.AddNonConformities, string.Empty);
        }
    }
}

/*
 * Builds the report chapter for the EC2 stress limitation check from a ResultCheckViewModel
 * supplied as DataContext, and rebuilds it whenever that context changes. SetItemsSource reads up
 * to three partial results (stage, short-term, long-term) and writes the chapter in this order:
 * description, recalculated forces, one summary per part, detailed tables per part, creep, slab
 * reinforcement layers and nonconformities. PrepareDocumentSummary and PrepareDocument each handle
 * one partial result. SectionDocSetting flags decide whether the short-term and long-term parts
 * appear. An error in any part ends the chapter after its description, with at most an error-only
 * nonconformity table.
 */
using System;
using System.Windows;
using GALVENO.UI.Common;
using GALVENO.Services.Component;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using PrideZa.Translation;
using CI.ConcCalculations;
using CI.v3DEngine;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Common.HtmlProtocol.Extensions;
using System.Windows.Controls;
using GALVENO.Services.Concrete.ServicePoint.Calculations;
using GALVENO.Services.Setup;
using GALVENO.Services.Concrete.ServicePoint.Results.AnalysisOutputCustomization;
using GALVENO.Services.NonConformity;
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Ec2
{
    /// <summary>
    /// Stress limitation.
    /// </summary>
    public class ChapterStressLimitationEC2 : GALVENO.UI.Common.HtmlProtocolChapter
    {
        /// <summary>
        /// View model of the current DataContext, kept so the later steps of SetItemsSource can
        /// read AddNonConformities, Setup, ReferencePoint, AnnexCode, SectionDocSetting and
        /// ReinfSection from it.
        /// </summary>
        private GALVENO.Services.Concrete.ServicePoint.Results.ResultCheckViewModel result;

        public ChapterStressLimitationEC2()
        {
            DataContextChanged += OnDataContextChanged;
        }

        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as ChapterStressLimitationEC2).SetItemsSource();
        }

        /// <summary>
        /// Runs on every DataContext change and assumes the context is a ResultCheckViewModel whose
        /// Result is a ResSLSStressLimitationEC2.
        /// </summary>
        private void SetItemsSource()
        {
            // Merged first, so the dictionary is already part of Resources when Resources is
            // handed to each table presenter below.
            Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new System.Uri("pack://application:,,,/CI.ConcServicePresentation;component/Presenters/ResultsPresentations/DictionaryConcreteResults.xaml") });
            result = DataContext as ResultCheckViewModel;

            var resSLSStressLimitationEC2 = (DataContext as ResultCheckViewModel).Result as ResSLSStressLimitationEC2;
            var resSLSStressLimitationEC2Stage = resSLSStressLimitationEC2.StageStressLimitation;
            var resSLSStressLimitationEC2Short = resSLSStressLimitationEC2.ShortStressLimitation;
            var resSLSStressLimitationEC2Long = resSLSStressLimitationEC2.LongStressLimitation;

            // The description is written before the early returns, so the chapter keeps it even
            // when nothing else is shown.
            AddChapterDestription(GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ChapterDescriptionStressLimitation, 1);
            // With none of the three partial results present, the chapter ends after its
            // description.
            if (resSLSStressLimitationEC2Stage == null && resSLSStressLimitationEC2Short == null && resSLSStressLimitationEC2Long == null)
            {
                return;
            }

            // Errors are checked in the order stage, short-term, long-term. The first part whose
            // extreme severity is Error stops the chapter, so no forces or detail tables are
            // written for any part.
            if ((resSLSStressLimitationEC2Stage != null) && (resSLSStressLimitationEC2Stage.NonConformityInSection.ExtremeSeverity == NonConformitySeverity.Error))
            {
                if (this.result.AddNonConformities)
                {
                    // The table lists the nonconformities of the whole result, not only those of
                    // this part, filtered to Error entries. RemoveAllExcept is applied to the
                    // value returned by Clone() rather than directly to the result's
                    // NonConformityInSection.
                    var nonconformities = this.result.Result.NonConformityInSection.Clone();
                    nonconformities.RemoveAllExcept(NonConformitySeverity.Error);
                    AddText(ProtocolHelpersCs.WriteNonconformityTable(nonconformities, this.result.Setup.NonConformity).ToString(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity);
                }
                return;
            }
            // Same handling as the stage branch, reached only when the stage part has no error.
            if ((resSLSStressLimitationEC2Short != null) && (resSLSStressLimitationEC2Short.NonConformityInSection.ExtremeSeverity == NonConformitySeverity.Error))
            {
                if (this.result.AddNonConformities)
                {
                    var nonconformities = this.result.Result.NonConformityInSection.Clone();
                    nonconformities.RemoveAllExcept(NonConformitySeverity.Error);
                    AddText(ProtocolHelpersCs.WriteNonconformityTable(nonconformities, this.result.Setup.NonConformity).ToString(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity);
                }
                return;
            }
            // Reached only when neither the stage nor the short-term part has an error.
            if ((resSLSStressLimitationEC2Long != null) && (resSLSStressLimitationEC2Long.NonConformityInSection.ExtremeSeverity == NonConformitySeverity.Error))
            {
                if (this.result.AddNonConformities)
                {
                    var nonconformities = this.result.Result.NonConformityInSection.Clone();
                    nonconformities.RemoveAllExcept(NonConformitySeverity.Error);
                    AddText(ProtocolHelpersCs.WriteNonconformityTable(nonconformities, this.result.Setup.NonConformity).ToString(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity);
                }
                return;
            }

            // Shows the design forces Fd next to Fd moved to the view model's ReferencePoint. The
            // table is added only when the presenter returns one.
            var fdTable = new HtmlTableForceRelatedToCss(resSLSStressLimitationEC2.Fd, ForceHelper.Move(resSLSStressLimitationEC2.Fd, this.result.ReferencePoint), Resources).Table();
            if (fdTable != null)
            {
                AddTable(fdTable, PrideZa.Translation.Resources.DictionaryConcreteResultsString_RecalculatedInternalForcesTo, false);
            }

            // Prefix for the short-term summary header only. Example: if the converter turns
            // CheckAngle into a non-empty text, the header becomes that text, a protocol line
            // break, then StressLimitationEC2HeaderSummaryShort. With no CheckAngle, or an empty
            // text, the header is unchanged.
            var combinationName = string.Empty;
            if (resSLSStressLimitationEC2.CheckAngle != null)
            {
                // The angle value is converted with the current thread culture.
                combinationName = new GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters.CheckAngleConverter().Convert(resSLSStressLimitationEC2.CheckAngle.Value, typeof(string), null, System.Threading.Thread.CurrentThread.CurrentCulture).ToString();
                if (!string.IsNullOrEmpty(combinationName)) combinationName += ProtocolHelpersCs.NewLine;

            }

            // Summaries for all present parts come before any detailed table, in the fixed order
            // stage, short-term, long-term.
            if (resSLSStressLimitationEC2Stage != null)
            {
                PrepareDocumentSummary(result.AnnexCode, resSLSStressLimitationEC2Stage, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.StressLimitationEC2HeaderSummary);
            }
            // A missing SectionDocSetting shows the short-term part; otherwise its
            // ResSLSStressLimitationECENExS flag decides. The same test guards the short-term
            // detail tables below.
            if ((result.SectionDocSetting == null) || ((result.SectionDocSetting != null) && (result.SectionDocSetting.ResSLSStressLimitationECENExS)))
            {
                if (resSLSStressLimitationEC2Short != null)
                {
                    PrepareDocumentSummary(result.AnnexCode, resSLSStressLimitationEC2Short, combinationName + GALVENO.UI.Concrete.ServicePoint.Properties.Resources.StressLimitationEC2HeaderSummaryShort);
                }
            }
            // Same rule for the long-term part using ResSLSStressLimitationECENExL. It also guards
            // the long-term detail tables and the creep block further down.
            if ((result.SectionDocSetting == null) || ((result.SectionDocSetting != null) && (result.SectionDocSetting.ResSLSStressLimitationECENExL)))
            {
                if (resSLSStressLimitationEC2Long != null)
                {
                    PrepareDocumentSummary(result.AnnexCode, resSLSStressLimitationEC2Long, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.StressLimitationEC2HeaderSummaryLong);
                }
            }

            if (resSLSStressLimitationEC2Stage != null)
            {
                // Only the stage part passes a decisive-fibre header, so only it can get the
                // decisive concrete fibre table. The short-term and long-term calls pass
                // string.Empty to omit it.
                PrepareDocument(result.AnnexCode, resSLSStressLimitationEC2Stage,
                    GALVENO.UI.Concrete.ServicePoint.Properties.Resources.StressLimitationEC2HeaderDetailedConcrete,
                    GALVENO.UI.Concrete.ServicePoint.Properties.Resources.StressLimitationEC2HeaderDetailedReinforcement,
                    GALVENO.UI.Concrete.ServicePoint.Properties.Resources.StressLimitationEC2HeaderDetailedTendons,
                    GALVENO.UI.Concrete.ServicePoint.Properties.Resources.HeaderDecisiveConcreteFiber
                    );
            }
            if ((result.SectionDocSetting == null) || ((result.SectionDocSetting != null) && (result.SectionDocSetting.ResSLSStressLimitationECENExS)))
            {
                if (resSLSStressLimitationEC2Short != null)
                {
                    PrepareDocument(result.AnnexCode, resSLSStressLimitationEC2Short,
                        GALVENO.UI.Concrete.ServicePoint.Properties.Resources.StressLimitationEC2HeaderDetailedConcreteShort,
                        GALVENO.UI.Concrete.ServicePoint.Properties.Resources.StressLimitationEC2HeaderDetailedReinforcementShort,
                        GALVENO.UI.Concrete.ServicePoint.Properties.Resources.StressLimitationEC2HeaderDetailedTendonsShort,
                        string.Empty);
                }
            }
            if ((result.SectionDocSetting == null) || ((result.SectionDocSetting != null) && (result.SectionDocSetting.ResSLSStressLimitationECENExL)))
            {
                if (resSLSStressLimitationEC2Long != null)
                {
                    PrepareDocument(result.AnnexCode, resSLSStressLimitationEC2Long,
                        GALVENO.UI.Concrete.ServicePoint.Properties.Resources.StressLimitationEC2HeaderDetailedConcreteLong,
                        GALVENO.UI.Concrete.ServicePoint.Properties.Resources.StressLimitationEC2HeaderDetailedReinforcementLong,
                        GALVENO.UI.Concrete.ServicePoint.Properties.Resources.StressLimitationEC2HeaderDetailedTendonsLong,
                        string.Empty);
                }
            }

            if ((result.SectionDocSetting == null) || ((result.SectionDocSetting != null) && (result.SectionDocSetting.ResSLSStressLimitationECENExL)))
            {
                // Creep is written only when the long-term part is enabled, exists and has an
                // extreme combination, which supplies the creep coefficient.
                if ((resSLSStressLimitationEC2Long != null) && (resSLSStressLimitationEC2Long.StressLimitationExtremeCombi != null))
                {
                    HtmlDocumentBlocksEc2.Creep(this, resSLSStressLimitationEC2Long.StressLimitationExtremeCombi.CreepCoefficient, result.AddExplanations, true);
                }
            } 

            // Slab reinforcement layers use the extremes of the whole result and the view model's
            // reinforced section, whichever parts were shown.
            HtmlDocumentBlocks.SlabReinforcemenLayers(this, resSLSStressLimitationEC2.Extremes, result.ReinfSection);

            // Unlike the error branches above, this lists all nonconformities of the whole result,
            // unfiltered.
            if (result.AddNonConformities)
            {
                AddText(ProtocolHelpersCs.WriteNonconformityTable(resSLSStressLimitationEC2.NonConformityInSection, this.result.Setup.NonConformity).ToString(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity);
            }
        }

        /// <summary>
        /// Writes the detailed tables for one partial result. Nothing is written when the result or
        /// its extreme combination is null, and each of the up to four tables is added only if its
        /// presenter returns one.
        /// </summary>
        private void PrepareDocument(NationalAnnexCode annexCode, ResSLSStressLimitationEC2 resSLSStressLimitationEC2, string headerConcrete, string headerReinforcement, string headerTendons, string headerDecission)
        {
            if (resSLSStressLimitationEC2 == null)
            {
                return;
            }

            if (resSLSStressLimitationEC2.StressLimitationExtremeCombi == null)
            {
                return;
            }
            var concreteTable = new GALVENO.ConcServicePresentation.Presenters.HtmlTableConcreteStressLimitationResult(Resources, resSLSStressLimitationEC2, annexCode).Table();
            if (concreteTable != null)
            {
                AddTable(concreteTable, headerConcrete, false);
            }

            var reinforcementTable = new GALVENO.ConcServicePresentation.Presenters.HtmlTableReinforcementStressLimitationResult(Resources, resSLSStressLimitationEC2, annexCode).Table();
            if (reinforcementTable != null)
            {
                AddTable(reinforcementTable, headerReinforcement, false);
            }

            var tendonTable = new GALVENO.ConcServicePresentation.Presenters.HtmlTableTendonStressLimitationResult(Resources, resSLSStressLimitationEC2, annexCode).Table();
            if (tendonTable != null)
            {
                AddTable(tendonTable, headerTendons, false);
            }

            // An empty header is the caller's way to omit the decisive fibre table.
            if (headerDecission != string.Empty)
            {
                var decisiveShearTable = new GALVENO.ConcServicePresentation.Presenters.HtmlTableDecisiveConcreteFiber(Resources, resSLSStressLimitationEC2, annexCode).Table();
                if (decisiveShearTable != null)
                {
                    AddTable(decisiveShearTable, headerDecission, false);
                }
            }
        }

        /// <summary>
        /// Writes one summary table for a partial result under the given header, choosing between
        /// two presenters.
        /// </summary>
        private void PrepareDocumentSummary(NationalAnnexCode annexCode, ResSLSStressLimitationEC2 resSLSStressLimitationEC2, string headerSummary)
        {
            if (resSLSStressLimitationEC2 == null)
            {
                return;
            }
            SimpleTable summaryTable;
            // When CombinationValidatorHelper.AreAllCombinationsNull reports true for
            // NotInputCombinations, the no-forces summary is used. Otherwise the stress limitation
            // summary with the national annex code is used. Either table is added without a null
            // check.
            if (CombinationValidatorHelper.AreAllCombinationsNull(resSLSStressLimitationEC2.NotInputCombinations))
            {
                summaryTable = new GALVENO.ConcServicePresentation.Presenters.HtmlTableSummaryNoForces(resSLSStressLimitationEC2, Resources).Table();
                AddTable(summaryTable, headerSummary, false);
                return;
            }

            summaryTable = new GALVENO.ConcServicePresentation.Presenters.HtmlTableSummaryStressLimitation(Resources, resSLSStressLimitationEC2, annexCode).Table();
            AddTable(summaryTable, headerSummary, false);
        }
    }
}

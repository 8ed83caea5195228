/*
 * Builds the HTML protocol chapters for four serviceability checks (crack width, stiffness,
 * deflection and brittle failure) from the result held in a ResultCheckViewModel data context.
 * Each chapter class subscribes to its own DataContextChanged in the constructor. On each change
 * it merges a presentation resource dictionary, casts the view model's Result to its
 * check-specific type and returns without output when that cast fails. The crack width, stiffness
 * and brittle failure chapters first look for a part whose worst severity is a nonconformity; if
 * one is found they write only the nonconformity list, filtered to that severity, and stop.
 * Otherwise they add the description and result tables through AddChapterDestription, AddTable and
 * AddText, ending with the full nonconformity list when the view model's AddNonConformities is
 * set.
 */
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using Prism.Ioc;
using System.Windows;
using System.Windows.Controls;
using NonConformity = GALVENO.Services.NonConformity;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// Crack width chapter: recalculated forces, a summary and, for the short- and long-term parts,
	/// result and parameter tables, with a creep block after the long-term part.
	/// </summary>
	public class ChapterCrackWidthSIA : HtmlProtocolChapter
	{
		/// <summary>
		/// Set on each rebuild from DataContext; SetItemsSource later reads AddNonConformities,
		/// AddExplanations, Setup and ReferencePoint from it.
		/// </summary>
		ResultCheckViewModel result;

		public ChapterCrackWidthSIA()
		{
			// The handler is attached per instance, so every later DataContext assignment runs
			// SetItemsSource again for this chapter.
			DataContextChanged += new DependencyPropertyChangedEventHandler(OnDataContextChanged);
		}

		/// <summary>
		/// Static handler; sender is the chapter whose constructor subscribed, so the cast yields
		/// that instance.
		/// </summary>
		private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			(sender as ChapterCrackWidthSIA).SetItemsSource();
		}


		/// <summary>
		/// Fills the chapter from the current data context; the order of the early returns decides
		/// which tables a given result gets.
		/// </summary>
		private void SetItemsSource()
		{
			result = DataContext as ResultCheckViewModel;

			// Merged before any table builder runs, because every builder below receives this
			// chapter's Resources.
			Resources.MergedDictionaries.Add(new ResourceDictionary()
			{
				Source = new System.Uri(@"pack://application:,,,/CI.ConcServicePresentation;component/Presenters/ResultsPresentationSIA/DictionaryConcreteResultsSia.xaml")
			}
			);


			// The stage, short and long results are all read from this cast, so a result of
			// another type makes resSLSCrackWidthSIA null and the chapter stays empty, as in the
			// stiffness, deflection and brittle-failure chapters.
			ResSLSCrackWidthSIA resSLSCrackWidthSIA = result?.Result as ResSLSCrackWidthSIA;

			// A missing view model also ends here, since the null-conditional access above yields
			// null.
			if (resSLSCrackWidthSIA == null)
				return;

			// Both term parts use the same cast as the parent, so a part of another type becomes
			// null and its tables are skipped later, while the checks on the untyped properties
			// below still see it.
			ResSLSCrackWidthSIA resSLSCrackWidthShortSIA = resSLSCrackWidthSIA.ShortCrackWidth as ResSLSCrackWidthSIA;
			ResSLSCrackWidthSIA resSLSCrackWidthLongSIA = resSLSCrackWidthSIA.LongCrackWidth as ResSLSCrackWidthSIA;

			// With no stage, short or long part there is nothing to report, so the chapter gets
			// not even the forces table.
			if (resSLSCrackWidthSIA.StageCrackWidth == null && resSLSCrackWidthSIA.ShortCrackWidth == null && resSLSCrackWidthSIA.LongCrackWidth == null)
				return;


			GALVENO.UI.Common.HtmlProtocol.SimpleTable simpleTableFd;


			string checkAngleFormatedString;

			// Parts are tested in the order stage, short, long; the first whose extreme severity
			// is a nonconformity ends the chapter, so a failed check gets no forces, description
			// or result tables.
			if (resSLSCrackWidthSIA.StageCrackWidth != null && resSLSCrackWidthSIA.StageCrackWidth.NonConformityInSection.ExtremeSeverity == NonConformity.NonConformitySeverity.Nonconformity)
			{
				// Without AddNonConformities this case leaves the chapter empty, because the
				// return follows either way.
				if (result.AddNonConformities)
				{
					// The clone keeps RemoveAllExcept from changing the result's own list; the
					// list is taken from the whole result, not from the failing part, and is
					// reduced to entries of Nonconformity severity.
					var nonconforminesInSection = result.Result.NonConformityInSection.Clone();
					nonconforminesInSection.RemoveAllExcept(NonConformity.NonConformitySeverity.Nonconformity);
					AddText(ProtocolHelpersCs.WriteNonconformityTable(nonconforminesInSection, result.Setup.NonConformity).ToString(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity);
				}
				return;
			}
			else if (resSLSCrackWidthSIA.ShortCrackWidth != null && resSLSCrackWidthSIA.ShortCrackWidth.NonConformityInSection.ExtremeSeverity == NonConformity.NonConformitySeverity.Nonconformity)
			{
				if (result.AddNonConformities)
				{
					var nonconforminesInSection = result.Result.NonConformityInSection.Clone();
					nonconforminesInSection.RemoveAllExcept(NonConformity.NonConformitySeverity.Nonconformity);
					AddText(ProtocolHelpersCs.WriteNonconformityTable(nonconforminesInSection, result.Setup.NonConformity).ToString(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity);
				}
				return;
			}
			else if (resSLSCrackWidthSIA.LongCrackWidth != null && resSLSCrackWidthSIA.LongCrackWidth.NonConformityInSection.ExtremeSeverity == NonConformity.NonConformitySeverity.Nonconformity)
			{
				if (result.AddNonConformities)
				{
					var nonconforminesInSection = result.Result.NonConformityInSection.Clone();
					nonconforminesInSection.RemoveAllExcept(NonConformity.NonConformitySeverity.Nonconformity);
					AddText(ProtocolHelpersCs.WriteNonconformityTable(nonconforminesInSection, result.Setup.NonConformity).ToString(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity);
				}
				return;
			}
			else
			{
				// The forces table receives Fd as stored together with Fd moved by
				// ForceHelper.Move to the view model's reference point.
				simpleTableFd = new GALVENO.ConcServicePresentation.Presenters. HtmlTableForceRelatedToCss(resSLSCrackWidthSIA.Fd, ForceHelper.Move(resSLSCrackWidthSIA.Fd, result.ReferencePoint), Resources).Table();
                if (simpleTableFd != null)
					AddTable(simpleTableFd, PrideZa.Translation.Resources.DictionaryConcreteResultsString_RecalculatedInternalForcesTo, false);
				// In this chapter the description comes after the forces table.
				AddChapterDestription(GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ChapterDescriptionCrackWidth);


				// Remains null when the result has no check angle and is then passed as a null
				// header for the summary table.
				checkAngleFormatedString = null;
				if (resSLSCrackWidthSIA.CheckAngle != null)
					checkAngleFormatedString = new CheckAngleConverter().Convert(resSLSCrackWidthSIA.CheckAngle, typeof(string), null, System.Threading.Thread.CurrentThread.CurrentCulture).ToString();

				// When AreAllCombinationsNull reports true for the not-input combinations, only
				// the no-forces summary is written and the term tables are skipped.
				if (CombinationValidatorHelper.AreAllCombinationsNull(resSLSCrackWidthSIA.NotInputCombinations))
				{
					GALVENO.UI.Common.HtmlProtocol.SimpleTable tableSummary = new GALVENO.ConcServicePresentation.Presenters.HtmlTableSummaryNoForces(resSLSCrackWidthSIA, Resources).Table();
                    AddTable(tableSummary);
				}
				else
				{
                    // The summary is built from the extreme combination cast to the SIA
                    // one-combination type; the last argument tells the builder whether a stage
                    // part exists.
                    SimpleTable tableSummary = new GALVENO.ConcServicePresentation.Presenters.HtmlTableSummaryCrackWidthSIA(Resources, resSLSCrackWidthSIA.CrackWidthExtremeCombi as ResSLSCrackWidthOneCombiSIA, resSLSCrackWidthSIA.StageCrackWidth != null).Table();
					if (tableSummary != null)
						AddTable(tableSummary, checkAngleFormatedString);

					// Each typed term part gets its result table under an SIA header, then its
					// parameter tables under the shared summary header.
					if (resSLSCrackWidthShortSIA != null)
					{
						GALVENO.UI.Common.HtmlProtocol.SimpleTable tableShortTerm = new GALVENO.ConcServicePresentation.Presenters.HtmlTableCrackWidthResultSIA(Resources, resSLSCrackWidthShortSIA).Table();
						if (tableShortTerm != null)
							AddTable(tableShortTerm, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.HeaderCrackWidthTableSIAShort);
						IntermediateResults(resSLSCrackWidthShortSIA, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.CrackWidthEC2HeaderSummaryShort);
					}

					if (resSLSCrackWidthLongSIA != null)
					{
						GALVENO.UI.Common.HtmlProtocol.SimpleTable tableLongTerm = new GALVENO.ConcServicePresentation.Presenters.HtmlTableCrackWidthResultSIA(Resources, resSLSCrackWidthLongSIA).Table();
						if (tableLongTerm != null)
							AddTable(tableLongTerm, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.HeaderCrackWidthTableSIALong);
						IntermediateResults(resSLSCrackWidthLongSIA, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.CrackWidthEC2HeaderSummaryLong);

						// Creep is written only for the long-term part and only when it has an
						// extreme combination; AddExplanations is passed through to the block.
						if (resSLSCrackWidthLongSIA != null && resSLSCrackWidthLongSIA.CrackWidthExtremeCombi != null)
							HtmlDocumentBlocksSIA.Creep(this, resSLSCrackWidthLongSIA.CrackWidthExtremeCombi.CreepCoefficient, result.AddExplanations);
                    }
				}
				// In the passing path the list is not filtered, so entries of every severity are
				// written, not only nonconformities.
				if (result.AddNonConformities)
					AddText(ProtocolHelpersCs.WriteNonconformityTable(resSLSCrackWidthSIA.NonConformityInSection, result.Setup.NonConformity).ToString(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity);
			}
		}

		/// <summary>
		/// Writes the detailed crack width parameters of one term part. It returns without output
		/// when the part is null, when its extreme combination is not the SIA one-combination type,
		/// or when the conditions below fail.
		/// </summary>
		private void IntermediateResults(ResSLSCrackWidthSIA resSLSCrackWidthBaseSIA, string headerTable)
		{
			if (resSLSCrackWidthBaseSIA == null)
				return;

			ResSLSCrackWidthOneCombiSIA resSLSCrackWidthOneCombiSIA = resSLSCrackWidthBaseSIA.CrackWidthExtremeCombi as ResSLSCrackWidthOneCombiSIA;

			if (resSLSCrackWidthOneCombiSIA == null)
				return;

			// Both tables need CrackedCrossSection to be true and CrackWidthDetailedSIA to be set,
			// so an uncracked section shows only the result table its caller wrote.
			if (resSLSCrackWidthOneCombiSIA.CrackedCrossSection && resSLSCrackWidthOneCombiSIA.CrackWidthDetailedSIA != null)
			{
				GALVENO.UI.Common.HtmlProtocol.SimpleTable tableSummary1stPart = new GALVENO.ConcServicePresentation.Presenters.HtmlTableCrackWidthParameterSIA_1st(Resources, resSLSCrackWidthOneCombiSIA).Table();
                if (tableSummary1stPart != null)
					AddTable(tableSummary1stPart, headerTable);
				// The second part carries no header and follows the first table under headerTable.
				GALVENO.UI.Common.HtmlProtocol.SimpleTable tableSummary2ndPart = new GALVENO.ConcServicePresentation.Presenters.HtmlTableCrackWidthParameterSIA_2nd(Resources, resSLSCrackWidthOneCombiSIA).Table();
                if (tableSummary2ndPart != null)
					AddTable(tableSummary2ndPart);
            }
		}
	}


	/// <summary>
	/// Stiffness chapter: forces, then summaries, intermediate results and cross-section
	/// characteristics for the short and long parts, followed by shrinkage and creep for the long
	/// part.
	/// </summary>
	public class ChapterStiffnessSIA : HtmlProtocolChapter
	{
		ResultCheckViewModel result;

		public ChapterStiffnessSIA()
		{
			DataContextChanged += new DependencyPropertyChangedEventHandler(OnDataContextChanged);
		}

		private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			(sender as ChapterStiffnessSIA).SetItemsSource();
		}


		private void SetItemsSource()
		{
			// Always true here; it is passed unchanged to the summary and characteristics
			// builders, so both tables use the same setting.
			bool toCenterOfGravityOfTransformedCSS = true;

			// This chapter merges the ResultsPresentations dictionary, not the SIA dictionary that
			// the other chapters merge.
			Resources.MergedDictionaries.Add(new ResourceDictionary()
			{
				Source = new System.Uri(@"pack://application:,,,/CI.ConcServicePresentation;component/Presenters/ResultsPresentations/DictionaryConcreteResults.xaml")
			}
			);

			this.result = this.DataContext as ResultCheckViewModel;

			ResSLSStiffnessSIA resSLSStiffnessSIA = result.Result as ResSLSStiffnessSIA;

			if (resSLSStiffnessSIA == null)
				return;

			// When no short-term part of the SIA type exists, the stage part is used in its place;
			// the long-term part falls back to StageStiffnessLong in the same way.
			ResSLSStiffnessSIA resSLSStiffnessShortSIA = resSLSStiffnessSIA.ShortStiffness as ResSLSStiffnessSIA;

			if (resSLSStiffnessShortSIA == null)
				resSLSStiffnessShortSIA = resSLSStiffnessSIA.StageStiffness as ResSLSStiffnessSIA;

			ResSLSStiffnessSIA resSLSStiffnessLongSIA = resSLSStiffnessSIA.LongStiffness as ResSLSStiffnessSIA;

			if (resSLSStiffnessLongSIA == null)
				resSLSStiffnessLongSIA = resSLSStiffnessSIA.StageStiffnessLong as ResSLSStiffnessSIA;

			// Unlike the crack width chapter, the forces table is written before the test for
			// missing parts, so a result with neither part still shows its forces.
			GALVENO.UI.Common.HtmlProtocol.SimpleTable simpleTableFd = new GALVENO.ConcServicePresentation.Presenters.HtmlTableForceRelatedToCss(resSLSStiffnessSIA.Fd, ForceHelper.Move(resSLSStiffnessSIA.Fd, result.ReferencePoint), Resources).Table();
            if (simpleTableFd != null)
				AddTable(simpleTableFd, PrideZa.Translation.Resources.DictionaryConcreteResultsString_RecalculatedInternalForcesTo);

			// With neither a short nor a long part, the forces table is the whole chapter.
			if (resSLSStiffnessShortSIA == null && resSLSStiffnessLongSIA == null)
				return;

			// Short is tested before long; either failing ends the chapter after the filtered
			// nonconformity list, leaving the forces table above it.
			if (resSLSStiffnessShortSIA != null && resSLSStiffnessShortSIA.NonConformityInSection.ExtremeSeverity == NonConformity.NonConformitySeverity.Nonconformity)
			{
				if (result.AddNonConformities)
				{
					var nonconforminesInSection = result.Result.NonConformityInSection.Clone();
					nonconforminesInSection.RemoveAllExcept(NonConformity.NonConformitySeverity.Nonconformity);
					AddText(ProtocolHelpersCs.WriteNonconformityTable(nonconforminesInSection, result.Setup.NonConformity).ToString(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity);
				}
				return;
			}
			else if (resSLSStiffnessLongSIA != null && resSLSStiffnessLongSIA.NonConformityInSection.ExtremeSeverity == NonConformity.NonConformitySeverity.Nonconformity)
			{
				if (result.AddNonConformities)
				{
					var nonconforminesInSection = result.Result.NonConformityInSection.Clone();
					nonconforminesInSection.RemoveAllExcept(NonConformity.NonConformitySeverity.Nonconformity);
					AddText(ProtocolHelpersCs.WriteNonconformityTable(nonconforminesInSection, result.Setup.NonConformity).ToString(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity);
				}
				return;
			}
			else
			{
				// Add chapter destription
				AddChapterDestription(GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ChapterDescriptionStiffness);

				// Check null combinations
				bool EC2shortStiffnessCalculated = false;

				bool EC2longStiffnessCalculated = false;

				// A part counts as calculated only when it exists and AreAllCombinationsNull is
				// false for its not-input combinations.
				if (resSLSStiffnessShortSIA != null)
					EC2shortStiffnessCalculated = !CombinationValidatorHelper.AreAllCombinationsNull(resSLSStiffnessShortSIA.NotInputCombinations);

				if (resSLSStiffnessLongSIA != null)
					EC2longStiffnessCalculated = !CombinationValidatorHelper.AreAllCombinationsNull(resSLSStiffnessLongSIA.NotInputCombinations);

				// If either part is calculated, tables are written for every non-null part, so a
				// part without calculated combinations can appear beside one that has them. Both
				// summaries come first, then the intermediate results and characteristics for each
				// part.
				if (EC2shortStiffnessCalculated || EC2longStiffnessCalculated)
				{
					// display summary table
					if (resSLSStiffnessShortSIA != null)
						PrepareDocumentSummary(resSLSStiffnessShortSIA, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNameStiffnessShortterm, toCenterOfGravityOfTransformedCSS);
					if (resSLSStiffnessLongSIA != null)
						PrepareDocumentSummary(resSLSStiffnessLongSIA, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNameStiffnessLongtterm, toCenterOfGravityOfTransformedCSS);

					// display intermediate result table
					if (resSLSStiffnessShortSIA != null)
					{
						PrepareDocumentImmediateResults(resSLSStiffnessShortSIA, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNameStiffnessIntermediateResultsShort);

						PrepareDocumentCrossSectionCharacteristics(resSLSStiffnessShortSIA, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNameStiffnessCharacteristicsShort, toCenterOfGravityOfTransformedCSS);
					}
					if (resSLSStiffnessLongSIA != null)
					{
						PrepareDocumentImmediateResults(resSLSStiffnessLongSIA, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNameStiffnessIntermediateResultsLong);
						PrepareDocumentCrossSectionCharacteristics(resSLSStiffnessLongSIA, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNameStiffnessCharacteristicsLong, toCenterOfGravityOfTransformedCSS);
					}
				}

				// Shrinkage and creep lie outside the calculated test, so they appear for a long
				// part with an extreme combination even when no summary was written.
				if (resSLSStiffnessLongSIA != null && resSLSStiffnessLongSIA.StiffnessExtremeCombi != null && resSLSStiffnessLongSIA.StiffnessExtremeCombi.ShrinkageCoefficient != null)
				{
					var resSLSStiffnessOneCombiSIA = resSLSStiffnessLongSIA.StiffnessExtremeCombi as ResSLSStiffnessOneCombi;
					GALVENO.UI.Common.HtmlProtocol.SimpleTable tableShrinkage = new GALVENO.ConcServicePresentation.Presenters.HtmlTableShrinkage(Resources, resSLSStiffnessOneCombiSIA).Table();
                    if (tableShrinkage != null)
						AddTable(tableShrinkage, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableShrinkage);
				}

				if (resSLSStiffnessLongSIA != null && resSLSStiffnessLongSIA.StiffnessExtremeCombi != null)
					HtmlDocumentBlocksSIA.Creep(this, resSLSStiffnessLongSIA.StiffnessExtremeCombi.CreepCoefficient, result.AddExplanations);

				// As in the crack width chapter, the closing list is unfiltered and covers the
				// whole result.
				if (result.AddNonConformities)
					AddText(ProtocolHelpersCs.WriteNonconformityTable(resSLSStiffnessSIA.NonConformityInSection, result.Setup.NonConformity).ToString(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity);
			}
		}

		/// <summary>
		/// Writes the intermediate results of one part. The cast here targets
		/// ResSLSStiffnessOneCombi, while the other two helpers cast to ResSLSStiffnessOneCombiSIA,
		/// so an extreme combination that passes only this cast gets only this table.
		/// </summary>
		private void PrepareDocumentImmediateResults(ResSLSStiffnessSIA resSLSStiffnessBaseSIA, string headerTable)
		{
			if (resSLSStiffnessBaseSIA == null)
				return;

			ResSLSStiffnessOneCombi resSLSStiffnessOneCombiSlsSIA = resSLSStiffnessBaseSIA.StiffnessExtremeCombi as ResSLSStiffnessOneCombi;

			if (resSLSStiffnessOneCombiSlsSIA == null)
				return;

			GALVENO.UI.Common.HtmlProtocol.SimpleTable tableSummary = new GALVENO.ConcServicePresentation.Presenters.HtmlTableImmediateResultsStiffness(Resources, resSLSStiffnessOneCombiSlsSIA).Table();

			if (tableSummary != null)
				AddTable(tableSummary, headerTable);
		}

		/// <summary>
		/// Writes the cross-section characteristics of the part's extreme combination; it skips the
		/// table when the part or its SIA one-combination cast is missing.
		/// </summary>
		private void PrepareDocumentCrossSectionCharacteristics(ResSLSStiffnessSIA resSLSStiffnessBaseSIA, string headerTable, bool toCenterOfGravityOfTransformedCSS)
		{
			if (resSLSStiffnessBaseSIA == null)
				return;

			ResSLSStiffnessOneCombiSIA resSLSStiffnessOneCombiSIA = resSLSStiffnessBaseSIA.StiffnessExtremeCombi as ResSLSStiffnessOneCombiSIA;

			if (resSLSStiffnessOneCombiSIA == null)
				return;

			GALVENO.UI.Common.HtmlProtocol.SimpleTable tableSummary = new GALVENO.ConcServicePresentation.Presenters.HtmlTableCrossSectionCharacteristicsStiffness(Resources, resSLSStiffnessOneCombiSIA, toCenterOfGravityOfTransformedCSS).Table();

			if (tableSummary != null)
				AddTable(tableSummary, headerTable);
		}

		/// <summary>
		/// Writes the summary of one part, with the formatted check angle placed before the header
		/// when one exists.
		/// </summary>
		private void PrepareDocumentSummary(ResSLSStiffnessSIA resSLSStiffnessBaseSIA, string headerSummary, bool toCenterOfGravityOfTransformedCSS)
		{
			if (resSLSStiffnessBaseSIA == null)
				return;


			ResSLSStiffnessOneCombiSIA resSLSStiffnessOneCombiSIA = resSLSStiffnessBaseSIA.StiffnessExtremeCombi as ResSLSStiffnessOneCombiSIA;

			if (resSLSStiffnessOneCombiSIA == null)
				return;
			// For example, angle text A and header H give the header A + NewLine + H; a null
			// angle, or one that formats to an empty string, leaves H as passed.
			string checkAngleFormatedString = null;

			if (resSLSStiffnessBaseSIA.CheckAngle != null)
			{
				checkAngleFormatedString = new CheckAngleConverter().Convert(resSLSStiffnessBaseSIA.CheckAngle, typeof(string), null, System.Threading.Thread.CurrentThread.CurrentCulture).ToString();

				if (!string.IsNullOrEmpty(checkAngleFormatedString))
				{
					checkAngleFormatedString += ProtocolHelpersCs.NewLine;
					headerSummary = checkAngleFormatedString + headerSummary;
				}
			}


			GALVENO.UI.Common.HtmlProtocol.SimpleTable tableSummary = new GALVENO.ConcServicePresentation.Presenters.HtmlTableSummaryStiffness(Resources, resSLSStiffnessOneCombiSIA, toCenterOfGravityOfTransformedCSS).Table();

			if (tableSummary != null)
				AddTable(tableSummary, headerSummary);
		}
	}


	/// <summary>
	/// Deflection chapter: there is no early exit on a nonconformity, and the nonconformity list is
	/// written in every case when requested.
	/// </summary>
	public class ChapterDeflectionSIA : HtmlProtocolChapter
	{
		ResultCheckViewModel result;

		public ChapterDeflectionSIA()
		{
			DataContextChanged += new DependencyPropertyChangedEventHandler(OnDataContextChanged);
		}

		private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			(sender as ChapterDeflectionSIA).SetItemsSource();
		}

		private void SetItemsSource()
		{
			Resources.MergedDictionaries.Add(new ResourceDictionary()
			{
				Source = new System.Uri(@"pack://application:,,,/CI.ConcServicePresentation;component/Presenters/ResultsPresentationSIA/DictionaryConcreteResultsSIA.xaml")
			}
			);

			this.result = this.DataContext as ResultCheckViewModel;

			ResSLSDeflectionSIA resSLSDeflectionSIA = result.Result as ResSLSDeflectionSIA;

			if (resSLSDeflectionSIA == null)
				return;

			// The chapter name resource serves as the description here.
			AddChapterDestription(PrideZa.Translation.Resources.DictionaryConcreteResultsString_ChapterNameDeflection);

			// Without non-null not-input combinations only the no-forces summary is written.
			if (CombinationValidatorHelper.AreAllCombinationsNull(resSLSDeflectionSIA.NotInputCombinations))
			{
				GALVENO.UI.Common.HtmlProtocol.SimpleTable tableSummary = new GALVENO.ConcServicePresentation.Presenters.HtmlTableSummaryNoForces(resSLSDeflectionSIA, Resources).Table();

				if (tableSummary != null)
					AddTable(tableSummary);
			}
			else
			{
				// The summary and the span-to-depth table are both built from the same
				// span-to-depth check object.
				GALVENO.UI.Common.HtmlProtocol.SimpleTable tableSummary = new GALVENO.ConcServicePresentation.Presenters.SIA.HtmlTableSummaryDeflectionSIA(resSLSDeflectionSIA.ResSLSDeflectionCheckByLimitSpanToDepthSIA, Resources).Table();

				if (tableSummary != null)
					AddTable(tableSummary);


				GALVENO.UI.Common.HtmlProtocol.SimpleTable simpleTableByLimitSpanToDepth = new GALVENO.ConcServicePresentation.Presenters.SIA.HtmlTableCheckByLimitSpanToDepthSIA(resSLSDeflectionSIA.ResSLSDeflectionCheckByLimitSpanToDepthSIA, Resources).Table();

				if (simpleTableByLimitSpanToDepth != null)
					AddTable(simpleTableByLimitSpanToDepth);
			}

			// The list is unfiltered and appears after either branch.
			if (result.AddNonConformities)
				AddText(ProtocolHelpersCs.WriteNonconformityTable(resSLSDeflectionSIA.NonConformityInSection, result.Setup.NonConformity).ToString(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity);
		}
	}

	/// <summary>
	/// Brittle failure chapter: description, then summary, resistance and input tables, and an area
	/// table when the calculation result is Reduced.
	/// </summary>
	public class ChapterBrittleFailureSIA : HtmlProtocolChapter
	{
		ResultCheckViewModel result;

		public ChapterBrittleFailureSIA()
		{
			DataContextChanged += new DependencyPropertyChangedEventHandler(OnDataContextChanged);
		}

		private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			(sender as ChapterBrittleFailureSIA).SetItemsSource();
		}


		private void SetItemsSource()
		{
			Resources.MergedDictionaries.Add(new ResourceDictionary()
			{
				Source = new System.Uri(@"pack://application:,,,/CI.ConcServicePresentation;component/Presenters/ResultsPresentationSIA/DictionaryConcreteResultsSIA.xaml")
			}
			);

			this.result = this.DataContext as ResultCheckViewModel;

			ResSLSBrittleFailureSIA resSLSBrittleFailureSIA = result.Result as ResSLSBrittleFailureSIA;

			if (resSLSBrittleFailureSIA == null)
				return;

			// The description is added before the severity test, so a failing result still shows
			// it above the filtered nonconformity list.
			AddChapterDestription(PrideZa.Translation.Resources.DictionaryConcreteResultsString_ChapterNameBrittleFailure);

			// Only the result's own extreme severity is tested here, because this check has no
			// stage or term parts.
			if (resSLSBrittleFailureSIA.NonConformityInSection.ExtremeSeverity == NonConformity.NonConformitySeverity.Nonconformity)
			{
				if (result.AddNonConformities)
				{
					var nonconforminesInSection = result.Result.NonConformityInSection.Clone();
					nonconforminesInSection.RemoveAllExcept(NonConformity.NonConformitySeverity.Nonconformity);
					AddText(ProtocolHelpersCs.WriteNonconformityTable(nonconforminesInSection, result.Setup.NonConformity).ToString(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity);
				}
				return;
			}
			else
			{

				// The tables need at least one non-null not-input combination; otherwise the
				// chapter holds only the description and, if requested, the nonconformity list.
				if (!CombinationValidatorHelper.AreAllCombinationsNull(resSLSBrittleFailureSIA.NotInputCombinations))
				{
					GALVENO.UI.Common.HtmlProtocol.SimpleTable tableSummary = new GALVENO.ConcServicePresentation.Presenters.HtmlTableBrittleFailureSummary(resSLSBrittleFailureSIA, Resources).Table();

					if (tableSummary != null)
						AddTable(tableSummary);

					GALVENO.UI.Common.HtmlProtocol.SimpleTable tableResistance = new GALVENO.ConcServicePresentation.Presenters.HtmlTableBrittleFailureResistance(resSLSBrittleFailureSIA, Resources).Table();

					if (tableResistance != null)
						AddTable(tableResistance, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNameBrittleFailureCheck6_1_109);

					GALVENO.UI.Common.HtmlProtocol.SimpleTable tableInputParameters = new GALVENO.ConcServicePresentation.Presenters.HtmlTableBrittleFailureInputParameters(resSLSBrittleFailureSIA, Resources).Table();

					if (tableInputParameters != null)
						AddTable(tableInputParameters, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNameBrittleFailureInputParameters6_1_109);

					// The area table is added only when CalculationResult is Reduced; any other
					// value ends the tables with the input parameters.
					if (resSLSBrittleFailureSIA.CalculationResult == ResultReducedPrestress.Reduced)
					{
						// Area
						GALVENO.UI.Common.HtmlProtocol.SimpleTable tableBrittleFailureArea = new GALVENO.ConcServicePresentation.Presenters.HtmlTableBrittleFailureArea(resSLSBrittleFailureSIA, Resources).Table();

						if (tableBrittleFailureArea != null)
							AddTable(tableBrittleFailureArea, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNameBrittleFailureCheck6_1_109_110);
					}
				}

				// In the passing path the list is written unfiltered, as in the other chapters.
				if (result.AddNonConformities)
					AddText(ProtocolHelpersCs.WriteNonconformityTable(resSLSBrittleFailureSIA.NonConformityInSection, result.Setup.NonConformity).ToString(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity);
			}
		}
	}
}

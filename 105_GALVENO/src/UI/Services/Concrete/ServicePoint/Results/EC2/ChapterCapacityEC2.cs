/*
 * Builds the capacity chapter of an HTML result protocol each time the chapter's data context
 * changes. The constructor hooks a handler that calls SetItemsSource. That method merges the
 * shared results resource dictionary, reads a ResultCheckViewModel and its capacity result, and
 * stops early if either is missing. If the section has error-level non-conformities, it writes
 * only those errors, and only when asked to. Otherwise it picks the combination to show and
 * appends, in order: moved forces, capacity summary, resistances, optional vestigial capacity,
 * second-order effects, section checks, reinforcement layers and non-conformities.
 */
using System;
using System.Text;
using System.Windows;
using GALVENO.Analysis;
using GALVENO.Concrete.SingleCheckProject.Protocol;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.Services.NonConformity;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;

using GALVENO.ConcServicePresentation.Presenters;

using GALVENO.Results;
using GALVENO.Results.Checks;
namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Ec2
{
	public class ChapterCapacityEC2 : HtmlProtocolChapter
	{
		public ChapterCapacityEC2()
		{
			// Content is built only once a DataContext is assigned. Each later change runs
			// SetItemsSource again, and nothing in this class clears blocks added on earlier runs.
			this.DataContextChanged += new DependencyPropertyChangedEventHandler(OnDataContextChanged);
		}

		/// <summary>
		/// Static handler; the sender is the chapter whose DataContext changed, so the work runs on
		/// that instance.
		/// </summary>
		private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			(sender as ChapterCapacityEC2).SetItemsSource();
		}

		private void SetItemsSource()
		{
			// Merged before any table is built, because every table builder below receives
			// base.Resources. A new dictionary is added on every context change.
			base.Resources.MergedDictionaries.Add(new ResourceDictionary()
			{
				Source = new Uri("pack://application:,,,/CI.ConcServicePresentation;component/Presenters/ResultsPresentations/DictionaryConcreteResults.xaml")
			});
			this.result = (base.DataContext as ResultCheckViewModel);
			if (this.result == null)
			{
				return;
			}
			ResULSDiagramCapacityEC2 result = this.result.Result as ResULSDiagramCapacityEC2;
			if (result == null)
			{
				return;
			}
			// When the worst non-conformity is an error, no result tables are written. With
			// AddNonConformities set, the chapter gets its heading and an error-only table;
			// otherwise it stays empty.
			if (result.NonConformityInSection.ExtremeSeverity == NonConformitySeverity.Error)
			{
				if (this.result.AddNonConformities)
				{
					base.AddChapterDestription(PrideZa.Translation.Resources.DictionaryConcreteResultsString_ChapterNameCapacity, 1);
					// The filtering works on the Clone() result rather than on the result's own
					// collection.
					INonConformityInSection nonConformities = this.result.Result.NonConformityInSection.Clone();
					nonConformities.RemoveAllExcept(NonConformitySeverity.Error);
					base.AddText(ProtocolHelpersCs.WriteNonconformityTable(nonConformities, this.result.Setup.NonConformity, true, true).ToString(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity, false, -1, -1);
				}
				return;
			}
			// The extreme combination is the default. It is replaced only when the view asks for
			// the L or A combination and CombiResults holds a matching entry of the EC2
			// one-combination type. For example, with LCombi requested but no LCombi entry in the
			// list, the extreme combination is still shown.
			IResOneCombiBase resCombi = result.ExtremeCombi;
			if (this.result.ActualResultCombi == ActualResultCombi.LCombi && result.CombiResults != null)
			{
				IResOneCombiBase foundCombi = result.CombiResults.Find((IResOneCombiBase r) => r.CombiType == CombinationType.LCombi);
				if (foundCombi != null && foundCombi is ResULSDiagramCapacityOneCombiEC2)
				{
					resCombi = foundCombi as ResULSDiagramCapacityOneCombiEC2;
				}
			}
			else if (this.result.ActualResultCombi == ActualResultCombi.ACombi && result.CombiResults != null)
			{
				IResOneCombiBase foundCombi = result.CombiResults.Find((IResOneCombiBase r) => r.CombiType == CombinationType.ACombi);
				if (foundCombi != null && foundCombi is ResULSDiagramCapacityOneCombiEC2)
				{
					resCombi = foundCombi as ResULSDiagramCapacityOneCombiEC2;
				}
			}
			// The table puts the design forces Fd as stored next to the same forces moved by
			// ForceHelper.Move to the view's reference point.
			SimpleTable tabForcesRotated = new HtmlTableForceRelatedToCss(resCombi.Fd, ForceHelper.Move(resCombi.Fd, this.result.ReferencePoint), base.Resources).Table();
			if (tabForcesRotated != null)
			{
				base.AddTable(tabForcesRotated, PrideZa.Translation.Resources.DictionaryConcreteResultsString_RecalculatedInternalForcesTo, false, true, false, -1);
			}
			SimpleTable tabCapacity = new HtmlTableSummaryCapacity(resCombi as ResULSDiagramCapacityOneCombiEC2, base.Resources, this.result.Setup as GALVENO.Services.Setup.Concrete.IConcSetup).Table();
			// The heading is added after the summary table is built but before it is appended, so
			// it precedes the summary in the protocol.
			base.AddChapterDestription(PrideZa.Translation.Resources.DictionaryConcreteResultsString_ChapterNameCapacity, 1);
			string resultCombiName = this.result.ActualResutlCombinationName(resCombi.CombiType);
			// The caption is the ResultCombination label plus the combination name. When a check
			// angle exists, its converted text is added on a new line in the current thread
			// culture.
			string captionForTable = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ResultCombination + resultCombiName;
			if (resCombi.CheckAngle != null)
			{
				if (!string.IsNullOrEmpty(captionForTable))
				{
					captionForTable += ProtocolHelpersCs.NewLine;
				}
				captionForTable += new CheckAngleConverter().Convert(resCombi.CheckAngle.Value, typeof(string), null, System.Threading.Thread.CurrentThread.CurrentCulture).ToString();
			}
			// An empty combination name drops the whole caption, including any angle text.
			if (!resultCombiName.Equals(string.Empty))
			{
				base.AddTable(tabCapacity, captionForTable, false, true, false, -1);
			}
			else
			{
				base.AddTable(tabCapacity, null, false, true, false, -1);
			}
			SimpleTable tabResitance = new HtmlTableResistanceForces(resCombi as ResULSDiagramCapacityOneCombiEC2, base.Resources).Table();
			if (tabResitance != null)
			{
				base.AddTable(tabResitance, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNameCapacityDesignResistnace, false, true, false, -1);
			}
			var capacity = resCombi as ResULSDiagramCapacityOneCombiEC2;
			// The vestigial-capacity table appears only when the selected combination carries Fadd
			// values.
			if (capacity != null && capacity.Fadd != null)
			{
				SimpleTable tabResitanceVestigial = new HtmlTableVestigalCapacity(resCombi as ResULSDiagramCapacityOneCombiEC2, base.Resources).Table();
				if (tabResitanceVestigial != null)
				{
					base.AddTable(tabResitanceVestigial, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNameVestigialResistance, false, true, false, -1);
				}
			}
			// Second-order effects are written for the selected combination, whichever one was
			// chosen above.
			HtmlDocumentBlocksEc2.SecondOrderEffectEc2(this, (resCombi as ResULSDiagramCapacityOneCombiEC2).ResSecondOrderEffectEc2);
			// Which section-check table is used depends on the extreme combination's second-order
			// result, not on the selected one. The column variant is used when that result exists,
			// the plain variant otherwise. Either table is added only for the Section presentation
			// type.
			if (this.result.TypePresentCurrentResult == TypePresentResult.Section && (result.ExtremeCombi as ResULSDiagramCapacityOneCombiEC2).ResSecondOrderEffectEc2 != null)
			{
				SimpleTable tabSectionCheckSecondOrder = new HtmlTableColumnSectionCapacityEC2(base.Resources, result).Table();
				if (tabSectionCheckSecondOrder != null)
				{
					base.AddTable(tabSectionCheckSecondOrder, PrideZa.Translation.Resources.DictionaryConcreteResultsString_HeaderSectionChecks, false, true, false, -1);
				}
			}
			else if (this.result.TypePresentCurrentResult == TypePresentResult.Section)
			{
				SimpleTable tabSectionCheck = new HtmlTableSectionCapacityEC2(base.Resources, result).Table();
				if (tabSectionCheck != null)
				{
					base.AddTable(tabSectionCheck, PrideZa.Translation.Resources.DictionaryConcreteResultsString_HeaderSectionChecks, false, true, false, -1);
				}
			}
			// Reinforcement layers come from the whole capacity result viewed as
			// IExtremeResultsOnCSS.
			HtmlDocumentBlocks.SlabReinforcemenLayers(this, result as IExtremeResultsOnCSS, this.result.ReinfSection);
			if (this.result.AddNonConformities)
			{
				// This table covers the selected combination's non-conformities at every severity,
				// unlike the error-only table above.
				base.AddText(ProtocolHelpersCs.WriteNonconformityTable(resCombi.NonConformityInSection, this.result.Setup.NonConformity, true, true).ToString(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity, false, -1, -1);
			}
		}

		/// <summary>
		/// Holds the view model from the latest DataContext change; only SetItemsSource reads it.
		/// </summary>
		private ResultCheckViewModel result;
	}
}

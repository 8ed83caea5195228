/*
 * Builds the response chapter of an HTML result protocol whenever the chapter's data context
 * changes. The constructor's handler calls SetItemsSource. That method merges the shared results
 * dictionary and reads the response result from the ResultCheckViewModel, writing only error-level
 * non-conformities when the section has errors. Otherwise it picks the extreme, L or A combination
 * and appends tables in a fixed order: moved forces, response summary under the chapter heading,
 * plane of strain, forces in components, second-order effects, detailed component results,
 * reinforcement layers and non-conformities.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using GALVENO.Analysis;
using GALVENO.Services.Concrete.ServicePoint.Calculations.Ec2;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.Services.Concrete.ServicePoint.Results.Templates;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;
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
	public class ChapterResponseEC2 : HtmlProtocolChapter
	{
		public ChapterResponseEC2()
		{
			// Each DataContext change runs SetItemsSource again and appends to the chapter;
			// nothing here removes earlier content.
			this.DataContextChanged += new DependencyPropertyChangedEventHandler(OnDataContextChanged);
		}

		private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			(sender as ChapterResponseEC2).SetItemsSource();
		}

		private void SetItemsSource()
		{
			// The view model is read before the dictionary merge, so the merge happens even when
			// the result turns out not to be a response result.
			ResultCheckViewModel resView = base.DataContext as ResultCheckViewModel;
			ResourceDictionary resourceDictionary = new ResourceDictionary();
			resourceDictionary.Source = new Uri("pack://application:,,,/CI.ConcServicePresentation;component/Presenters/ResultsPresentations/DictionaryConcreteResults.xaml");
			// Table builders below receive base.Resources, so this merge must come before them.
			base.Resources.MergedDictionaries.Add(resourceDictionary);
			ResULSResponseEC2 result = resView.Result as ResULSResponseEC2;
			if (result == null)
			{
				return;
			}
			// The annex code is read here and passed to the plane-of-strain table further down.
			NationalAnnexCode annexCode = result.AnnexCode;
			// With error-level non-conformities, no result tables are built. Only the heading and
			// an error-only table are written, and only when AddNonConformities is set.
			if (result.NonConformityInSection.ExtremeSeverity == NonConformitySeverity.Error)
			{
				if (resView.AddNonConformities)
				{
					base.AddChapterDestription(PrideZa.Translation.Resources.DictionaryConcreteResultsString_ChapterNameResponse, 1);
					INonConformityInSection nonConformities = resView.Result.NonConformityInSection.Clone();
					nonConformities.RemoveAllExcept(NonConformitySeverity.Error);
					base.AddText(ProtocolHelpersCs.WriteNonconformityTable(nonConformities, resView.Setup.NonConformity, true, true).ToString(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity, false, -1, -1);
				}
				return;
			}
			// The extreme combination is the default. An L or A entry replaces it only if the view
			// requests that type and the entry implements IResULSResponseOneCombiEC2; otherwise
			// the extreme stays.
			IResULSResponseOneCombiEC2 responseExtremeCombi = result.ResponseExtremeCombi;
			if (resView.ActualResultCombi == ActualResultCombi.LCombi && result.CombiResults != null)
			{
				IResOneCombiBase resOneCombiBase = result.CombiResults.FirstOrDefault((IResOneCombiBase r) => r.CombiType == CombinationType.LCombi);
				if (resOneCombiBase != null && resOneCombiBase is IResULSResponseOneCombiEC2)
				{
					responseExtremeCombi = (resOneCombiBase as IResULSResponseOneCombiEC2);
				}
			}
			else if (resView.ActualResultCombi == ActualResultCombi.ACombi && result.CombiResults != null)
			{
				IResOneCombiBase resOneCombiBase = result.CombiResults.FirstOrDefault((IResOneCombiBase r) => r.CombiType == CombinationType.ACombi);
				if (resOneCombiBase != null && resOneCombiBase is IResULSResponseOneCombiEC2)
				{
					responseExtremeCombi = (resOneCombiBase as IResULSResponseOneCombiEC2);
				}
			}
			// The table shows Fd as stored next to Fd moved by ForceHelper.Move to the view's
			// reference point.
			SimpleTable tabForcesRotated = new HtmlTableForceRelatedToCss(responseExtremeCombi.Fd, ForceHelper.Move(responseExtremeCombi.Fd, resView.ReferencePoint), base.Resources).Table();
			if (tabForcesRotated != null)
			{
				base.AddTable(tabForcesRotated, PrideZa.Translation.Resources.DictionaryConcreteResultsString_RecalculatedInternalForcesTo, false, true, false, -1);
			}
			SimpleTable tabResponse = new HtmlTableSummaryResponse(responseExtremeCombi as ResULSCheckResponseOneCombi, base.Resources).Table();
			// The chapter heading is added only when a summary table was produced. If it is null,
			// the tables that follow appear without the heading.
			if (tabResponse != null)
			{
				base.AddChapterDestription(PrideZa.Translation.Resources.DictionaryConcreteResultsString_ChapterNameResponse, 1);
				string resultCombiName = resView.ActualResutlCombinationName(responseExtremeCombi.CombiType);
				// The ResultCombination label is joined with the combination name; a check angle
				// adds a second line of converted text.
				string captionForTable = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ResultCombination + resultCombiName;
				if (responseExtremeCombi.CheckAngle != null)
				{
					if (!string.IsNullOrEmpty(captionForTable))
					{
						captionForTable += ProtocolHelpersCs.NewLine;
					}
					captionForTable += new CheckAngleConverter().Convert(responseExtremeCombi.CheckAngle.Value, typeof(string), null, System.Threading.Thread.CurrentThread.CurrentCulture).ToString();
				}
				// An empty combination name drops the caption entirely, angle text included.
				if (!resultCombiName.Equals(string.Empty))
				{
					base.AddTable(tabResponse, captionForTable, false, true, false, -1);
				}
				else
				{
					base.AddTable(tabResponse, null, false, true, false, -1);
				}
			}
			// The plane-of-strain table depends on the national annex code as well as the selected
			// combination.
			SimpleTable tabForcePlain = new HtmlTablePlainOfStrainResponse(annexCode, responseExtremeCombi as ResULSCheckResponseOneCombi, base.Resources).Table();
			if (tabForcePlain != null)
			{
				base.AddTable(tabForcePlain, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNamePlainOfStrainResponse, false, true, false, -1);
			}
			SimpleTable tabForceComponent = new HtmlTableForceInComponent(responseExtremeCombi as ResULSCheckResponseOneCombi, base.Resources).Table();
			if (tabForceComponent != null)
			{
				base.AddTable(tabForceComponent, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNameForceInComponents, false, true, false, -1);
			}
			// Second-order effects, detailed results and reinforcement layers all use the selected
			// combination. The detailed results are filtered by the view's concrete, reinforcement
			// and tendon detail types.
			HtmlDocumentBlocksEc2.SecondOrderEffectEc2(this, responseExtremeCombi.ResSecondOrderEffectEc2);
			HtmlDocumentBlocks.DetailedComponentResults(this, responseExtremeCombi.Extremes, resView.TypeDetailedConcrete, resView.TypeDetailedReinforcement, resView.TypeDetailedTendon);
			HtmlDocumentBlocks.SlabReinforcemenLayers(this, responseExtremeCombi.Extremes, resView.ReinfSection);
			if (resView.AddNonConformities)
			{
				// This table covers all non-conformities of the selected combination, not just
				// errors.
				base.AddText(ProtocolHelpersCs.WriteNonconformityTable(responseExtremeCombi.NonConformityInSection, resView.Setup.NonConformity, true, true).ToString(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity, false, -1, -1);
			}
		}
	}
}

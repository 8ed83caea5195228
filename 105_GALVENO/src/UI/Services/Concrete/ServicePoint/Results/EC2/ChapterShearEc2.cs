/*
 * Builds the shear chapter of an HTML result protocol whenever the chapter's data context changes.
 * SetItemsSource merges the EC2 results dictionary and reads the shear result from the
 * ResultCheckViewModel. If the section has error-level non-conformities, it writes only those
 * errors. Otherwise it picks the extreme, L or A combination and writes moved forces and a
 * captioned summary. When the combination has a check result, it adds force tables chosen by
 * reduction, taper, joint type, shear method, bent-up bars and stirrup branches. Non-conformities
 * close the chapter.
 */
using System;
using System.Linq;
using System.Windows;
using GALVENO.Analysis;
using GALVENO.Services.Concrete.ServicePoint.Calculations.Ec2;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.Services.Concrete.ServicePoint.Results.Templates;
using GALVENO.Services.Setup.Concrete.Ec2;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;

using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.ConcServicePresentation.Presenters.Ec2;

using GALVENO.Results;
using GALVENO.Results.Checks;
using GALVENO.Services.NonConformity;
namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Ec2
{
	public class ChapterShearEc2 : HtmlProtocolChapter
	{
		public ChapterShearEc2()
		{
			// Every DataContext change runs SetItemsSource again; nothing here clears content
			// added before.
			this.DataContextChanged += new DependencyPropertyChangedEventHandler(OnDataContextChanged);
		}

		private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			(sender as ChapterShearEc2).SetItemsSource();
		}

		private void SetItemsSource()
		{
			ResultCheckViewModel resView = base.DataContext as ResultCheckViewModel;
			ResourceDictionary resourceDictionary = new ResourceDictionary();
			// This chapter merges the EC2-specific dictionary rather than the general results
			// dictionary, and it must be merged before the table builders read base.Resources.
			resourceDictionary.Source = new Uri("pack://application:,,,/CI.ConcServicePresentation;component/Presenters/ResultsPresentationsEC2/DictionaryConcreteResultsEc2.xaml");
			base.Resources.MergedDictionaries.Add(resourceDictionary);
			IResULSShearEC2 result = resView.Result as IResULSShearEC2;
			if (result == null)
			{
				return;
			}
			// When the worst non-conformity is an error, only the heading and an error-only table
			// are written (if AddNonConformities is set), and the method returns.
			if (result.NonConformityInSection.ExtremeSeverity == NonConformitySeverity.Error)
			{
				if (resView.AddNonConformities)
				{
					base.AddChapterDestription(PrideZa.Translation.Resources.DictionaryConcreteResultsString_ChapterNameShear, 1);
					// The filtering is done on the Clone() result rather than on the result's own
					// collection.
					INonConformityInSection nonConformities = resView.Result.NonConformityInSection.Clone();
					nonConformities.RemoveAllExcept(NonConformitySeverity.Error);
					base.AddText(ProtocolHelpersCs.WriteNonconformityTable(nonConformities, resView.Setup.NonConformity, true, true).ToString(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity, false, -1, -1);
				}
				return;
			}
			// The extreme shear combination is the default, replaced when the view requests the L
			// or A combination and CombiResults holds an entry of that type.
			IResULSShearOneCombiEC2 responseExtremeCombi = result.ShearExtremeCombi;
			if (resView.ActualResultCombi == ActualResultCombi.LCombi && result.CombiResults != null)
			{
				IResOneCombiBase resOneCombiBase = result.CombiResults.FirstOrDefault((IResOneCombiBase r) => r.CombiType == CombinationType.LCombi);
				if (resOneCombiBase != null && resOneCombiBase is IResULSShearOneCombiEC2)
				{
					responseExtremeCombi = (resOneCombiBase as IResULSShearOneCombiEC2);
				}
			}
			else if (resView.ActualResultCombi == ActualResultCombi.ACombi && result.CombiResults != null)
			{
				IResOneCombiBase resOneCombiBase = result.CombiResults.FirstOrDefault((IResOneCombiBase r) => r.CombiType == CombinationType.ACombi);
				if (resOneCombiBase != null)
				{
					responseExtremeCombi = (resOneCombiBase as IResULSShearOneCombiEC2);
				}
			}
			// The table lists Fd as stored beside Fd moved by ForceHelper.Move to the view's
			// reference point.
			SimpleTable tabForcesRotated = new HtmlTableForceRelatedToCss(responseExtremeCombi.Fd, ForceHelper.Move(responseExtremeCombi.Fd, resView.ReferencePoint), base.Resources).Table();
			if (tabForcesRotated != null)
			{
				base.AddTable(tabForcesRotated, PrideZa.Translation.Resources.DictionaryConcreteResultsString_RecalculatedInternalForcesTo, false, true, false, -1);
			}
			SimpleTable tabShear = new HtmlTableSummaryShearEc2(responseExtremeCombi, base.Resources).Table();
			if (tabShear != null)
			{
				base.AddChapterDestription(PrideZa.Translation.Resources.DictionaryConcreteResultsString_ChapterNameShear, 1);
				// The caption starts empty. The label and name are added only for a non-empty
				// name, and the angle is added on a new line only after existing text. For
				// example, an empty name with a check angle gives a caption of just the angle
				// text. A table with neither gets an empty caption.
				string captionForTable = string.Empty;
				string resultCombiName = resView.ActualResutlCombinationName(responseExtremeCombi.CombiType);
				if (!resultCombiName.Equals(string.Empty))
				{
					captionForTable += GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ResultCombination + resultCombiName;
				}
				if (responseExtremeCombi.CheckAngle != null)
				{
					if (!string.IsNullOrEmpty(captionForTable))
					{
						captionForTable += ProtocolHelpersCs.NewLine;
					}
					captionForTable += new CheckAngleConverter().Convert(responseExtremeCombi.CheckAngle.Value, typeof(string), null, System.Threading.Thread.CurrentThread.CurrentCulture).ToString();
				}
				base.AddTable(tabShear, captionForTable, false, true, false, -1);
			}
			// With CheckResult.None, every detail table is skipped and only the non-conformity
			// table can follow.
			if (responseExtremeCombi.Result != CheckResult.None)
			{
				// The Reduction flag selects between the plain and the reduced variant of the
				// design and resistance shear force table; exactly one is built.
				if (!responseExtremeCombi.Reduction)
				{
					SimpleTable tabShearResult = new HtmlTableShearForcesEc2(responseExtremeCombi, base.Resources).Table();
					if (tabShearResult != null)
					{
						base.AddTable(tabShearResult, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNameShearDesignAndResistanceShearForce, false, true, false, -1);
					}
				}
				else
				{
					SimpleTable tabShearResult = new HtmlTableShearForcesWithReductionEc2(responseExtremeCombi, base.Resources).Table();
					if (tabShearResult != null)
					{
						base.AddTable(tabShearResult, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNameShearDesignAndResistanceShearForce, false, true, false, -1);
					}
				}
				// The taper table is added when vcd or vtd is non-zero within a tolerance of
				// 1E-09.
				if (!responseExtremeCombi.vcd.IsZero(1E-09) || !responseExtremeCombi.vtd.IsZero(1E-09))
				{
					SimpleTable tabShearResult = new HtmlTableShearForcesInTaperEc2(responseExtremeCombi, base.Resources).Table();
					if (tabShearResult != null)
					{
						base.AddTable(tabShearResult, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNameShearDesignAndResistanceShearForceInTaper, false, true, false, -1);
					}
				}
				if (responseExtremeCombi.JointResults != null)
				{
					// If any joint lies along the taper line, the joint forces table is used for
					// all joints; otherwise the code joint table is used. Exactly one of the two
					// is built.
					bool taper = responseExtremeCombi.JointResults.Any((IResULSShearJointOneCombiEC2 c) => c.JointShearStressType == JointShearStressType.AlongTaperLine);
					if (!taper)
					{
						SimpleTable tabShearJoint = new HtmlTableShearJointsCodeEc2(responseExtremeCombi, base.Resources).Table();
						if (tabShearJoint != null)
						{
							base.AddTable(tabShearJoint, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNameShearJointsResults, false, true, false, -1);
						}
					}
					if (taper)
					{
						SimpleTable tabShearJoint = new HtmlTableShearJointsForcesEc2(responseExtremeCombi, base.Resources).Table();
						if (tabShearJoint != null)
						{
							base.AddTable(tabShearJoint, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNameShearJointsResults, false, true, false, -1);
						}
					}
				}
				// The base intermediate-results table always precedes the method-specific one,
				// which is appended without a caption.
				SimpleTable tabShearIntermediateBase = new HtmlTableShearIntermediateResultsBaseEc2(responseExtremeCombi, base.Resources).Table();
				if (tabShearIntermediateBase != null)
				{
					base.AddTable(tabShearIntermediateBase, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNameShearIntermediateResults, false, true, false, -1);
				}
				ShearMethod methodVrdc = responseExtremeCombi.methodVrdc;
				// Uncracked and SlopePrestress share the prestress table. A methodVrdc value not
				// listed here adds no method-specific table.
				switch (methodVrdc)
				{
					case ShearMethod.Cracked:
					{
						SimpleTable tabShearIntermediate = new HtmlTableShearIntermediateResultsCrackedEc2(responseExtremeCombi, base.Resources).Table();
						if (tabShearIntermediate != null)
						{
							base.AddTable(tabShearIntermediate, null, false, true, false, -1);
						}
						break;
					}
					case ShearMethod.Uncracked:
					case ShearMethod.SlopePrestress:
					{
						SimpleTable tabShearIntermediate = new HtmlTableShearIntermediateResultsPrestressEc2(responseExtremeCombi, base.Resources).Table();
						if (tabShearIntermediate != null)
						{
							base.AddTable(tabShearIntermediate, null, false, true, false, -1);
						}
						break;
					}
					case ShearMethod.Plain:
					{
						SimpleTable tabShearIntermediate = new HtmlTableShearIntermediateResultsPlainEc2(responseExtremeCombi, base.Resources).Table();
						if (tabShearIntermediate != null)
						{
							base.AddTable(tabShearIntermediate, null, false, true, false, -1);
						}
						break;
					}
				}
				// The bent-up bar table is added only when asw_b is non-zero within 1E-09.
				if (!responseExtremeCombi.asw_b.IsZero(1E-09))
				{
					SimpleTable tabShearIntermediate = new HtmlTableShearIntermediateResultsBentUpBarsEc2(responseExtremeCombi, base.Resources).Table();
					if (tabShearIntermediate != null)
					{
						base.AddTable(tabShearIntermediate, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableShearBentUpBars, false, true, false, -1);
					}
				}
				// Stirrup branch details need a non-null, non-empty StirrupBranches list.
				if (responseExtremeCombi.StirrupBranches != null && responseExtremeCombi.StirrupBranches.Any<ResultStirrupAnchorage>())
				{
					SimpleTable tabShearIntermediate = new HtmlTableShearDetailStirrupBranchesEc2(responseExtremeCombi, base.Resources).Table();
					if (tabShearIntermediate != null)
					{
						base.AddTable(tabShearIntermediate, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableShearDetailStirrupBranches, false, true, false, -1);
					}
				}
			}
			// Written even when the check result is None; it covers every severity for the
			// selected combination.
			if (resView.AddNonConformities)
			{
				base.AddText(ProtocolHelpersCs.WriteNonconformityTable(responseExtremeCombi.NonConformityInSection, resView.Setup.NonConformity, true, true).ToString(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity, false, -1, -1);
			}
		}
	}
}

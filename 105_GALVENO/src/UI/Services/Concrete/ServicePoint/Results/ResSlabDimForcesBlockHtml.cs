/*
 * Fills an HTML protocol chapter with slab force tables taken from the data context. The
 * constructor subscribes to DataContextChanged, and the handler calls SetItemsSource. That method
 * merges a result resource dictionary and reads a ResSlabDimForces from the view model. It then
 * adds one check-force table and one dimensioning-force table for each of eight load combination
 * categories. A table is added only when that combination has forces for checking.
 */
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Strings = PrideZa.Translation.Resources;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results
{
	public class ResSlabDimForcesBlockHtml : HtmlProtocolChapter
	{
		public ResSlabDimForcesBlockHtml()
		{
			// The chapter content is built only in response to a DataContext change, so assigning
			// DataContext is what fills it.
			DataContextChanged += OnDataContextChanged;
		}
		private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
           (sender as ResSlabDimForcesBlockHtml).SetItemsSource();
		}
		private void SetItemsSource()
		{
			// The merged dictionary becomes part of this element's Resources, which are handed to
			// every table object created below.
			Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri("pack://application:,,,/CI.ConcServicePresentation;component/Presenters/ResultsPresentations/DictionaryConcreteResults.xaml") });
			var vm = this.DataContext;
			// This is null when DataContext is not a ResultCheckViewModel or its Result is not a
			// ResSlabDimForces, and then the chapter stays empty.
			ResSlabDimForces dimForces = (this.DataContext as ResultCheckViewModel)?.Result as ResSlabDimForces;
			if (dimForces==null)
				return;
			AddChapterDestription(Strings.DictionaryConcreteResultsString_recalcDimForces, TextLevel.Level1);

			// calculated forces
			AddTableCheckForce(dimForces.DimForcesUls, Strings.DictionaryConcreteResultsString_checkForces);
			// The check tables come first, in a fixed order: ULS, accidental, fatigue, cyclic
			// fatigue, SLS characteristic, frequent, quasi-permanent, fire.
			AddTableCheckForce(dimForces.DimForcesAccidental, Strings.DictionaryConcreteResultsString_checkForcesAccidental);
			AddTableCheckForce(dimForces.DimForcesFatigue, Strings.DictionaryConcreteResultsString_checkForcesFatigue);
			AddTableCheckForce(dimForces.DimForcesFatigueCyclic, Strings.DictionaryConcreteResultsString_checkForcesFatigueCyclic);
			AddTableCheckForce(dimForces.DimForcesSLSChar, Strings.DictionaryConcreteResultsString_checkForcesSLSChar);
			AddTableCheckForce(dimForces.DimForcesSLSFrequent, Strings.DictionaryConcreteResultsString_checkForcesSLSFreq);
			AddTableCheckForce(dimForces.DimForcesSLSQP, Strings.DictionaryConcreteResultsString_checkForcesSLSQP);
			AddTableCheckForce(dimForces.DimForcesFireResistance, Strings.DictionaryConcreteResultsString_checkForcesFireResistance);

			//Dim	Force
			AddText(Strings.DictionaryConcreteResultsString_recalcForces);
			// The same eight combinations appear again in the same order, now as per-layer
			// dimensioning force tables.
			AddTableDimForces(dimForces.DimForcesUls, Strings.DictionaryConcreteResultsString_recalcForcesULS);
			AddTableDimForces(dimForces.DimForcesAccidental, Strings.DictionaryConcreteResultsString_recalcForcesAccidental);
			AddTableDimForces(dimForces.DimForcesFatigue, Strings.DictionaryConcreteResultsString_recalcForcesFatigue);
			AddTableDimForces(dimForces.DimForcesFatigueCyclic, Strings.DictionaryConcreteResultsString_recalcForcesFatigueCyclic);
			AddTableDimForces(dimForces.DimForcesSLSChar, Strings.DictionaryConcreteResultsString_recalcForcesSLSChar);
			AddTableDimForces(dimForces.DimForcesSLSFrequent, Strings.DictionaryConcreteResultsString_recalcForcesSLSFreq);
			AddTableDimForces(dimForces.DimForcesSLSQP, Strings.DictionaryConcreteResultsString_recalcForcesSLSQP);
			AddTableDimForces(dimForces.DimForcesFireResistance, Strings.DictionaryConcreteResultsString_recalcForcesFireResistance);
		}

		private void AddTableCheckForce(ResSlabDimForcesOneCombi dimForces, string header)
		{
			// A missing combination, or one whose ForcesForCheck is empty, silently adds no table.
			if (dimForces != null && dimForces.ForcesForCheck != null && dimForces.ForcesForCheck.Count > 0)
			{
				var resultTable = new HtmlTableCheckForcesLayer(dimForces, Resources);
				SimpleTable resTable = resultTable.Table();
				AddTable(resTable, header, isMindestInside: false, insertAfterTableIntro: true);
			}
		}
		private void AddTableDimForces(ResSlabDimForcesOneCombi dimForces, string header)
		{
			// The gate tests ForcesForCheck, while the rows themselves come from
			// ForcesInDirection.
			if (dimForces != null && dimForces.ForcesForCheck != null && dimForces.ForcesForCheck.Count > 0)
			{
				var layerSource = GetDimForcesLayerSource(dimForces);
				if (layerSource == null)
					return;
				var resultTable = new HtmlTableDimForcesLayer(layerSource, Resources);
				SimpleTable resTable = resultTable.Table();
				AddTable(resTable, header, isMindestInside: false, insertAfterTableIntro: true);
			}
		}
		/// <summary>
		/// Upper-surface rows come before lower-surface rows. Each row pairs one direction result
		/// with that surface's N1, N2, AngleN1 and Z. For example, directions [Lo a, Up b, Lo c]
		/// give rows b, a, c. Directions with any other Surface value are left out, and an empty
		/// list rather than null is returned when none match.
		/// </summary>
		private IList<DimForceTablePresenter> GetDimForcesLayerSource(ResSlabDimForcesOneCombi dimForces)
		{
			if (dimForces != null)
			{
				IList<DimForceTablePresenter> lstOut = new List<DimForceTablePresenter>();
				foreach (OneDirectionResult slab in dimForces.ForcesInDirection.Where(r => r.Surface == LayerResultType.Up))
				{
					lstOut.Add(new DimForceTablePresenter(slab,dimForces.N1Up, dimForces.N2Up, dimForces.AngleN1Up, dimForces.ZUp));
				}
				foreach (OneDirectionResult slab in dimForces.ForcesInDirection.Where(r => r.Surface == LayerResultType.Lo))
				{
					lstOut.Add(new DimForceTablePresenter(slab, dimForces.N1Lo, dimForces.N2Lo, dimForces.AngleN1Lo, dimForces.ZLo));
				}
				return lstOut;
			}
			return null;
		}
	}
}

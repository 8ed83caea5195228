/*
 * Builds the slenderness table for a column, with one row per bending direction showing length,
 * l0, Rg, A, B, C, the relative normal force n, slenderness λ, its limit and the buckling check.
 * HtmlTableResSlendernessEC2 picks the y/z or principal u/v results and wraps each one in
 * HtmlTableResSlendernessEC2VM. The row model copies the values when the result is a slenderness
 * result and fills NaN otherwise.
 */
using CI.Common.UnitConverters;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using PrideZa.Translation;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;

namespace GALVENO.ConcServicePresentation.Presenters
{
	/// <summary>
	/// Row model for one direction; the caller sets Axis after construction.
	/// </summary>
	internal class HtmlTableResSlendernessEC2VM
	{
		internal HtmlTableResSlendernessEC2VM(IResultCheckBase result)
		{
			// Only IResSlendernessEc2 results are copied; null or any other type leaves NaN in
			// every number.
			if (result is IResSlendernessEc2)
			{
				IResSlendernessEc2 tmpResult = result as IResSlendernessEc2;
				// Length and L0 are read through IResGeomImperfectionEc2OneDir; this explicit cast
				// throws InvalidCastException if the object does not also implement that
				// interface.
				this.Length = ((IResGeomImperfectionEc2OneDir)tmpResult).Length;
				this.L0 = ((IResGeomImperfectionEc2OneDir)tmpResult).L0;
				this.Rg = tmpResult.Rg;
				this.A = tmpResult.A;
				this.B = tmpResult.B;
				this.C = tmpResult.C;
				this.RelNormalForce = tmpResult.RelNormalForce;
				this.Lambda = tmpResult.Lambda;
				this.LambdaLim = tmpResult.LambdaLim;
				this.CheckBuckling = tmpResult.CheckBuckling;
			}
			else
			{
				// CheckBuckling is not assigned in this branch and keeps its default value.
				this.Length = double.NaN;
				this.L0 = double.NaN;
				this.Rg = double.NaN;
				this.A = double.NaN;
				this.B = double.NaN;
				this.C = double.NaN;
				this.RelNormalForce = double.NaN;
				this.Lambda = double.NaN;
				this.LambdaLim = double.NaN;
			}
		}

		internal string Axis { get; set; }

		internal double Length { get; set; }

		internal double L0 { get; set; }

		internal double Rg { get; set; }

		internal double A { get; set; }

		internal double B { get; set; }

		internal double C { get; set; }

		internal double RelNormalForce { get; set; }

		internal double Lambda { get; set; }

		internal double LambdaLim { get; set; }

		internal CheckResult CheckBuckling { get; set; }
	}

	/// <summary>
	/// HtmlTableResSlendernessEC2
	/// </summary>
	public class HtmlTableResSlendernessEC2 : HtmlTable
	{
		private IResSecondOrderEffectEc2 results;
		private bool mainAxes;
		public HtmlTableResSlendernessEC2(bool mainAxes, IResSecondOrderEffectEc2 results, ResourceDictionary resources) : base(resources)
		{
			this.mainAxes = mainAxes;
			this.results = results;
		}

		/// <summary>
		/// Table
		/// </summary>
		public override SimpleTable Table()
		{
			// l and l0 use GLConverter, Rg uses PLConverter, and the coefficients and ratios use
			// CoeffConverter; the last column turns CheckBuckling into its display through
			// CheckSlendernessConverter.
			List<TableColumnDefinition> columns = new List<TableColumnDefinition>
			{
				new TableColumnDefinition("Axis", Resources.DictionaryConcreteResultsString_RecalculationAxis, null, Resources.DictionaryConcreteResultsString_SecondOrderEffectYZaxisExplanation, true),
				new TableColumnDefinition("Length", $"l", new GLConverter (), Resources.DictionaryConcreteResultsString_SecondOrderEffectlLExplanation, true),
				new TableColumnDefinition("L0", ProtocolHelpersCs.WriteSubscriptValue("l", "0"), new GLConverter (),  Resources.DictionaryConcreteResultsString_SecondOrderEffectlL0Explanation, true),
				new TableColumnDefinition("Rg", $"i", new PLConverter ()),
				new TableColumnDefinition("A", "A", new CoeffConverter (), Resources.DictionaryConcreteResultsString_SecondOrderEffectlABCExplanation, true),
				new TableColumnDefinition("B", "B", new CoeffConverter (), Resources.DictionaryConcreteResultsString_SecondOrderEffectlABCExplanation, true),
				new TableColumnDefinition("C", "C", new CoeffConverter (), Resources.DictionaryConcreteResultsString_SecondOrderEffectlABCExplanation, true),
				new TableColumnDefinition("RelNormalForce", "n", new CoeffConverter (), Resources.DictionaryConcreteResultsString_SecondOrderEffectlnExplanation, true),
				new TableColumnDefinition("Lambda", "λ", new CoeffConverter (),  mainAxes ? Resources.DictionaryConcreteResultsString_SecondOrderEffectlLambdaExplanationMainAxes : Resources.DictionaryConcreteResultsString_SecondOrderEffectlLambdaExplanation, true),
				new TableColumnDefinition("LambdaLim", ProtocolHelpersCs.WriteSubscriptValue ("λ", "lim"), new CoeffConverter (),  mainAxes ? Resources.DictionaryConcreteResultsString_SecondOrderEffectlLambdaLimExplanationMainAxes : Resources.DictionaryConcreteResultsString_SecondOrderEffectlLambdaLimExplanation, true),
				new TableColumnDefinition("CheckBuckling", ProtocolHelpersCs.WriteSubscriptValue("λ &#8804; λ","lim"), new CheckSlendernessConverter (), null, string.Empty),
			};

			IResSecondOrderEffectOneDirEc2 tmpY = this.results.ResultDataY;
			IResSecondOrderEffectOneDirEc2 tmpZ = this.results.ResultDataZ;
			// The "┴" mark is part of the label text shown in the Axis column.
			string tmpYaxis = "y┴";
			string tmpZaxis = "z┴";
			// Principal mode swaps the results and the labels together, so each row's label
			// matches its data.
			if (this.mainAxes)
			{
				tmpY = this.results.ResultData1;
				tmpZ = this.results.ResultData2;
				tmpYaxis = "u┴";
				tmpZaxis = "v┴";
			}

			// Two rows in a fixed order; a direction whose result is not an IResSlendernessEc2
			// still gets a row, filled with NaN.
			var listRes = new List<HtmlTableResSlendernessEC2VM>
			{
				new HtmlTableResSlendernessEC2VM(tmpY){ Axis = tmpYaxis },
				new HtmlTableResSlendernessEC2VM(tmpZ){ Axis = tmpZaxis }
			};

			return new SimpleTable(listRes, columns);
		}
	}
}

/*
 * Builds the recalculated-forces table for a column under geometric imperfections, with one row
 * per bending direction. The mainAxes flag chooses the principal results Result1/Result2 with u/v
 * labels instead of ResultY/ResultZ with y/z labels. Each row wraps one direction's result in
 * HtmlTableResRecalcForcesSLSColumnVM, whose property names match the column keys. Compared with
 * the second-order table it has no M2 or second-order eccentricity columns and no biaxial rows.
 */
using CI.Common.UnitConverters;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using PrideZa.Translation;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;

namespace GALVENO.ConcServicePresentation.Presenters
{
	/// <summary>
	/// HtmlTableResRecalcForcesSLSColumn
	/// </summary>
	public class HtmlTableResRecalcForcesSLSColumn : HtmlTable
	{
		/// <summary>
		/// Read only inside Table; nothing is computed at construction.
		/// </summary>
		private IResGeomImperfectionEc2 results;
		private bool mainAxes;
		/// <summary>
		/// Stores the flag and the results unchanged; work starts only when Table is called.
		/// </summary>
		public HtmlTableResRecalcForcesSLSColumn(bool mainAxes, IResGeomImperfectionEc2 results, ResourceDictionary resources) : base(resources)
		{
			this.mainAxes = mainAxes;
			this.results = results;
		}

		/// <summary>
		/// Table
		/// </summary>
		public override SimpleTable Table()
		{
			// Appended to the moment and eccentricity subscripts, e.g. "0," + "u/v"; the
			// first-order moment header instead shows M_Ed = M_0Ed in one column.
			string axisInfo2 = "y/z";
			IResGeomImperfectionEc2OneDir tmpResult1 = this.results.ResultY;
			IResGeomImperfectionEc2OneDir tmpResult2 = this.results.ResultZ;

			string tmpAxis1 = "y";
			string tmpAxis2 = "z";
			// All four values switch together, so the labels always match the results they
			// describe.
			if (this.mainAxes)
			{
				axisInfo2 = "u/v";
				tmpResult1 = this.results.Result1;
				tmpResult2 = this.results.Result2;
				tmpAxis1 = "u";
				tmpAxis2 = "v";
			}
			// The "M0edS", "Med1S" and "MiS" keys match the row model's preformatted string
			// properties, while the moment columns also carry a BendMomentConverter.
			List<TableColumnDefinition> columns = new List<TableColumnDefinition>
			{
				new TableColumnDefinition("Axis", Resources.DictionaryConcreteResultsString_RecalculationAxis, null),
				new TableColumnDefinition("Ned", ProtocolHelpersCs.WriteSubscriptValue("N", "ed"), new ForceConverter (),  Resources.DictionaryConcreteResultsString_SecondOrderEffectlNedExplanation, true)
				{ ConverterParameter = "N"},
				new TableColumnDefinition("M0edS",$"{ProtocolHelpersCs.WriteSubscriptValue("M", "Ed")} = {ProtocolHelpersCs.WriteSubscriptValue("M", "0Ed")}", null, new BendMomentConverter(), mainAxes ? Resources.DictionaryConcreteResultsString_SecondOrderEffectlMedExplanationMainAxes : Resources.DictionaryConcreteResultsString_SecondOrderEffectlMedExplanation)
				{ HorizontalAlignment = System.Windows.HorizontalAlignment.Right},
				new TableColumnDefinition ("Med1S", ProtocolHelpersCs.WriteSubscriptValue ("M", "0,"+axisInfo2), null, new BendMomentConverter (), mainAxes ? Resources.DictionaryConcreteResultsString_SecondOrderEffectlM0ExplanationMainAxes : Resources.DictionaryConcreteResultsString_SecondOrderEffectlM0Explanation){HorizontalAlignment = System.Windows.HorizontalAlignment.Right },
				new TableColumnDefinition ("MiS", ProtocolHelpersCs.WriteSubscriptValue ("M", "i,"+axisInfo2), null, new BendMomentConverter (), mainAxes ? Resources.DictionaryConcreteResultsString_SecondOrderEffectlMiExplanationMainAxes : Resources.DictionaryConcreteResultsString_SecondOrderEffectlMiExplanation){HorizontalAlignment = System.Windows.HorizontalAlignment.Right },
				new TableColumnDefinition ("Ecc11", ProtocolHelpersCs.WriteSubscriptValue ("e", "0,"+axisInfo2), new PLConverter (), mainAxes ? Resources.DictionaryConcreteResultsString_SecondOrderEffectlE0ExplanationMainAxes : Resources.DictionaryConcreteResultsString_SecondOrderEffectlE0Explanation, true),
				new TableColumnDefinition ("Ecci", ProtocolHelpersCs.WriteSubscriptValue ("e", "i,"+axisInfo2), new PLConverter ()),
				new TableColumnDefinition ("EccTot1i", ProtocolHelpersCs.WriteSubscriptValue ("e", "0Ed,"+axisInfo2), new PLConverter (),  mainAxes ? Resources.DictionaryConcreteResultsString_SecondOrderEffectlE0edExplanationMainAxes : Resources.DictionaryConcreteResultsString_SecondOrderEffectlE0edExplanation, true),
			};

			// Exactly two rows in a fixed order; "My" and "Mz" become the moment converter
			// parameter inside each row model.
			var listResults = new List<HtmlTableResRecalcForcesSLSColumnVM>
			{
				new HtmlTableResRecalcForcesSLSColumnVM(tmpResult1, "My")
				{
					Axis = tmpAxis1
				},
				new HtmlTableResRecalcForcesSLSColumnVM(tmpResult2, "Mz")
				{
					Axis = tmpAxis2
				}
			};

			return new SimpleTable(listResults, columns);
		}
	}
}

/*
 * Builds a one-row HTML protocol summary of a ULS interaction check for a slab. It shows design
 * axial force and moment, and design shear against two shear resistances. It also shows the V+T+M
 * value, the overall check value, its limit and the result. Table() defines nine columns and wraps
 * the result in the nested view model instead of passing it directly. That model's properties
 * carry the same names as the column keys. It turns a missing Fd or shear part into 0, so values
 * exist for every column even when those parts are absent.
 */
using System.Collections.Generic;
using System.Windows;
using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using CI.Common.UnitConverters;

using PrideZa.Translation;
using GALVENO.Results.Checks;

namespace GALVENO.ConcServicePresentation.Presenters.SIA
{
	public class HtmlTableSummaryInteractionSlabSIA : HtmlTable
	{
		/// <summary>
		/// The result handed to a new view model each time Table() runs.
		/// </summary>
		IResULSInteractionOneCombiSIA actResult;

		public HtmlTableSummaryInteractionSlabSIA(IResULSInteractionOneCombiSIA actResult, ResourceDictionary resources) : base(resources)
		{
			this.actResult = actResult;
		}

		public override SimpleTable Table()
		{
			// Keys are plain names such as N and Ved that match the view model's properties. The
			// headers show subscripted symbols such as N with subscript d.
			var columnDefinitionFdN = new TableColumnDefinition("N", ProtocolHelpersCs.WriteSubscriptValue("N", "d"), new ForceConverter(), Resources.DictionaryConcreteResultsString_ConcreteNEdExplanation, true);
			var columnDefinitionFdMy = new TableColumnDefinition("My", ProtocolHelpersCs.WriteSubscriptValue("M", "dy"), new BendMomentConverter(), Resources.DictionaryConcreteResultsString_ConcreteMEydExplanation, true);
			var columnDefinitionVedz = new TableColumnDefinition("Ved", ProtocolHelpersCs.WriteSubscriptValue("V", "d"), new ForceConverter(), Resources.DictionaryConcreteResultsString_ConcreteVEdExplanation, true);
			var columnDefinitionVrdc = new TableColumnDefinition("Vrdc", ProtocolHelpersCs.WriteSubscriptValue("V", "Rd"), new ForceConverter(), Resources.DictionaryConcreteResultsSiaString_ShearVRdExplanation, true);
			var columnDefinitionVrdmax = new TableColumnDefinition("Vrdmax", ProtocolHelpersCs.WriteSubscriptValue("V", "Rd,c"), new ForceConverter(), Resources.DictionaryConcreteResultsSiaString_ShearVRdcExplanation, true);

			// This header is the resource exploitation text followed by a space and V+T+M, which
			// sets it apart from the plain check value column below.
			var columnDefinitionUsageRatioShearTorsionAndBending = new TableColumnDefinition("CheckValueShearTorsionAndBending", Resources.DictionaryConcreteResultsString_ConcreteExploitation + " V+T+M", new CheckValueConverter(), Resources.DictionaryConcreteResultsString_InteractionValueVTMExplanation, true);
			var columnDefinitionCheckValue = new TableColumnDefinition("CheckValue", Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation, true);
			var columnDefinitionLimitCheckValue = new TableColumnDefinition("LimitCheckValue", Resources.DictionaryConcreteResultsString_ConcreteLimit, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteLimit, true);
			var columnDefinitionResult = new TableColumnDefinition("Result", Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);

			// The force and moment columns get a component parameter, and the column keyed Ved is
			// given Vz. The Vrdc and Vrdmax columns get none.
			columnDefinitionFdN.ConverterParameter = "N";
			columnDefinitionVedz.ConverterParameter = "Vz";
			columnDefinitionFdMy.ConverterParameter = "My";


			List<TableColumnDefinition> columnList = new List<TableColumnDefinition>
			{
                columnDefinitionFdN,
                columnDefinitionFdMy,
                columnDefinitionVedz,
                columnDefinitionVrdc,
				columnDefinitionVrdmax,
                columnDefinitionUsageRatioShearTorsionAndBending,
                columnDefinitionCheckValue,
                columnDefinitionLimitCheckValue,
                columnDefinitionResult
			};
			// The single row is a fresh view model over actResult. It keeps a reference and reads
			// actResult inside each getter.
			List<dynamic> rows = new List<dynamic>
			{
				new HtmlTableSummaryInteractionSlabSIAVM(actResult)
			};

			if (rows.Count == 0)
			{
				return null;
			}
			else
			{
				return new SimpleTable(rows, columnList);
			}
		}

		/// <summary>
		/// Adapter exposing flat double and CheckResult properties named after the column keys,
		/// with guards on the parts of the result that may be null.
		/// </summary>
		private class HtmlTableSummaryInteractionSlabSIAVM
		{
			IResULSInteractionOneCombiSIA actResult;

			public HtmlTableSummaryInteractionSlabSIAVM(IResULSInteractionOneCombiSIA actResult)
			{
				this.actResult = actResult;
			}

			public double N
			{
				// When Fd is null, both N and My return 0, so a result without internal forces
				// shows zeros instead of throwing.
				get { return actResult.Fd != null ? actResult.Fd.N : 0d; }
			}

			public double My
			{
				get { return actResult.Fd != null ? actResult.Fd.My : 0d; }
			}

			public double Ved
			{
				// The shear values use null-conditional access with a 0 fallback. If shear is
				// null, Ved, Vrdc and Vrdmax all give 0.
				get { return actResult.shear?.ved ?? 0d; }
			}

			public double Vrdc
			{
				get { return actResult.shear?.vrdc ?? 0d; }
			}

			public double Vrdmax
			{
				get { return actResult.shear?.vrdmax ?? 0d; }
			}
			/// <summary>
			/// This value and the properties below pass the result's members through unchanged,
			/// with no null fallback.
			/// </summary>
			public double CheckValueShearTorsionAndBending
			{
				get { return actResult.CheckValueShearTorsionAndBending; }
			}

			public double CheckValue
			{
				get { return actResult.CheckValue; }
			}

			public double LimitCheckValue
			{
				get { return actResult.LimitCheckValue; }
			}

			public CheckResult Result
			{
				get { return actResult.Result; }
			}
		}
	}
}

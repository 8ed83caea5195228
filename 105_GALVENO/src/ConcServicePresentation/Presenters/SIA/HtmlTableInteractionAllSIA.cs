/*
 * Builds a one-row HTML protocol table for the SIA interaction check of one combination. The table
 * shows Fb, the ΔF and Δε increments for shear and torsion, the governing bar or tendon, the
 * utilisation, the limit and the check verdict. Table() defines nine columns whose keys are
 * property names of the nested row class, and wraps the stored result in that class as the only
 * row. The row class turns each missing part of the result into NaN, an empty string or
 * CheckResult.InputResult, so the table is still built when the result or its sub-objects are
 * null.
 */
using System.Collections.Generic;
using System.Windows;
using CI.Common.UnitConverters;
using GALVENO.Concrete.Results;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using PrideZa.Translation;

namespace GALVENO.ConcServicePresentation.Presenters.SIA
{
	public class HtmlTableInteractionAllSIA : HtmlTable
	{
		/// <summary>
		/// Result of the one combination shown; it may be null, because the row class checks for
		/// null before every access.
		/// </summary>
		private IResULSInteractionOneCombiSIA actResult = null;

		public HtmlTableInteractionAllSIA(IResULSInteractionOneCombiSIA actResult, ResourceDictionary resources) : base(resources)
		{
			this.actResult = actResult;
		}

		public override SimpleTable Table()
		{
			// The first argument of each column is the key, and it must match a property name on
			// HtmlTableInteractionAllSIAVM exactly. For example, the "Fs" key reads the Fs
			// property, which comes from shear.fs, while the header reads ΔF_tVd.
			TableColumnDefinition columnFb = new TableColumnDefinition("Fb", ProtocolHelpersCs.WriteSubscriptValue("F","b"), new ForceConverter(), Resources.DictionaryConcreteResultsString_InteractionFbExplanation);
			TableColumnDefinition columnDeltaFs = new TableColumnDefinition("Fs", ProtocolHelpersCs.WriteSubscriptValue("ΔF","tVd"), new ForceConverter(), Resources.DictionaryConcreteResultsString_InteractionDeltaFtdsExplanation);
			TableColumnDefinition columnDeltaFt = new TableColumnDefinition("Ft", ProtocolHelpersCs.WriteSubscriptValue("ΔF","tTd"), new ForceConverter(), Resources.DictionaryConcreteResultsString_InteractionDeltaFtdtExplanation);
			// The two strain columns use StrainConverterNaN and pass false as an extra argument,
			// which none of the force columns do.
			TableColumnDefinition columnDeltaEpss = new TableColumnDefinition("Epss",ProtocolHelpersCs.WriteSubscriptValue("Δε","Vd"), new StrainConverterNaN(), Resources.DictionaryConcreteResultsString_InteractionDeltaEpssExplanation, false);
			TableColumnDefinition columnDeltaEpst = new TableColumnDefinition("Epst", ProtocolHelpersCs.WriteSubscriptValue("Δε","Td"), new StrainConverterNaN(), Resources.DictionaryConcreteResultsString_InteractionDeltaEpstExplanation, false);
			// No converter is given because ResultComponentWithEpsRTExtremeId already returns the
			// id text that PointIndexConverter produced.
			TableColumnDefinition columnExtremeReinforcement = new TableColumnDefinition("ResultComponentWithEpsRTExtremeId", Resources.DictionaryConcreteResultsString_ConcreteBarExtreme, null, Resources.DictionaryConcreteResultsString_InteractionExtremeInBarExplanation);
			TableColumnDefinition columnCheckValue = new TableColumnDefinition("CheckValue", Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation);
			TableColumnDefinition columnLimitCheckValue = new TableColumnDefinition("LimitCheckValue", Resources.DictionaryConcreteResultsString_ConcreteLimit, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteLimit);
			TableColumnDefinition columnResult = new TableColumnDefinition("Result", Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);

			List<TableColumnDefinition> columns = new List<TableColumnDefinition>
			{
				columnFb,
				columnDeltaFs,
				columnDeltaFt,
				columnDeltaEpss,
				columnDeltaEpst,
				columnExtremeReinforcement,
				columnCheckValue,
				columnLimitCheckValue,
				columnResult
			};

			// The list always holds exactly one row, built from this.actResult.
			List<object> results = new List<object>
			{
				new HtmlTableInteractionAllSIAVM(this.actResult)
			};

			return results.Count == 0 ? null : new SimpleTable(results, columns);
		}

		/// <summary>
		/// Row adapter read by the column keys. Its properties are private and nothing in this
		/// class calls them, so they are reached only through their names.
		/// </summary>
		private class HtmlTableInteractionAllSIAVM
		{
			private IResULSInteractionOneCombiSIA actResult;

			public HtmlTableInteractionAllSIAVM(IResULSInteractionOneCombiSIA actResult)
			{
				this.actResult = actResult;
			}

			private double Fb
			{
				get
				{
					return this.actResult != null ? this.actResult.fb : double.NaN;
				}
			}

			private double Fs
			{
				get
				{
					return this.actResult != null && this.actResult.shear != null ? this.actResult.shear.fs : double.NaN;
				}
			}

			private double Ft
			{
				get
				{
					return this.actResult != null && this.actResult.torsion != null ? this.actResult.torsion.ft : double.NaN;
				}
			}
			private double Fst
			{
				get
				{
					return this.actResult != null ? this.actResult.fst : double.NaN;
				}
			}
			private double Epss
			{
				get
				{
					return this.actResult != null ? this.actResult.epss : double.NaN;
				}
			}

			private double Epst
			{
				get
				{
					return this.actResult != null ? this.actResult.epst : double.NaN;
				}
			}

			/// <summary>
			/// Picks the bar or tendon with the larger check value. The reinforcement extreme
			/// (Epsr) is taken first, tagged "ReinfBar", and the tendon extreme (Epstt) replaces it
			/// only if it is larger. Example: bar 0.8 and tendon 0.9 give the tendon id, while bar
			/// 0.8 and tendon 0.8 keep the bar id. If either extreme is null, the other one is
			/// used; if both are null, the result is an empty string.
			/// </summary>
			private string ResultComponentWithEpsRTExtremeId
			{
				get
				{
					if (this.actResult != null && this.actResult.response != null && this.actResult.response.Extremes != null)
					{
						string extremeID = string.Empty;
						double extremeCheckValue = 0;
						PointIndexConverter converter = new PointIndexConverter();
						if (this.actResult.response.Extremes.ResultComponentWithEpsr != null)
						{
							extremeCheckValue = this.actResult.response.Extremes.ResultComponentWithEpsr.Bar.CheckValue;
							extremeID = converter.Convert(this.actResult.response.Extremes.ResultComponentWithEpsr.Id, null, "ReinfBar", null).ToString();
						}
						if (this.actResult.response.Extremes.ResultComponentWithEpstt != null)
						{
							// When no bar id has been set, extremeCheckValue is still 0, so the
							// empty-id test makes the tendon win whatever its check value is.
							if (string.IsNullOrEmpty(extremeID) || this.actResult.response.Extremes.ResultComponentWithEpstt.Bar.CheckValue.IsGreater(extremeCheckValue))
							{
								extremeCheckValue = this.actResult.response.Extremes.ResultComponentWithEpstt.Bar.CheckValue;
								extremeID = converter.Convert(this.actResult.response.Extremes.ResultComponentWithEpstt.Id, null, "Tendon", null).ToString();
							}
						}

						return extremeID;
					}
					return string.Empty;
				}
			}

			private double CheckValue
			{
				get
				{
					// The response null check applies here as well, so this gives NaN when
					// response is missing, even though the value is read from actResult itself.
					return this.actResult != null && this.actResult.response != null ? this.actResult.CheckValueShearTorsionAndBending : double.NaN;
				}
			}

			private double LimitCheckValue
			{
				get
				{
					return this.actResult != null && this.actResult.response != null ? this.actResult.response.LimitCheckValue : double.NaN;
				}
			}

			private CheckResult Result
			{
				get
				{
					// CheckResult.InputResult is returned when there is no result or response to
					// judge.
					return this.actResult != null && this.actResult.response != null ? this.actResult.response.Result : CheckResult.InputResult;
				}
			}
		}
	}
}

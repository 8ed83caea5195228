/*
 * Builds the recalculated-forces table for a column's second-order effect check, with columns for
 * axial force, moments and eccentricities and one row per bending direction. The mainAxes flag
 * chooses the y/z results or the principal u/v results, together with the matching biaxial-bending
 * result. A "biaxial" row, filled from the biaxial-bending result, follows each direction's row
 * when three things hold: that result exists, its check is not reported failed, and, in y/z mode,
 * no principal-axis biaxial result is present. The rows and the columns are then handed to
 * SimpleTable together.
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
	/// HtmlTableResRecalcForcesColumn
	/// </summary>
	public class HtmlTableResRecalcForcesColumn : HtmlTable
	{
		/// <summary>
		/// Source of every row; it is read only inside Table, so each call reflects its current
		/// values.
		/// </summary>
		private IResSecondOrderEffectEc2 results;
		/// <summary>
		/// True selects principal-axis (u/v) results and labels; false selects y/z.
		/// </summary>
		private bool mainAxes;

		public HtmlTableResRecalcForcesColumn(bool mainAxes, IResSecondOrderEffectEc2 results, ResourceDictionary resources) : base(resources)
		{
			this.mainAxes = mainAxes;
			this.results = results;
		}

		/// <summary>
		/// Table
		/// </summary>
		public override SimpleTable Table()
		{
			// Axis pair appended to every moment and eccentricity subscript, e.g. "Ed," + "y/z"
			// gives M with subscript "Ed,y/z".
			string axisInfo = "y/z";

			if (this.mainAxes)
			{
				axisInfo = "u/v";
			}
			// Moment columns use BendMomentConverter and eccentricity columns use PLConverter, and
			// most explanation texts switch with mainAxes.
			List<TableColumnDefinition> columns = new List<TableColumnDefinition>
			{
				new TableColumnDefinition("Axis", Resources.DictionaryConcreteResultsString_RecalculationAxis, null, Resources.DictionaryConcreteResultsString_biaxialExplanation, true),
				new TableColumnDefinition("Ned", ProtocolHelpersCs.WriteSubscriptValue("N", "ed"), new ForceConverter (),  Resources.DictionaryConcreteResultsString_SecondOrderEffectlNedExplanation, true)
				{ ConverterParameter = "N"},
				new TableColumnDefinition("MedS", ProtocolHelpersCs.WriteSubscriptValue("M", "Ed," + axisInfo), null, new BendMomentConverter(), mainAxes ? Resources.DictionaryConcreteResultsString_SecondOrderEffectlMedExplanationMainAxes : Resources.DictionaryConcreteResultsString_SecondOrderEffectlMedExplanation)
				{ HorizontalAlignment = System.Windows.HorizontalAlignment.Right},
				new TableColumnDefinition ("Med1S", ProtocolHelpersCs.WriteSubscriptValue ("M", "0,"+axisInfo), null, new BendMomentConverter (),  mainAxes ? Resources.DictionaryConcreteResultsString_SecondOrderEffectlM0ExplanationMainAxes : Resources.DictionaryConcreteResultsString_SecondOrderEffectlM0Explanation)
				{HorizontalAlignment = System.Windows.HorizontalAlignment.Right },
				new TableColumnDefinition ("MiS", ProtocolHelpersCs.WriteSubscriptValue ("M", "i,"+axisInfo), null, new BendMomentConverter (), mainAxes ? Resources.DictionaryConcreteResultsString_SecondOrderEffectlMiExplanationMainAxes : Resources.DictionaryConcreteResultsString_SecondOrderEffectlMiExplanation){HorizontalAlignment = System.Windows.HorizontalAlignment.Right },
				new TableColumnDefinition ("M0edS", ProtocolHelpersCs.WriteSubscriptValue ("M", "0Ed,"+ axisInfo), null, new BendMomentConverter (), mainAxes ? Resources.DictionaryConcreteResultsString_SecondOrderEffectlM0edExplanationMainAxes : Resources.DictionaryConcreteResultsString_SecondOrderEffectlM0edExplanation){HorizontalAlignment = System.Windows.HorizontalAlignment.Right },
				new TableColumnDefinition ("M2S", ProtocolHelpersCs.WriteSubscriptValue ("M", "2,"+axisInfo), null, new BendMomentConverter (), mainAxes ? Resources.DictionaryConcreteResultsString_SecondOrderEffectlM2ExplanationMainAxes : Resources.DictionaryConcreteResultsString_SecondOrderEffectlM2Explanation){HorizontalAlignment = System.Windows.HorizontalAlignment.Right },
				new TableColumnDefinition ("Ecc11", ProtocolHelpersCs.WriteSubscriptValue ("e", "0,"+axisInfo), new PLConverter (), mainAxes ? Resources.DictionaryConcreteResultsString_SecondOrderEffectlE0ExplanationMainAxes : Resources.DictionaryConcreteResultsString_SecondOrderEffectlE0Explanation, true){ },
				new TableColumnDefinition ("Ecci", ProtocolHelpersCs.WriteSubscriptValue ("e", "i,"+axisInfo), new PLConverter ()),
				new TableColumnDefinition ("EccTot1i", ProtocolHelpersCs.WriteSubscriptValue ("e", "0Ed,"+ axisInfo), new PLConverter (),  mainAxes ? Resources.DictionaryConcreteResultsString_SecondOrderEffectlE0edExplanationMainAxes : Resources.DictionaryConcreteResultsString_SecondOrderEffectlE0edExplanation, true),
				new TableColumnDefinition ("Ecc2", ProtocolHelpersCs.WriteSubscriptValue ("e", "2,"+axisInfo), new PLConverter (), mainAxes ? Resources.DictionaryConcreteResultsString_SecondOrderEffectlE2ExplanationMainAxes : Resources.DictionaryConcreteResultsString_SecondOrderEffectlE2Explanation, true),
				new TableColumnDefinition ("EccTot", ProtocolHelpersCs.WriteSubscriptValue ("e", "Ed,"+axisInfo), new PLConverter (),  mainAxes ? Resources.DictionaryConcreteResultsString_SecondOrderEffectlEedExplanationMainAxes : Resources.DictionaryConcreteResultsString_SecondOrderEffectlEedExplanation, true),
			};

			// Stays true in principal-axis mode; in y/z mode it becomes false when a
			// principal-axis biaxial result exists, so the biaxial rows then appear only in the
			// u/v table.
			bool mainAxisAxisOnly = true;

			IResSecondOrderEffectOneDirEc2 tmpY = results.ResultDataY;
			IResSecondOrderEffectOneDirEc2 tmpZ = results.ResultDataZ;
			IResBiaxialBendingEc2 biaxialBending = results.BiaxialBending;
			string tmpYaxis = "y";
			string tmpZaxis = "z";

			// Principal mode swaps the one-direction results, the biaxial result and the row
			// labels together, so rows never mix axis systems.
			if (mainAxes)
			{
				tmpY = results.ResultData1;
				tmpZ = results.ResultData2;
				biaxialBending = results.BiaxialBending12;
				tmpYaxis = "u";
				tmpZaxis = "v";
			}
			else
			{
				mainAxisAxisOnly = results.BiaxialBending12 == null;
			}

			// The first direction's row is always added, with the "My" label; the final row order
			// is first direction, its biaxial row, second direction, its biaxial row.
			var forces = new List<ResSecondOrderEffectOneDirEc2VM>
			{
				new ResSecondOrderEffectOneDirEc2VM(tmpY, "My")
				{
					Axis = tmpYaxis
				}
			};
			if (mainAxisAxisOnly)
			{
				// The biaxial row is skipped when the biaxial result is null or when
				// CheckResultHelper reports its CheckBiaxialBending as failed.
				if (biaxialBending != null && !CheckResultHelper.IsFailed(biaxialBending.CheckBiaxialBending))
				{
					var bd = biaxialBending;

					if (bd != null)
					{
						// Starts from the biaxial result, then sets the moments from its
						// y-suffixed values and the eccentricities from its z-suffixed values;
						// other columns keep whatever the row constructor produced.
						forces.Add(new ResSecondOrderEffectOneDirEc2VM(biaxialBending, "My")
						{
							Axis = $"{tmpYaxis} {Resources.DictionaryConcreteResultsString_biaxial}",
							Med = bd.Medy,
							M0ed = bd.M0edy,
							M2 = bd.M2y,
							EccTot1i = bd.EccTot1iz,
							Ecc2 = bd.Ecc2z,
							EccTot = bd.EccTotz,
						});
					}
				}
			}
			// The second direction's row is added between the two biaxial rows, so each biaxial
			// row follows its own direction.
			forces.Add(new ResSecondOrderEffectOneDirEc2VM(tmpZ, "Mz")
			{
				Axis = tmpZaxis,
			});

			// Same condition as the first biaxial row, so both biaxial rows appear or neither
			// does.
			if (mainAxisAxisOnly && biaxialBending != null && !CheckResultHelper.IsFailed(biaxialBending.CheckBiaxialBending))
			{
				var bd = biaxialBending;
				if (bd != null)
				{
					// Mirrors the first biaxial row: z-suffixed moments with y-suffixed
					// eccentricities.
					forces.Add(new ResSecondOrderEffectOneDirEc2VM(biaxialBending, "Mz")
					{
						Axis = $"{tmpZaxis} {Resources.DictionaryConcreteResultsString_biaxial}",
						Med = bd.Medz,
						M0ed = bd.M0edz,
						M2 = bd.M2z,
						EccTot1i = bd.EccTot1iy,
						Ecc2 = bd.Ecc2y,
						EccTot = bd.EccToty
					});
				}
			}

			// The order of the forces list is the display order of the rows.
			return new SimpleTable(forces, columns);
		}
	}
}

/*
 * Builds a one-row table of the biaxial-bending conditions for a column: the two slenderness
 * ratios, the two eccentricity ratios and the check result. The mainAxes flag sets the axis
 * letters in the headers and also decides whether the row comes from the principal-axis biaxial
 * result or from the y/z one.
 */
using CI.Common.UnitConverters;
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
	/// HtmlTableResRecalcForcesColumnBiaxialBending
	/// </summary>
	public class HtmlTableResRecalcForcesColumnBiaxialBending : HtmlTable
	{
		/// <summary>
		/// Reads BiaxialBending12 (principal axes) where mainAxes is set, else BiaxialBending.
		/// </summary>
		private IResSecondOrderEffectEc2 results;
		/// <summary>
		/// Set once at construction; Table reads it on each call.
		/// </summary>
		private bool mainAxes;

		public HtmlTableResRecalcForcesColumnBiaxialBending(bool mainAxes, IResSecondOrderEffectEc2 results, ResourceDictionary resources) 
			: base(resources)
		{
			this.mainAxes = mainAxes;
			this.results = results;
		}


		/// <summary>
		/// Table
		/// </summary>
		public override SimpleTable Table()
		{
			// Axis labels for the headers; mainAxes also picks the row below.
			string axesy = "y";
			string axesz = "z";
			if (this.mainAxes)
			{
				axesy = "u";
				axesz = "v";
			}
			// Each ratio appears in both orders, λy/λz and λz/λy, and is formatted with
			// CoeffConverter; the eccentricity headers divide e over h_eq for one axis by e over
			// b_eq for the other.
			List<TableColumnDefinition> columns = new List<TableColumnDefinition>
			{
				new TableColumnDefinition ("LambdayLambadz", FormatSubText("λ", axesy, "λ", axesz), new CoeffConverter (), null, string.Empty)
				{
				},
				new TableColumnDefinition ("LambdazLambady", FormatSubText ("λ", axesz, "λ",axesy), new CoeffConverter (), null, string.Empty),
				new TableColumnDefinition ("EyHEzB", $"({FormatSubText("e", axesy, "h","eq")}) / ({FormatSubText("e", axesz, "b","eq")})", new CoeffConverter (), null, string.Empty),
				new TableColumnDefinition ("EzBEyH", $"({FormatSubText("e", axesz, "b","eq")}) / ({FormatSubText("e", axesy, "h","eq")})", new CoeffConverter (), null, string.Empty),
				new TableColumnDefinition ("CheckBiaxialBending", PrideZa.Translation.Resources.DictionaryConcreteResultsString_CheckCondition, new CheckBiaxialConverter (), null, string.Empty){HorizontalAlignment = System.Windows.HorizontalAlignment.Center},
			};

			// The table always has exactly one row; the selected biaxial result goes into the list
			// even when it is null.
			return new SimpleTable(new List<IResBiaxialBendingEc2>() { this.mainAxes ? this.results.BiaxialBending12 : this.results.BiaxialBending }, columns);
		}

		/// <summary>
		/// Writes two subscripted symbols separated by "/ ", e.g. ("λ","y","λ","z") gives λ with
		/// subscript y, a slash and a space, then λ with subscript z.
		/// </summary>
		private string FormatSubText(string s1, string sub1, string s2, string sub2)
		{
			return $"{ProtocolHelpersCs.WriteSubscriptValue(s1, sub1)}/ {ProtocolHelpersCs.WriteSubscriptValue(s2, sub2)}";
		}
	}
}

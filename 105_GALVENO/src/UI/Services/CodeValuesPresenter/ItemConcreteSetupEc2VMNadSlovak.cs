/*
 * Specializes ItemConcreteSetupEc2VMNad with the name "STN" and an HTML table for the NAD value
 * whose Id is 73. IsItemTableInTable reports that entry as a nested table. GetTableInTable builds
 * it from a SetupTable_W_max_1992_2_SK object, writing crack width limits and lengths per exposure
 * class group with unit signs from the converters. Other cases defer to the base, except the one
 * that throws.
 */
using System;
using System.Linq;
using System.Text;
using CI.Common;
using CI.Common.UnitConverters;
using GALVENO.Services.Setup;
using GALVENO.UI.Common.Converters;
using PrideZa.Translation;

namespace GALVENO.UI.Services.CodeValuesPresenter
{
	public class ItemConcreteSetupEc2VMNadSlovak : ItemConcreteSetupEc2VMNad
	{
		public ItemConcreteSetupEc2VMNadSlovak(SetupValueBaseEc setupValueBase, NadValueBase nadValue)
			: base(setupValueBase, nadValue)
		{
		}
		internal override string GetNadName()
		{
			return "STN";
		}

		internal override bool IsItemTableInTable()
		{			
			// Only a NAD item whose setup value is a SetupValueBaseEc with Id 73 is forced to
			// true; anything else gets the base answer.
			if (IsNad)
			{
				SetupValueBaseEc svb = SetupValueBase as SetupValueBaseEc;
				if (svb != null && svb.Id == 73)
				{
					return true;
				}
			}
			return base.IsItemTableInTable();
		}

		internal override string GetTableInTable()
		{
			// For a NAD item with a SetupValueBaseEc, Id 73 builds the table and any other Id
			// throws NotImplementedException rather than falling back. Non-NAD items or other
			// value types use the base.
			if (IsNad)
			{
				SetupValueBaseEc svb = SetupValueBase as SetupValueBaseEc;
				if (svb != null)
				{
					switch (svb.Id)
					{
						case 73:
							return Table_NA_7_3_1_Wmax_Ec2_2();
						default:
							throw new NotImplementedException("GetTableInTable");
					}
				}
			}
			return base.GetTableInTable();
		}

		private string Table_NA_7_3_1_Wmax_Ec2_2()
		{
			// Explicit cast: a null ValueObject gives null and thus an empty string, while an
			// object of another type throws InvalidCastException.
			SetupTable_W_max_1992_2_SK nadValue  = (SetupTable_W_max_1992_2_SK)NadValue.ValueObject;
			if (nadValue is null)
			{
				return string.Empty;
			}
			CrackWidthConverter valConverter = new CrackWidthConverter();
			// Converting 1 with the htmlSign parameter yields just the unit sign text, once for
			// crack width and once for length, both in the current UI culture.
			string crackWidthConvertedSign = valConverter.Convert(1d, typeof(string), "htmlSign", System.Threading.Thread.CurrentThread.CurrentUICulture).ToString();
			PLConverter plConverter = new PLConverter();
			string plMmConvertedSign = plConverter.Convert(1d, typeof(string), "htmlSign", System.Threading.Thread.CurrentThread.CurrentUICulture).ToString();
			BooleanToOnOffStringConverter boolConverter = new GALVENO.UI.Common.Converters.BooleanToOnOffStringConverter();

			System.Text.StringBuilder strValue = new System.Text.StringBuilder();

			// The heading fills placeholder 0 with the crack width unit sign and placeholder 1
			// with the length unit sign.
			strValue.AppendFormat("<div>{0}</div>", string.Format(PrideZa.Translation.Resources.CodeValuesDictionary_NA_7_3_1_WmaxDecomp_Ec2_1_1, crackWidthConvertedSign, plMmConvertedSign));

			// width is reused: 100 yields a table width of 100%, then 30 yields 30% for the first
			// header cell, both through the 0.### format.
			double width = 100;
			strValue.Append("<table");
			strValue.Append(" class=\"Table_NA_7_3_1_Wmax_Ec2_2\"");
			strValue.AppendFormat(" style=\"width: {0}\"", string.Format("{0:0.###}%", width));
			strValue.AppendLine(">");
			strValue.AppendLine("\t\t<tr>");
			width = 30;
			strValue.Append("\t\t\t<th");
			strValue.AppendFormat(" style=\"width: {0}\"", string.Format("{0:0.###}%", width));
			strValue.AppendFormat("><div>{0}</div>", PrideZa.Translation.Resources.CodeValuesDictionary_ExposureClass);
			strValue.AppendLine("</th>");
			strValue.Append("\t\t\t<th");
			strValue.Append(" colspan=\"2\"");
			// Header texts come from a keyed lookup; as string turns a missing or non-string entry
			// into null, which AppendFormat writes as empty text.
			strValue.AppendFormat("><div>{0}</div>", Resources["WmaxTableSKReinf"] as string);
			strValue.AppendLine("</th>");
			strValue.Append("\t\t\t<th");
			strValue.Append(" colspan=\"2\"");
			strValue.AppendFormat("><div>{0}</div>", Resources["WmaxTableSKPrestress"] as string);
			strValue.AppendLine("</th>");
			strValue.AppendLine("\t\t</tr>");
			strValue.AppendLine("\t<tbody>");
			//row 1
			strValue.Append("\t\t<tr>");
			// Row 1 has one crack width under the first header group (X0_XC1_PCU) and one under
			// the second (X0_XC1_PCB), the latter spanning three cells.
			strValue.Append("    <td>X0,XC1</td>");
			strValue.Append("<td>w<sub>max</sub></td>");
			strValue.Append("    <td");
			strValue.Append(" class=\"right\"");
			strValue.AppendFormat(">{0}</td>", valConverter.Convert(nadValue.X0_XC1_PCU, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture).ToString());
			strValue.Append("<td>w<sub>max</sub></td>");
			strValue.Append("    <td");
			strValue.Append(" class=\"right\"");
			strValue.Append(" colspan=\"3\"");
			strValue.AppendFormat(">{0}</td>", valConverter.Convert(nadValue.X0_XC1_PCB, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture).ToString());
			strValue.AppendLine("\r\n\t\t</tr>");

			//row 2 & 3
			strValue.Append("\t\t<tr>");
			// Rows 2 and 3 share the class label, the w_max label and the first group value
			// through rowspan 2, so row 3 only adds the two cells of the second group.
			strValue.Append("    <td rowspan=\"2\">XC2, XC3, XC4</td>");
			strValue.Append("<td rowspan=\"2\">w<sub>max</sub></td>");
			strValue.Append("    <td");
			strValue.Append(" class=\"right\"");
			strValue.Append(" rowspan=\"2\"");
			strValue.AppendFormat(">{0}</td>", valConverter.Convert(nadValue.XC2_XC3_PCU, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture).ToString());
			
			//row 2
			//col 5
			strValue.Append("<td>w<sub>max</sub></td>");
			//col 6
			strValue.Append("    <td");
			strValue.Append(" class=\"right\"");
			// Row 2's second group value is a crack width; row 3 instead holds the length
			// XC2_XC3_PCB_DV, converted with PLConverter.
			strValue.AppendFormat(">{0}</td>", valConverter.Convert(nadValue.XC2_XC3_PCB_CV, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture).ToString());
			strValue.AppendLine("\r\n\t\t</tr>");

			//row 3
			strValue.AppendLine("\r\n\t\t<tr>");
			//col 5
			string d = "d";
			// The label d marks a length in place of a crack width in the second group.
			strValue.AppendFormat("<td>{0}</td>", d);
			//col 6
			strValue.Append("    <td");
			strValue.Append(" class=\"right\"");
			strValue.AppendFormat(">{0}</td>", plConverter.Convert(nadValue.XC2_XC3_PCB_DV, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture).ToString());
			strValue.AppendLine("\r\n\t\t</tr>");

			//row 4
			strValue.Append("\t\t<tr>");
			strValue.Append("    <td>XD1, XD2, XD3</td>");
			strValue.Append("<td>w<sub>max</sub></td>");
			strValue.Append("    <td");
			strValue.Append(" class=\"right\"");
			strValue.AppendFormat(">{0}</td>", valConverter.Convert(nadValue.XD_XS_XF_PCU, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture).ToString());
			//for pcb XD_XS_XF
			strValue.AppendFormat("<td>{0}</td>",d);
			//col 6
			strValue.Append("    <td");
			strValue.Append(" class=\"right\"");
			// In row 4 the first group value is a crack width, while the second group is again a
			// length through PLConverter.
			strValue.AppendFormat(">{0}</td>", plConverter.Convert(nadValue.XD_XS_XF_PCB, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture).ToString());
			strValue.AppendLine("\r\n\t\t</tr>");
			strValue.AppendLine("\t</tbody>");
			strValue.AppendLine("</table>");
			return strValue.ToString();
		}
	}
}

/*
 * Builds HTML table fragments that list the section properties of a cross-section, in one layout
 * for steel and one for concrete, with a drawing beside the values. Each public method returns a
 * HelperResult whose delegate runs only when that result is rendered. At that point the delegate
 * writes the header and material row, asks the model to produce the PNG drawing, writes one row
 * per property and closes the table. Every value is formatted by a unit converter for the model's
 * RequiredCulture, and the same converter, given 1 and the htmlSign parameter, supplies the unit
 * shown in brackets.
 */
using System;
using System.Text;
using PrideZa.ReportTools;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel;
using CI.Common.UnitConverters;
using Microsoft.AspNetCore.Html;
using System.IO;
using GALVENO.UI.StructModel.Properties;
using CI.Common;


namespace GALVENO.UI.StructModel.HtmlProtocol.Tables
{
	public static class CssTable
	{
		/// <summary>
		/// Steel layout: the area, four second-moment rows, four modulus rows and two coordinate
		/// rows, eleven property rows in all. The ident argument becomes part of the picture name,
		/// so one section can be drawn under several different file names.
		/// </summary>
		public static PrideZa.ReportTools.Helpers.HelperResult WriteCSS(GALVENO.StructModel.Libraries.CrossSection.ICrossSection css, ProtocolModel Model, string ident)
		{
			return new PrideZa.ReportTools.Helpers.HelperResult((TextWriter writer) =>
			{
				// Path.Combine with a single argument returns it unchanged and ChangeExtension
				// appends .png, so ident "M" and Id 7 give "CSS_M7.png"; this same name is used
				// both for the file and for the img src.
				string pictFileSect = System.IO.Path.ChangeExtension(System.IO.Path.Combine("CSS_" + ident + css.Id.ToString()), ".png");
				// Adding or removing a property row below requires changing this 12, or the
				// drawing cell no longer lines up with the table.
				WriteHeaderAndDrawing(writer, css, Model, pictFileSect, 12);

				{
					PLLConverter cnv = new PLLConverter();
					// The value is formatted for RequiredCulture under the "default" parameter and
					// cast to string, so a converter that returns a non-string here raises
					// InvalidCastException.
					string value = (string)((StraightConverter)cnv).Convert(css.CssCharact.A, typeof(double), "default", Model.RequiredCulture);
					// Converting 1 with "htmlSign" yields the unit as HTML text; the
					// null-conditional ToString passes null on instead of throwing when the
					// converter returns null.
					HtmlString sign = new HtmlString(((StraightConverter)cnv).Convert(1d, typeof(string), "htmlSign", Model.RequiredCulture)?.ToString());
					WriteRow(writer, "A", value, sign);
				}
				{
					PLLLLConverter cnv = new PLLLLConverter();
					string value = (string)cnv.Convert(css.CssCharact.I1, typeof(double), "default", Model.RequiredCulture);
					HtmlString sign = new HtmlString(cnv.Convert(1d, typeof(string), "htmlSign", Model.RequiredCulture)?.ToString());
					WriteRow(writer, GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("I", "u"), value, sign);
				}
				{
					PLLLLConverter cnv = new PLLLLConverter();
					string value = (string)cnv.Convert(css.CssCharact.I2, typeof(double), "default", Model.RequiredCulture);
					HtmlString sign = new HtmlString(cnv.Convert(1d, typeof(string), "htmlSign", Model.RequiredCulture)?.ToString());
					WriteRow(writer, GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("I", "v"), value, sign);
				}
				{
					PLLLLConverter cnv = new PLLLLConverter();
					string value = (string)cnv.Convert(css.CssCharact.It, typeof(double), "default", Model.RequiredCulture);
					HtmlString sign = new HtmlString(cnv.Convert(1d, typeof(string), "htmlSign", Model.RequiredCulture)?.ToString());
					WriteRow(writer, GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("I", "t"), value, sign);
				}
				{
					PLLLLLLConverter cnv = new PLLLLLLConverter();
					string value = (string)cnv.Convert(css.CssCharact.Iw, typeof(double), "default", Model.RequiredCulture);
					HtmlString sign = new HtmlString(cnv.Convert(1d, typeof(string), "htmlSign", Model.RequiredCulture)?.ToString());
					WriteRow(writer, GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("I", "w"), value, sign);
				}
				{
					PLLLConverter cnv = new PLLLConverter();
					string value = (string)cnv.Convert(css.CssCharact.Wel1, typeof(double), "default", Model.RequiredCulture);
					HtmlString sign = new HtmlString(cnv.Convert(1d, typeof(string), "htmlSign", Model.RequiredCulture)?.ToString());
					WriteRow(writer, GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("W", "el,u"), value, sign);
				}
				{
					PLLLConverter cnv = new PLLLConverter();
					string value = (string)cnv.Convert(css.CssCharact.Wel2, typeof(double), "default", Model.RequiredCulture);
					HtmlString sign = new HtmlString(cnv.Convert(1d, typeof(string), "htmlSign", Model.RequiredCulture)?.ToString());
					WriteRow(writer, GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("W", "el,v"), value, sign);
				}
				{
					PLLLConverter cnv = new PLLLConverter();
					string value = (string)cnv.Convert(css.CssCharact.Wpl1, typeof(double), "default", Model.RequiredCulture);
					HtmlString sign = new HtmlString(cnv.Convert(1d, typeof(string), "htmlSign", Model.RequiredCulture)?.ToString());
					WriteRow(writer, GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("W", "pl,u"), value, sign);
				}
				{
					PLLLConverter cnv = new PLLLConverter();
					string value = (string)cnv.Convert(css.CssCharact.Wpl2, typeof(double), "default", Model.RequiredCulture);
					HtmlString sign = new HtmlString(cnv.Convert(1d, typeof(string), "htmlSign", Model.RequiredCulture)?.ToString());
					WriteRow(writer, GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("W", "pl,v"), value, sign);
				}
				{
					PLConverter cnv = new PLConverter();
					string value = (string)((StraightConverter)cnv).Convert(css.CssCharact.x0, typeof(double), "default", Model.RequiredCulture);
					HtmlString sign = new HtmlString(((StraightConverter)cnv).Convert(1d, typeof(string), "htmlSign", Model.RequiredCulture)?.ToString());
					// The x0 property is printed as y0 and y0 as z0, so the printed axis letter is
					// shifted one step from the property name.
					WriteRow(writer, GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("y", "0"), value, sign);
				}
				{
					PLConverter cnv = new PLConverter();
					string value = (string)((StraightConverter)cnv).Convert(css.CssCharact.y0, typeof(double), "default", Model.RequiredCulture);
					HtmlString sign = new HtmlString(((StraightConverter)cnv).Convert(1d, typeof(string), "htmlSign", Model.RequiredCulture)?.ToString());
					WriteRow(writer, GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("z", "0"), value, sign);
				}

				// This closes the table that WriteHeaderAndDrawing opened, so the two calls must
				// always be used as a pair.
				writer.Write("</table>\r\n");
			});
		}

		/// <summary>
		/// Concrete layout: nine property rows follow the material row. The picture name carries no
		/// ident, so a section with Id 7 is drawn to "CSS_7.png".
		/// </summary>
		public static PrideZa.ReportTools.Helpers.HelperResult WriteCSSConcrete(GALVENO.StructModel.Libraries.CrossSection.ICrossSection css, ProtocolModel Model)
		{
			return new PrideZa.ReportTools.Helpers.HelperResult((TextWriter writer) =>
			{
				string pictFileSect = System.IO.Path.ChangeExtension(System.IO.Path.Combine("CSS_" + css.Id.ToString()), ".png");
				// The 10 must match the number of rows written below, just as 12 does in WriteCSS.
				WriteHeaderAndDrawing(writer, css, Model, pictFileSect, 10);

				{
					PLLConverter cnv = new PLLConverter();
					string value = (string)((StraightConverter)cnv).Convert(css.CssCharact.A, typeof(double), "default", Model.RequiredCulture);
					HtmlString sign = new HtmlString(((StraightConverter)cnv).Convert(1d, typeof(string), "htmlSign", Model.RequiredCulture)?.ToString());
					WriteRow(writer, "A", value, sign);
				}
				{
					PLLLConverter cnv = new PLLLConverter();
					string value = (string)cnv.Convert(css.CssCharact.Sx, typeof(double), "default", Model.RequiredCulture);
					HtmlString sign = new HtmlString(cnv.Convert(1d, typeof(string), "htmlSign", Model.RequiredCulture)?.ToString());
					// The axis letters are shifted here too: Sx prints as S with subscript y and
					// Sy as S with subscript z, and the Ix, Cgx and Rgx rows follow the same
					// mapping of x to y and y to z.
					WriteRow(writer, GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("S", "y"), value, sign);
				}
				{
					PLLLConverter cnv = new PLLLConverter();
					string value = (string)cnv.Convert(css.CssCharact.Sy, typeof(double), "default", Model.RequiredCulture);
					HtmlString sign = new HtmlString(cnv.Convert(1d, typeof(string), "htmlSign", Model.RequiredCulture)?.ToString());
					WriteRow(writer, GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("S", "z"), value, sign);
				}
				{
					PLLLLConverter cnv = new PLLLLConverter();
					string value = (string)cnv.Convert(css.CssCharact.Ix, typeof(double), "default", Model.RequiredCulture);
					HtmlString sign = new HtmlString(cnv.Convert(1d, typeof(string), "htmlSign", Model.RequiredCulture)?.ToString());
					WriteRow(writer, GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("I", "y"), value, sign);
				}
				{
					PLLLLConverter cnv = new PLLLLConverter();
					string value = (string)cnv.Convert(css.CssCharact.Iy, typeof(double), "default", Model.RequiredCulture);
					HtmlString sign = new HtmlString(cnv.Convert(1d, typeof(string), "htmlSign", Model.RequiredCulture)?.ToString());
					WriteRow(writer, GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("I", "z"), value, sign);
				}
				{
					PLConverter cnv = new PLConverter();
					string value = (string)((StraightConverter)cnv).Convert(css.CssCharact.Cgx, typeof(double), "default", Model.RequiredCulture);
					HtmlString sign = new HtmlString(((StraightConverter)cnv).Convert(1d, typeof(string), "htmlSign", Model.RequiredCulture)?.ToString());
					WriteRow(writer, GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("C", "gy"), value, sign);
				}
				{
					PLConverter cnv = new PLConverter();
					string value = (string)((StraightConverter)cnv).Convert(css.CssCharact.Cgy, typeof(double), "default", Model.RequiredCulture);
					HtmlString sign = new HtmlString(((StraightConverter)cnv).Convert(1d, typeof(string), "htmlSign", Model.RequiredCulture)?.ToString());
					WriteRow(writer, GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("C", "gz"), value, sign);
				}
				{
					PLConverter cnv = new PLConverter();
					string value = (string)((StraightConverter)cnv).Convert(css.CssCharact.Rgx, typeof(double), "default", Model.RequiredCulture);
					HtmlString sign = new HtmlString(((StraightConverter)cnv).Convert(1d, typeof(string), "htmlSign", Model.RequiredCulture)?.ToString());
					WriteRow(writer, GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("i", "y"), value, sign);
				}
				{
					PLConverter cnv = new PLConverter();
					string value = (string)((StraightConverter)cnv).Convert(css.CssCharact.Rgy, typeof(double), "default", Model.RequiredCulture);
					HtmlString sign = new HtmlString(((StraightConverter)cnv).Convert(1d, typeof(string), "htmlSign", Model.RequiredCulture)?.ToString());
					WriteRow(writer, GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("i", "z"), value, sign);
				}

				writer.Write("</table>\r\n");
			});
		}

		// Writes the table header, the material row and the cell with the cross-section drawing
		private static void WriteHeaderAndDrawing(TextWriter writer, ICrossSection css, ProtocolModel model, string pictFileSect, int rowSpan)
		{
			// Header and material labels are looked up in the resources for the model's
			// RequiredCulture, while the values themselves get their formatting from the
			// converters.
			System.Resources.ResourceManager res = GALVENO.UI.StructModel.Properties.Resources.ResourceManager;

			// The fourth header cell stays empty because it sits above the drawing column.
			writer.Write("<table>\r\n\t<tr>\r\n\t\t<th style=\"width: 50px\">\r\n\t\t\t");
			writer.Write(res.GetString("Symbol", model.RequiredCulture));
			writer.Write("\r\n\t\t</th>\r\n\t\t<th style=\"width: 200px\">\r\n\t\t\t");
			writer.Write(res.GetString("Value", model.RequiredCulture));
			writer.Write("\r\n\t\t</th>\r\n\t\t<th style=\"width: 50px\">\r\n\t\t\t");
			writer.Write(res.GetString("Unit", model.RequiredCulture));
			writer.Write("\r\n\t\t</th>\r\n\t\t<th style=\"width: 200px\">\r\n\t\t</th>\r\n\t</tr>\r\n\t<tr>\r\n\t\t<td>");
			writer.Write(res.GetString("Material", model.RequiredCulture));
			writer.Write("</td>\r\n\t\t<td >");
			// Only the first component's material is named, so a section without components fails
			// here on the index, before any drawing is made.
			writer.Write(css.Components.Items[0].Material.Name);
			// rowSpan covers this row and the property rows written after this header, so the
			// drawing column lines up with the table: twelve for steel, ten for concrete.
			writer.Write("</td>\t\t\t\t\t\r\n\t\t<td ></td>\t\t\t\t\t\r\n\t\t<td rowspan=\"" + rowSpan + "\">\r\n");

			// Write a part where a drawing is inserted 
			string desc = "";
			// The PNG is written before the img tag that refers to it, and its 220 by 220 size
			// matches the width and height attributes written below.
			model.PreparePrintObjectForDocumentItem(css, desc, 220, 220, pictFileSect);

			writer.Write("\t\t\t\t\t\t<div>\r\n\t\t\t\t\t\t<img src=\"");
			writer.Write(pictFileSect);
			writer.Write("\" width=\"");
			writer.Write(220);
			writer.Write("\" height=\"");
			writer.Write(220);
			writer.Write("\" alt=\"");
			// The alt text fills the localized CssDrawingLabelFormat with the section Id; a format
			// string that has no {0} placeholder simply leaves the Id out.
			writer.Write(string.Format(res.GetString("CssDrawingLabelFormat", model.RequiredCulture), css.Id));
			writer.Write("\"/>\r\n\t\t\t\t\t\t</div>\r\n");
			writer.Write("\t\t</td>\r\n\t</tr>\r\n");
		}

		// Writes one table row with the symbol, the value and the unit
		private static void WriteRow(TextWriter writer, object symbol, string value, HtmlString sign)
		{
			// Text is written raw, with no HTML encoding, so symbol and sign must already be valid
			// markup. The symbol goes through TextWriter.Write(object), so it can be a plain
			// string such as "A" or the subscript helper's result. Each row has only three cells,
			// because the drawing cell from the header spans these rows as the fourth column.
			writer.Write("\t<tr>\r\n\t\t<td>");
			writer.Write(symbol);
			writer.Write("</td>\r\n");
			writer.Write("\t\t<td >");
			writer.Write(value);
			writer.Write("</td>\t\t\t\t\t\r\n\t\t<td >[");
			writer.Write(sign);
			writer.Write("]</td>\r\n");
			writer.Write("\t</tr>\r\n");
		}
	}
}

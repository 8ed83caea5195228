/*
 * Presents one concrete setup value for display by passing its value object to inherited counting
 * and formatting helpers, and for the setup entry with Id 74 it reports a nested table and renders
 * it as an HTML string. Callers should check IsItemTableInTable before calling GetTableInTable,
 * since any other Id on a non-null setup value throws there. The table has a type column plus c
 * and μ columns, with four rows of coefficient pairs read from a SetupTableJointParametersSIA.
 */
using System;

using CI.Common.UnitConverters;
using GALVENO.Services.Setup;

using PrideZa.Translation;

using GALVENO.Services.Setup.Concrete.SIA;

namespace GALVENO.UI.Services.CodeValuesPresenter
{
	public class ItemConcreteSetupSIAVM : ItemConcreteSetupVM
	{
		public ItemConcreteSetupSIAVM(SetupValueBase setupValueBase) : base(setupValueBase)
		{
		}

		/// <summary>
		/// True only when the setup value exists and its Id is 74; a null SetupValueBase yields
		/// false because the lifted comparison with 74 is false.
		/// </summary>
		internal override bool IsItemTableInTable()
		{
			if (SetupValueBase?.Id == 74)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Returns an empty string for a null setup value, the HTML table for Id 74, and throws
		/// NotImplementedException for every other Id, so it agrees with IsItemTableInTable only
		/// when that returned true.
		/// </summary>
		internal override string GetTableInTable()
		{
			if (SetupValueBase != null)
			{
				if (SetupValueBase.Id == 74)
					return TableJointParameters();
			
				throw new NotImplementedException(nameof(GetTableInTable));
			}
			return string.Empty;
		}

		/// <summary>
		/// SetupValueBase is dereferenced directly here and in the two methods below, so it must be
		/// non-null, unlike in the two methods above.
		/// </summary>
		internal override int GetNumberOfValues()
		{
			return GetNumberOfValues(SetupValueBase.ValueObject);
		}

		/// <summary>
		/// The base value is the element at index 0, formatted with the inherited ValueConverter.
		/// </summary>
		internal override string GetBaseValue()
		{
			return ValueToString(SetupValueBase.ValueObject, 0, ValueConverter);
		}

		internal override string GetValue(int inx)
		{
			return GetValue(SetupValueBase.ValueObject, inx, ValueConverter);
		}

		/// <summary>
		/// Every numeric cell goes through the same CoeffConverter with the current UI culture, so
		/// number formatting follows the user's interface language.
		/// </summary>
		private string TableJointParameters()
		{
			CoeffConverter converter = new CoeffConverter();
			converter.Convert(1.0, typeof(string), "htmlSign", System.Threading.Thread.CurrentThread.CurrentUICulture).ToString();
			// A direct cast: a null value object leads to the empty-string return below, while an
			// object of another type throws InvalidCastException instead.
			SetupTableJointParametersSIA svalue = (SetupTableJointParametersSIA)SetupValueBase.ValueObject;
			if (svalue == null)
				return string.Empty;
			System.Text.StringBuilder html = new System.Text.StringBuilder();
			// The table width is formatted with up to three decimals, so 100.0 becomes "100%".
			double percentWidth = 100.0;
			html.Append("<table");
			html.Append(" class=\"TableJointParameters\"");
			html.AppendFormat(" style=\"width: {0}\"", string.Format("{0:0.###}%", percentWidth));
			html.AppendLine(">");
			html.AppendLine("\t\t<tr>");
			// Only the first header column gets a fixed width of 30%; the c and μ columns receive
			// no width and share the rest.
			percentWidth = 30;
			html.Append("\t\t\t<th");
			html.AppendFormat(" style=\"width: {0}\"", string.Format("{0:0.###}%", percentWidth));
			html.AppendFormat("><div>{0}</div>", Resources.CodeValuesDictionary_type);
			html.AppendLine("</th>");
			html.Append("\t\t\t<th");
			html.AppendFormat("><div>{0}</div>", "c");
			html.AppendLine("</th>");
			html.Append("\t\t\t<th");
			html.AppendFormat("><div>{0}</div>", "μ");
			html.AppendLine("</th>");
			html.AppendLine("\t\t</tr>");
			html.AppendLine("\t<tbody>");
			// Each of the four rows pairs a localized label with the coefficients of the same
			// suffix, C1 with Mi1 through C4 with Mi4, each cell right-aligned by the "right"
			// class.
			html.Append("\t\t<tr>");
			html.AppendFormat("    <td>{0}</td>", Resources.CodeValuesDictionary_verySmooth);
			html.Append("    <td");
			html.Append(" class=\"right\"");
			html.AppendFormat(">{0}</td>", converter.Convert(svalue.C1, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture).ToString());
			html.Append("    <td");
			html.Append(" class=\"right\"");
			html.AppendFormat(">{0}</td>", converter.Convert(svalue.Mi1, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture).ToString());
			html.AppendLine("\r\n\t\t</tr>");
			html.Append("\t\t<tr>");
			html.AppendFormat("    <td>{0}</td>", Resources.CodeValuesDictionary_smooth);
			html.Append("    <td");
			html.Append(" class=\"right\"");
			html.AppendFormat(">{0}</td>", converter.Convert(svalue.C2, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture).ToString());
			html.Append("    <td");
			html.Append(" class=\"right\"");
			html.AppendFormat(">{0}</td>", converter.Convert(svalue.Mi2, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture).ToString());
			html.AppendLine("\r\n\t\t</tr>");
			html.Append("\t\t<tr>");
			html.AppendFormat("    <td>{0}</td>", Resources.CodeValuesDictionary_rough);
			html.Append("    <td");
			html.Append(" class=\"right\"");
			html.AppendFormat(">{0}</td>",converter.Convert(svalue.C3, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture).ToString());
			html.Append("    <td");
			html.Append(" class=\"right\"");
			html.AppendFormat(">{0}</td>", converter.Convert(svalue.Mi3, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture).ToString());
			html.AppendLine("\r\n\t\t</tr>");
			html.Append("\t\t<tr>");
			html.AppendFormat("    <td>{0}</td>", Resources.CodeValuesDictionary_indented);
			html.Append("    <td");
			html.Append(" class=\"right\"");
			html.AppendFormat(">{0}</td>", converter.Convert(svalue.C4, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture).ToString());
			html.Append("    <td");
			html.Append(" class=\"right\"");
			html.AppendFormat(">{0}</td>", converter.Convert(svalue.Mi4, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture).ToString());
			html.AppendLine("\r\n\t\t</tr>");

			html.AppendLine("\t</tbody>");
			html.AppendLine("</table>");

			string retHtml = html.ToString();
			return retHtml;
		}
	}
}

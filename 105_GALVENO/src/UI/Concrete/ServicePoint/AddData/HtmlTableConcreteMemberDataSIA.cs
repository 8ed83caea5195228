/*
 * Renders a concrete member's input data as an HTML table for a protocol chapter. The constructor
 * subscribes to DataContextChanged and merges the add-data resource dictionary. Each time the data
 * context becomes an IConcreteMemberDataSIA, the handler builds the table row by row and passes
 * the markup to the base class through AddText. Each value cell comes from
 * ConcreteMemberDataConverterSIA, whose string parameter names the field to format, while most
 * label cells come from translated resources.
 */
using System;
using System.Text;
using System.Windows;
using GALVENO.Services.MemberData.Concrete.SIA;
using GALVENO.UI.Concrete.ServicePoint.AddData.Converters;
using CI.Common.UnitConverters;
using GALVENO.UI.Common;
using PrideZa.Translation;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
	/// <summary>
	/// Summary for class HtmlTableConcreteMemberDataSIA
	/// </summary>
	public class HtmlTableConcreteMemberDataSIA : HtmlProtocolChapter
	{
		#region Constructors

		/// <summary>
		/// Constructs a table of the basic member input data.
		/// </summary>
		public HtmlTableConcreteMemberDataSIA()
		{
			this.DataContextChanged += new DependencyPropertyChangedEventHandler(OnDataContextChanged);

			this.Resources.MergedDictionaries.Add(
				new ResourceDictionary() { 
					Source = new Uri("pack://application:,,,/CI.ConcServicePresentation;component/Presenters/AddData/AddDataDictionary.xaml") 
				});			
		}

		#endregion

		#region Event handlers

		/// <summary>
		/// If object is initialized.
		/// </summary>
		private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// Any other new value, including null, leaves the chapter untouched, so only member
			// data of this type produces a table.
			IConcreteMemberDataSIA data = e.NewValue as IConcreteMemberDataSIA;
			if (data == null)
			{
				return;
			}

			ConcreteMemberDataConverterSIA conv = new ConcreteMemberDataConverterSIA();

			// 1000 is only the initial capacity; the builder grows if the table is longer.
			StringBuilder sb = new StringBuilder(1000);

			sb.AppendLine("<div> <table>");

			sb.AppendLine("\t<tbody>");

			// memberType
			if (data.MemberType != StructModel.Structure.MemberType.TwoWaySlab) 
			{
				sb.Append("\t\t<tr>");
				// Only this first row sets 250px widths, which then fix both column widths for the
				// whole table.
				sb.AppendFormat("\t\t\t<td style=\"width: 250px\"> {0} </td>", PrideZa.Translation.Resources.AddDataDictionary_memberType);
				sb.AppendFormat("\t\t\t<td style=\"width: 250px\"> {0} </td>", conv.Convert(data, typeof(string), "MemberType", null));
				sb.Append("\t\t</tr>");
			}
			else
			{
				sb.Append("\t\t<tr>");
				sb.AppendFormat("\t\t\t<td style=\"width: 250px\"> {0} </td>", PrideZa.Translation.Resources.AddDataDictionary_memberType);
				sb.AppendFormat("\t\t\t<td style=\"width: 250px\"> {0} </td>", conv.Convert(data, typeof(string), "TwoWaySlabType", null));
				sb.Append("\t\t</tr>");
			}
			// exposure Class
				sb.Append("\t\t<tr>");
				sb.AppendFormat("\t\t\t<td> {0} </td>", PrideZa.Translation.Resources.AddDataDictionary_exposureClass);
				sb.AppendFormat("\t\t\t<td> {0} </td>", conv.Convert(data, typeof(string), "ExposureClass", null));
				sb.Append("\t\t</tr>");

			// Relative humidity
				StraightConverter con = new RelativeHumidityConverter();
				sb.Append("\t\t<tr>");
				sb.AppendFormat("\t\t\t<td> {0} </td>", PrideZa.Translation.Resources.AddDataDictionary_RelativeHumidity);
				// The humidity cell joins two conversions of the same value, separated by a space:
				// the number (target type double) and, with the "signOnly" parameter, its unit
				// sign.
				sb.AppendFormat("\t\t\t<td> {0} </td>", string.Format("{0} {1}",
					con.Convert(data.RelativeHumidity, typeof(double), null, null),
					con.Convert(data.RelativeHumidity, typeof(string), "signOnly", null)));
				sb.Append("\t\t</tr>");

			// Infinity coefficient
				sb.Append("\t\t<tr>");
				// This label is written directly as markup with a subscript rather than taken from
				// the translated resources.
				sb.Append("\t\t\t<td> Φ<sub>inf</sub> </td>");
				sb.AppendFormat("\t\t\t<td> {0} </td>", conv.Convert(data, typeof(string), "CreepCoeffInfinity", null));
				sb.Append("\t\t</tr>");

			// Importance Class
				sb.Append("\t\t<tr>");
				sb.AppendFormat("\t\t\t<td> {0} </td>", PrideZa.Translation.Resources.AddDataDictionary_MemberImportance);
				sb.AppendFormat("\t\t\t<td> {0} </td>", conv.Convert(data, typeof(string), "MemberImportance", null));
				sb.Append("\t\t</tr>");

			// Crack width
				sb.Append("\t\t<tr>");
				sb.AppendFormat("\t\t\t<td> {0} </td>", PrideZa.Translation.Resources.AddDataDictionary_RequirementCrackWidth);
				sb.AppendFormat("\t\t\t<td> {0} </td>", conv.Convert(data, typeof(string), "RequirementCrackWidth", null));
				sb.Append("\t\t</tr>");

			sb.AppendLine("\t</tbody>");
			sb.AppendLine("</table></div>");

			// Add the text to base class
			base.AddText(sb.ToString());
		}
		#endregion

	}
}

/*
 * Turns national-annex setup values into HTML fragments for display, and returns the fixed label
 * "ONORM" as the annex name. IsItemTableInTable and GetTableInTable test the same seven
 * setup-value ids, so adding a table means adding its id to both switches. GetTableInTable sends
 * each id to one of five private builders, two of which serve two ids each, and every other id
 * goes to the base class. Each builder casts NadValue.ValueObject to its own table type and
 * returns an empty string when that object is null. Four of the five format their values through
 * unit converters using the current thread's UI culture.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Setup;
using GALVENO.Services.Setup.Concrete.Ec2;
using GALVENO.UI.Common.Converters;
using PrideZa.Translation;
using System;
using System.Text;
using System.Windows;

namespace GALVENO.UI.Services.CodeValuesPresenter
{
	/// <summary>
	/// Class for for ONORM
	/// </summary>
	public class ItemConcreteSetupEc2VMNadAustrian : ItemConcreteSetupEc2VMNad
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="setupValueBase"></param>
		/// <param name="nadValue"></param>
		public ItemConcreteSetupEc2VMNadAustrian(SetupValueBaseEc setupValueBase, NadValueBase nadValue) : base(setupValueBase, nadValue)
		{
		}

		/// <summary>
		/// Overrides the base name with a constant, so the label depends neither on the setup value
		/// nor on the annex data held by this item.
		/// </summary>
		internal override string GetNadName()
		{
			return "ONORM";
		}

		#region Table in table

		/// <summary>
		/// Reports whether this item renders as a nested HTML table. Three conditions must all
		/// hold: IsNad is true, SetupValueBase is a SetupValueBaseEc, and its Id, read as a
		/// ConcSetupEc2.SetupValue, is one of the seven cases below. If any of them fails, the
		/// decision passes unchanged to the base class.
		/// </summary>
		internal override bool IsItemTableInTable()
		{
			// Items that are not NAD never get this class's tables and go straight to the base
			// decision.
			if (IsNad)
			{
				// The type pattern is also false for a null SetupValueBase, so a missing setup
				// value reaches the base call instead of throwing here.
				if (SetupValueBase is SetupValueBaseEc ubase)
				{
					// An Id that maps to none of the listed members, including a number outside
					// the enum's defined values, matches no case and falls through to the base
					// call.
					switch ((ConcSetupEc2.SetupValue)ubase.Id)
					{
						// This list must stay identical to the ids handled in GetTableInTable. An
						// id listed here but not there would be reported as a nested table while
						// its HTML would be requested from the base implementation.
						case ConcSetupEc2.SetupValue.SetupTable74_W_max_1992_1_1_OENORM:
						case ConcSetupEc2.SetupValue.SetupTable_W_max_1992_2:
						case ConcSetupEc2.SetupValue.SetupTable63:
						case ConcSetupEc2.SetupValue.SetupTable64:
						case ConcSetupEc2.SetupValue.SetupTable63_OENORM:
						case ConcSetupEc2.SetupValue.SetupTable64_OENORM:
						case ConcSetupEc2.SetupValue.SetupTableOENORM11_Annex10:
							return true;
					}
				}
			}

			// Reached for items that are not NAD, for setup values that are not SetupValueBaseEc,
			// and for every id that is not listed.
			return base.IsItemTableInTable();
		}

		/// <summary>
		/// Returns the HTML for the nested table and chooses the builder through the same IsNad,
		/// type and Id checks as IsItemTableInTable. For any item the switch does not match, the
		/// base implementation produces the output.
		/// </summary>
		internal override string GetTableInTable()
		{
			if (IsNad)
			{
				if (SetupValueBase is SetupValueBaseEc ubase)
				{
					switch ((ConcSetupEc2.SetupValue)ubase.Id)
					{
						// The Annex10 id is served by the builder that reads a
						// SetupTable11_OENORM_1991_1_1 object.
						case ConcSetupEc2.SetupValue.SetupTableOENORM11_Annex10:
							return SetupTable11_OENORM_1991_1_1();
						case ConcSetupEc2.SetupValue.SetupTable74_W_max_1992_1_1_OENORM:
							return SetupTable_W_max_1992_1_1_OENORM();
						case ConcSetupEc2.SetupValue.SetupTable_W_max_1992_2:
							return SetupTable_W_max_1992_2_OENORM();
						// The plain and the OENORM variants of table 63 share one builder, so both
						// need NadValue.ValueObject to hold a SetupTable_OENORM_1992_1_1_5Fat. An
						// object of another type makes the cast in that builder throw.
						case ConcSetupEc2.SetupValue.SetupTable63:
						case	ConcSetupEc2.SetupValue.SetupTable63_OENORM:
							return SetupTable_OENORM_1992_1_1_5Fat();
						// Table 64 and its OENORM variant likewise share the builder that expects
						// a SetupTable_OENORM_1992_1_1_6Fat.
						case ConcSetupEc2.SetupValue.SetupTable64:
						case	ConcSetupEc2.SetupValue.SetupTable64_OENORM:
							return SetupTable_OENORM_1992_1_1_6Fat();
					}
				}
			}

			// Fallback for every case the switch above does not return from.
			return base.GetTableInTable();
		}

		/// <summary>
		/// Builds a three-column table. The first cell of row one spans three rows, so rows two and
		/// three each emit only two cells, filling columns two and three. The five rows after that
		/// each hold a label followed by a ValueC0n and ValueD0n pair, with n running from 4 to 8.
		/// </summary>
		private string SetupTable11_OENORM_1991_1_1()
		{
			// A direct cast gives null only when ValueObject is null. An object of a different
			// type throws InvalidCastException before the null check is reached.
			var obj = (SetupTable11_OENORM_1991_1_1)NadValue.ValueObject;
			// With no table object there is nothing to render, and the caller receives an empty
			// string rather than an empty table element.
			if (obj == null) return string.Empty;

			var strBuilder = new StringBuilder();

			// The class attribute is the only styling this builder sets; unlike the fatigue and
			// crack-width tables, it writes no width style.
			strBuilder.AppendLine("<table class=\"Table74N_1992_1_1\">");

			strBuilder.AppendFormat("<tr>");
			strBuilder.AppendFormat("<td ");
			// With rowspan 3 this label holds column one for header rows one to three, which is
			// why the next two rows start at column two.
			strBuilder.Append("rowspan=\"3\">");
			strBuilder.AppendFormat("{0}", Properties.SetupTable11_OENORM_1991_1_1.Text0001);
			strBuilder.Append("</td>");

			strBuilder.Append("<td> ");
			strBuilder.AppendFormat("{0}", Properties.SetupTable11_OENORM_1991_1_1.Text0002);
			strBuilder.Append("</td>");

			strBuilder.Append("<td> ");
			strBuilder.AppendFormat("{0}", Properties.SetupTable11_OENORM_1991_1_1.Text0003);
			strBuilder.Append("</td>");

			strBuilder.Append("</tr>");

			strBuilder.Append("<tr>");
			strBuilder.Append("<td> ");
			strBuilder.AppendFormat("{0}", Properties.SetupTable11_OENORM_1991_1_1.Text0004);
			strBuilder.Append("</td>");

			strBuilder.Append("<td> ");
			strBuilder.AppendFormat("{0}", Properties.SetupTable11_OENORM_1991_1_1.Text0005);
			strBuilder.Append("</td>");
			strBuilder.Append("</tr>");

			// Third header row: column one is still covered by the spanning label, so its two
			// cells land in columns two and three.
			strBuilder.AppendFormat("<tr>");

			strBuilder.Append("<td> ");
			strBuilder.AppendFormat("{0}", Properties.SetupTable11_OENORM_1991_1_1.Text0006);
			strBuilder.Append("</td>");

			strBuilder.Append("<td> ");
			strBuilder.AppendFormat("{0}", Properties.SetupTable11_OENORM_1991_1_1.Text0006);
			strBuilder.Append("</td>");

			strBuilder.Append("</tr>");

			// First data row. The values are appended with AppendFormat and no format provider, so
			// they use the object's default ToString under the current culture. No unit converter
			// is applied, unlike in the other builders of this class.
			strBuilder.AppendFormat("<tr>");
			strBuilder.Append("<td> ");
			strBuilder.AppendFormat("{0}", Properties.SetupTable11_OENORM_1991_1_1.Text0007);
			strBuilder.Append("</td>");

			strBuilder.Append("<td> ");
			strBuilder.AppendFormat("{0}", obj.ValueC04);
			strBuilder.Append("</td>");

			strBuilder.Append("<td> ");
			strBuilder.AppendFormat("{0}", obj.ValueD04);
			strBuilder.Append("</td>");

			strBuilder.Append("</tr>");

			// The remaining data rows repeat the same three-cell pattern and pair the labels
			// Text0008 to Text0011 with the C and D values numbered 05 to 08.
			strBuilder.Append("<tr>");
			strBuilder.Append("<td> ");
			strBuilder.AppendFormat("{0}", Properties.SetupTable11_OENORM_1991_1_1.Text0008);
			strBuilder.Append("</td>");

			strBuilder.Append("<td> ");
			strBuilder.AppendFormat("{0}", obj.ValueC05);
			strBuilder.Append("</td>");

			strBuilder.Append("<td> ");
			strBuilder.AppendFormat("{0}", obj.ValueD05);
			strBuilder.Append("</td>");
			strBuilder.Append("</tr>");

			strBuilder.AppendFormat("<tr>");
			strBuilder.Append("<td> ");
			strBuilder.AppendFormat("{0}", Properties.SetupTable11_OENORM_1991_1_1.Text0009);
			strBuilder.Append("</td>");

			strBuilder.Append("<td> ");
			strBuilder.AppendFormat("{0}", obj.ValueC06);
			strBuilder.Append("</td>");

			strBuilder.Append("<td> ");
			strBuilder.AppendFormat("{0}", obj.ValueD06);
			strBuilder.Append("</td>");

			strBuilder.Append("</tr>");

			strBuilder.Append("<tr>");
			strBuilder.Append("<td> ");
			strBuilder.AppendFormat("{0}", Properties.SetupTable11_OENORM_1991_1_1.Text0010);
			strBuilder.Append("</td>");

			strBuilder.Append("<td> ");
			strBuilder.AppendFormat("{0}", obj.ValueC07);
			strBuilder.Append("</td>");

			strBuilder.Append("<td> ");
			strBuilder.AppendFormat("{0}", obj.ValueD07);
			strBuilder.Append("</td>");
			strBuilder.Append("</tr>");

			strBuilder.AppendFormat("<tr>");
			strBuilder.Append("<td> ");
			strBuilder.AppendFormat("{0}", Properties.SetupTable11_OENORM_1991_1_1.Text0011);
			strBuilder.Append("</td>");

			strBuilder.Append("<td> ");
			strBuilder.AppendFormat("{0}", obj.ValueC08);
			strBuilder.Append("</td>");

			strBuilder.Append("<td> ");
			strBuilder.AppendFormat("{0}", obj.ValueD08);
			strBuilder.Append("</td>");

			strBuilder.Append("</tr>");
			strBuilder.Append("</table>");
			// The StringBuilder is local, so every call builds a new string from the current
			// ValueObject.
			return strBuilder.ToString();
		}

		/// <summary>
		/// Builds a six-column table. Row one has an empty cell spanning three columns, a label
		/// spanning two and one more cell (3 + 2 + 1 = 6). Row two has a two-column label and four
		/// single cells. Row three opens with a label spanning three rows, so the next two rows
		/// emit only five cells. The last two rows again start with a two-column label. Exp values
		/// go through CoeffConverter, SigmaRsk values through StressConverter, and K values use
		/// default formatting.
		/// </summary>
		private string SetupTable_OENORM_1992_1_1_5Fat()
		{
			// The unit text is computed before the null check below, so the stress converter runs
			// even when the method then returns an empty string.
			StressConverter stress = new StressConverter();
			// Converting 1.0 to a string with the "htmlSign" parameter yields the stress unit as
			// HTML text, which fills the header above the SigmaRsk column. The current thread's UI
			// culture is passed here, the same culture every value cell uses.
			string stressUnit = ((StraightConverter)stress).Convert(1.0, typeof(string), "htmlSign", System.Threading.Thread.CurrentThread.CurrentUICulture).ToString();
			var tableData = (SetupTable_OENORM_1992_1_1_5Fat)NadValue.ValueObject;
			if (tableData == null) return string.Empty;
			StringBuilder tableHtml = new StringBuilder();
			// The width uses the pattern 0.###, so 100.0 becomes "100" and the style reads width:
			// 100%. The interpolated string follows the current culture, so a width that is not a
			// whole number would appear with that culture's decimal separator.
			var absoluteTableWidth = 100.0;
			tableHtml.Append("<table");
			tableHtml.Append(" class=\"NA_TableFatigue63N\"");
			tableHtml.AppendFormat(" style=\"width: {0}\"", $"{absoluteTableWidth:0.###}%");
			tableHtml.AppendLine(">");

			// Row one: an empty block over columns one to three, then a label over the two k
			// columns (four and five), then the header of column six.
			tableHtml.AppendFormat("<tr>");
			tableHtml.Append("<td colspan=\"3\"></td>");
			tableHtml.Append("<td colspan=\"2\">");
			tableHtml.AppendFormat("{0}", Properties.SetupTable_OENORM_1992_1_1_5Fat.Text0001);
			tableHtml.Append("</td>");
			tableHtml.Append("<td>");
			// Δσ and its subscript are literal markup; only the text after them comes from the
			// resource property.
			tableHtml.AppendFormat("<div>Δσ<sub>Rsk</sub> {0}</div>", Properties.SetupTable_OENORM_1992_1_1_5Fat.Text0002);
			tableHtml.Append("</td>");
			tableHtml.Append("</tr>");

			tableHtml.AppendFormat("<tr>");
			tableHtml.Append("<td colspan=\"2\">");
			tableHtml.AppendFormat("{0}", Properties.SetupTable_OENORM_1992_1_1_5Fat.Text0003);
			tableHtml.Append("</td>");
			tableHtml.Append("<td>");
			// Header of column three, which holds the Exp values; this text is fixed markup and
			// comes from no resource.
			tableHtml.AppendFormat("<div>N = x * 10<sup>6</sup></div>");
			tableHtml.Append("</td>");
			tableHtml.Append("<td>");
			tableHtml.Append("<div>k<sub>1</sub></div>");
			tableHtml.Append("</td>");
			tableHtml.Append("<td>");
			tableHtml.Append("<div>k<sub>2</sub></div>");
			tableHtml.Append("</td>");
			tableHtml.Append("<td>");
			// The stress unit text computed at the start fills the header cell of column six.
			tableHtml.AppendFormat("{0}", stressUnit);
			tableHtml.Append("</td>");
			tableHtml.Append("</tr>");

			// This label spans three rows and holds column one for this row and the next two, so
			// those two rows must emit exactly five cells each.
			tableHtml.AppendFormat("<tr>");
			tableHtml.Append("<td rowspan=\"3\" ");
			tableHtml.Append(">");
			tableHtml.AppendFormat("{0}", Properties.SetupTable_OENORM_1992_1_1_5Fat.Text0008);
			tableHtml.Append("</td>");

			tableHtml.Append("<td>");
			tableHtml.AppendFormat("{0}", Properties.SetupTable_OENORM_1992_1_1_5Fat.Text0009);
			tableHtml.Append("</td>");

			tableHtml.Append("<td>");
			// A new CoeffConverter is created for each cell. The conversion targets double with no
			// parameter, and AppendFormat writes whatever it returns into the cell.
			tableHtml.AppendFormat("{0}", ((StraightConverter)new CoeffConverter()).Convert(tableData.Exp0, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			tableHtml.Append("</td>");

			tableHtml.Append("<td>");
			// K values bypass every converter and are printed with default formatting under the
			// current culture.
			tableHtml.AppendFormat("{0}", tableData.K10);
			tableHtml.Append("</td>");

			tableHtml.Append("<td>");
			tableHtml.AppendFormat("{0}", tableData.K20);
			tableHtml.Append("</td>");

			tableHtml.Append("<td>");
			// SigmaRsk values go through a fresh StressConverter with no parameter, unlike the
			// "htmlSign" request used for the header unit.
			tableHtml.AppendFormat("{0}", ((StraightConverter)new StressConverter()).Convert(tableData.SigmaRsk0, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			tableHtml.Append("</td>");

			tableHtml.Append("</tr>");


			// Second row under the spanning label: five cells, each filled from index 1 of its
			// value series.
			tableHtml.AppendFormat("<tr>");
			tableHtml.Append("<td>");
			tableHtml.AppendFormat("{0}", Properties.SetupTable_OENORM_1992_1_1_5Fat.Text0010);
			tableHtml.Append("</td>");

			tableHtml.Append("<td>");
			tableHtml.AppendFormat("{0}", ((StraightConverter)new CoeffConverter()).Convert(tableData.Exp1, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			tableHtml.Append("</td>");

			tableHtml.Append("<td>");
			tableHtml.AppendFormat("{0}", tableData.K11);
			tableHtml.Append("</td>");

			tableHtml.Append("<td> ");
			tableHtml.AppendFormat("{0}", tableData.K21);
			tableHtml.Append("</td>");

			tableHtml.Append("<td>");
			tableHtml.AppendFormat("{0}", ((StraightConverter)new StressConverter()).Convert(tableData.SigmaRsk1, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			tableHtml.Append("</td>");

			tableHtml.Append("</tr>");

			tableHtml.AppendFormat("<tr>");
			// This label is literal text rather than a resource property, so it is identical in
			// every UI language.
			tableHtml.Append("<td>φ > 36mm</td>");

			tableHtml.Append("<td>");
			tableHtml.AppendFormat("{0}", ((StraightConverter)new CoeffConverter()).Convert(tableData.Exp2, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			tableHtml.Append("</td>");

			tableHtml.Append("<td>");
			tableHtml.AppendFormat("{0}", tableData.K12);
			tableHtml.Append("</td>");

			tableHtml.Append("<td>");
			tableHtml.AppendFormat("{0}", tableData.K22);
			tableHtml.Append("</td>");

			tableHtml.Append("<td>");
			tableHtml.AppendFormat("{0}", ((StraightConverter)new StressConverter()).Convert(tableData.SigmaRsk2, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			tableHtml.Append("</td>");

			tableHtml.Append("</tr>");

			// From here on AppendLine puts newlines between and inside the cell tags; HTML
			// rendering collapses these as whitespace.
			tableHtml.AppendLine("<tr>");
			tableHtml.Append("<td colspan=\"2\">");
			tableHtml.AppendFormat("{0}", Properties.SetupTable_OENORM_1992_1_1_5Fat.Text0012);
			tableHtml.Append("</td>");

			tableHtml.AppendLine("<td>");
			tableHtml.AppendFormat("{0}", ((StraightConverter)new CoeffConverter()).Convert(tableData.Exp3, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			tableHtml.Append("</td>");

			tableHtml.AppendLine("<td>");
			tableHtml.AppendFormat("<div>{0}</div>", tableData.K13);
			tableHtml.Append("</td>");

			tableHtml.AppendLine("<td>");
			tableHtml.AppendFormat("{0}", tableData.K23);
			tableHtml.Append("</td>");

			tableHtml.AppendLine("<td>");
			tableHtml.AppendFormat("{0}", ((StraightConverter)new StressConverter()).Convert(tableData.SigmaRsk3, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			tableHtml.Append("</td>");

			tableHtml.AppendLine("</tr>");

			// Final row: a two-column label and four right-aligned dash cells. It reads no data
			// from the table object and keeps the six-column count.
			tableHtml.AppendLine("<tr>");
			tableHtml.AppendLine("<td colspan=\"2\">");
			tableHtml.AppendFormat("{0}", Properties.SetupTable_OENORM_1992_1_1_5Fat.Text0013);
			tableHtml.Append("</td>");
			tableHtml.AppendLine("<td class=\"right\">-</td>");
			tableHtml.AppendLine("<td class=\"right\">-</td>");
			tableHtml.AppendLine("<td class=\"right\">-</td>");
			tableHtml.AppendLine("<td class=\"right\">-</td>");
			tableHtml.AppendLine("</tr>");
			tableHtml.Append("</table>");
			return tableHtml.ToString();
		}

		/// <summary>
		/// Builds a six-column table that formats its values like the table 63 builder but has a
		/// different shape. It has two header rows, one value row under a bold label, a bold
		/// heading row with an empty four-column cell, three value rows that begin with a dash and
		/// a label, and a final row of dashes. Unlike the table 63 builder, it writes no unit text.
		/// </summary>
		private string SetupTable_OENORM_1992_1_1_6Fat()
		{
			// Same cast rule as the other builders: a null ValueObject leads to an empty string,
			// and an object of another type throws.
			var tableData = (SetupTable_OENORM_1992_1_1_6Fat)NadValue.ValueObject;
			if (tableData == null) return string.Empty;
			StringBuilder builder = new StringBuilder();
			// The table width is formatted as in the table 63 builder and comes out as 100%.
			var absoluteTableWidth = 100.0;
			builder.Append("<table");
			builder.Append(" class=\"NA_TableFatigue64N\"");
			builder.AppendFormat(" style=\"width: {0}\"", $"{absoluteTableWidth:0.###}%");
			builder.AppendLine(">");

			builder.Append("<tr>");
			// This cell spans two columns and two rows, so the second header row emits only four
			// cells, for columns three to six. Row one sums to 2 + 1 + 2 + 1 = 6 columns.
			builder.Append("<td width=\"20px\" ");
			builder.Append("colspan=\"2\" rowspan=\"2\">");
			builder.AppendFormat("{0}", Properties.SetupTable_OENORM_1992_1_1_6Fat.Text0001);
			builder.Append("</td>");
			// An empty cell over column three, the column that later holds the Exp values.
			builder.Append("<td></td>");
			builder.Append("<td colspan=\"2\" >");
			builder.AppendFormat("{0}", Properties.SetupTable_OENORM_1992_1_1_6Fat.Text0002);
			builder.Append("</td>");
			builder.Append("<td>");
			builder.AppendFormat("{0}", Properties.SetupTable_OENORM_1992_1_1_6Fat.Text0003);
			builder.Append("</td>");
			builder.Append("</tr>");

			// Second header row: four cells only, because the spanning cell above still covers
			// columns one and two.
			builder.Append("<tr>");
			builder.Append("<td>");
			builder.AppendFormat("{0}", Properties.SetupTable_OENORM_1992_1_1_6Fat.Text0004);
			builder.Append("</td>");
			builder.Append("<td>");
			builder.AppendFormat("{0}", Properties.SetupTable_OENORM_1992_1_1_6Fat.Text0005);
			builder.Append("</td>");
			builder.Append("<td>");
			builder.AppendFormat("{0}", Properties.SetupTable_OENORM_1992_1_1_6Fat.Text0006);
			builder.Append("</td>");
			builder.Append("<td>");
			builder.AppendFormat("{0}", Properties.SetupTable_OENORM_1992_1_1_6Fat.Text0007);
			builder.Append("</td>");
			builder.Append("</tr>");

			// Value row filled from index 0 of each series, with its bold label spanning the first
			// two columns.
			builder.Append("<tr>");
			builder.Append("<td colspan=\"2\" >");
			builder.Append("<b>");
			builder.AppendFormat("{0}", Properties.SetupTable_OENORM_1992_1_1_6Fat.Text0008);
			builder.Append("</b>");
			builder.Append("</td>");
			builder.Append("<td>");
			// As in the table 63 builder, each Exp cell uses a new CoeffConverter, each SigmaRsk
			// cell a new StressConverter, and the K cells use no converter.
			builder.AppendFormat("{0}", ((StraightConverter)new CoeffConverter()).Convert(tableData.Exp0, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			builder.Append("</td>");
			builder.Append("<td>");
			builder.AppendFormat("{0}", tableData.K10);
			builder.Append("</td>");
			builder.Append("<td>");
			builder.AppendFormat("{0}", tableData.K20);
			builder.Append("</td>");
			builder.Append("<td>");
			builder.AppendFormat("{0}", ((StraightConverter)new StressConverter()).Convert(tableData.SigmaRsk0, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			builder.Append("</td>");
			builder.Append("</tr>");

			// Heading row: a bold label across two columns and one empty cell across the four
			// value columns, which keeps the count at six.
			builder.Append("<tr>");
			builder.Append("<td colspan=\"2\" >");
			builder.Append("<b>");
			builder.AppendFormat("{0}", Properties.SetupTable_OENORM_1992_1_1_6Fat.Text0009);
			builder.Append("</b>");
			builder.Append("</td>");
			builder.Append("<td colspan=\"4\">");
			builder.Append("</td>");
			builder.Append("</tr>");

			// Each of the next three rows puts a dash in column one and a label in column two,
			// then the index 1, 2 or 3 values in the same order as the index 0 row: Exp, K1, K2,
			// SigmaRsk.
			builder.Append("<tr>");
			builder.Append("<td>-</td>");
			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_OENORM_1992_1_1_6Fat.Text0011);
			builder.Append("</td>");
			builder.Append("<td> ");
			builder.AppendFormat("{0}", ((StraightConverter)new CoeffConverter()).Convert(tableData.Exp1, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			builder.Append("</td>");
			builder.Append("<td> ");
			builder.AppendFormat("{0}", tableData.K11);
			builder.Append("</td>");
			builder.Append("<td> ");
			builder.AppendFormat("{0}", tableData.K21);
			builder.Append("</td>");
			builder.Append("<td> ");
			builder.AppendFormat("{0}", ((StraightConverter)new StressConverter()).Convert(tableData.SigmaRsk1, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			builder.Append("</td>");
			builder.Append("</tr>");

			builder.Append("<tr>");
			builder.Append("<td>-</td>");
			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_OENORM_1992_1_1_6Fat.Text0012);
			builder.Append("</td>");
			builder.Append("<td> ");
			builder.AppendFormat("{0}", ((StraightConverter)new CoeffConverter()).Convert(tableData.Exp2, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			builder.Append("</td>");
			builder.Append("<td> ");
			builder.AppendFormat("{0}", tableData.K12);
			builder.Append("</td>");
			builder.Append("<td> ");
			builder.AppendFormat("{0}", tableData.K22);
			builder.Append("</td>");
			builder.Append("<td> ");
			builder.AppendFormat("{0}", ((StraightConverter)new StressConverter()).Convert(tableData.SigmaRsk2, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			builder.Append("</td>");
			builder.Append("</tr>");

			builder.Append("<tr>");
			builder.Append("<td>-</td>");
			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_OENORM_1992_1_1_6Fat.Text0013);
			builder.Append("</td>");
			builder.Append("<td> ");
			builder.AppendFormat("{0}", ((StraightConverter)new CoeffConverter()).Convert(tableData.Exp3, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			builder.Append("</td>");
			builder.Append("<td> ");
			builder.AppendFormat("{0}", tableData.K13);
			builder.Append("</td>");
			builder.Append("<td> ");
			builder.AppendFormat("{0}", tableData.K23);
			builder.Append("</td>");
			builder.Append("<td> ");
			builder.AppendFormat("{0}", ((StraightConverter)new StressConverter()).Convert(tableData.SigmaRsk3, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			builder.Append("</td>");
			builder.Append("</tr>");

			// Closing row: a dash, a label and four dash cells; it reads nothing from the table
			// object.
			builder.Append("<tr>");
			builder.Append("<td>-</td>");
			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_OENORM_1992_1_1_6Fat.Text0014);
			builder.Append("</td>");
			builder.Append("<td>-</td>");
			builder.Append("<td>-</td>");
			builder.Append("<td>-</td>");
			builder.Append("<td>-</td>");
			builder.Append("</tr>");
			builder.Append("</table>");
			return builder.ToString();
		}

		/// <summary>
		/// Builds an introductory line and two tables. The first table has three columns and three
		/// body rows of one value each. The second has ten columns: column one for the exposure
		/// class, then three groups of three columns headed by the QuasiPermanent, Frequent and
		/// Rare resource texts. DV fields use PLConverter, CB and DB fields use
		/// BooleanToOnOffStringConverter, and every other value uses CrackWidthConverter.
		/// </summary>
		private string SetupTable_W_max_1992_1_1_OENORM()
		{
			var obj = (SetupTable_W_max_1992_1_1_OENORM)NadValue.ValueObject;
			// Unlike the table 63 builder, this method checks for a missing table object before it
			// creates any converter.
			if (obj == null) return string.Empty;

			CrackWidthConverter crackConverter = new CrackWidthConverter();
			// Each unit text comes from converting 1.0 to a string with the "htmlSign" parameter.
			// The two results fill the placeholders of the introductory resource text.
			string crackUnit = ((StraightConverter)crackConverter).Convert(1.0, typeof(string), "htmlSign", System.Threading.Thread.CurrentThread.CurrentUICulture).ToString();

			PLConverter unitConverter = new PLConverter();
			string unit = ((StraightConverter)unitConverter).Convert(1.0, typeof(string), "htmlSign", System.Threading.Thread.CurrentThread.CurrentUICulture).ToString();

			// One BooleanToOnOffStringConverter instance serves every CB and DB cell. It is called
			// directly, without the StraightConverter cast, with string as the target type.
			var valueConverter = new BooleanToOnOffStringConverter();

			var strBuilder = new StringBuilder();
			// string.Format fills {0} with the crack-width unit and {1} with the PLConverter unit.
			// A resource text that refers to index 2 or higher would make string.Format throw a
			// FormatException.
			strBuilder.AppendFormat("<div>{0}</div>", string.Format(Resources.CodeValuesDictionary_NA_7_3_1_WmaxDecomp_Ec2_1_1, crackUnit, unit));
			// absoluteTableWidth is reused: 100 for the table, 15 and 25 for header cells, then
			// 100 again for the second table. Each use must therefore assign its own value before
			// it is formatted.
			var absoluteTableWidth = 100.0;
			strBuilder.Append("<table");
			strBuilder.Append(" class=\"Table_NA_7_3_1_Wmax_Ec2_1_1_OENORM\"");
			strBuilder.AppendFormat(" style=\"width: {0}\"", $"{absoluteTableWidth:0.###}%");
			strBuilder.AppendLine(">");

			//First row
			strBuilder.AppendLine("		<tr>");
			absoluteTableWidth = 15;
			strBuilder.Append("			<th");
			strBuilder.AppendFormat(" style=\"width: {0}\"", $"{absoluteTableWidth:0.###}%");
			// The exposure class header covers only the header row, because each body row emits
			// its own exposure label cell for that column.
			strBuilder.Append(" rowspan=\"1\"");
			strBuilder.AppendFormat("><div>{0}</div>", Resources.CodeValuesDictionary_ExposureClass);
			strBuilder.AppendLine("</th>");
			absoluteTableWidth = 25;
			strBuilder.Append("			<th");
			strBuilder.AppendFormat(" style=\"width: {0}\"", $"{absoluteTableWidth:0.###}%");
			// Colspan 2 places this header over both the w max label cell and the value cell of
			// each body row, which gives three columns in total.
			strBuilder.Append(" colspan=\"2\"");
			strBuilder.AppendFormat("><div>{0}</div>", Resources.CodeValuesDictionary_DIN_ReinforcedMembers);
			strBuilder.AppendLine("</th>");
			strBuilder.AppendLine("		</tr>");

			//Body
			strBuilder.AppendLine("	<tbody>");

			//First row
			strBuilder.Append("		<tr>");
			// Each body row is an exposure label, the literal w max text and one right-aligned
			// value, matching the three columns of the header row.
			strBuilder.AppendFormat("<td><div>{0}</div></td>", Resources.CodeValuesDictionary_DIN_FirstRow);
			strBuilder.Append("    <td>w<sub>max</sub></td>");
			strBuilder.Append("    <td");
			strBuilder.Append(" class=\"right\"");
			// Values use the crackConverter instance created above, with double as the target
			// type, no parameter and the current UI culture.
			strBuilder.AppendFormat(">{0}</td>", ((StraightConverter)crackConverter).Convert(obj.X0_AND_XC1_RC, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			// The CRLF and tabs before the closing tag only shape the HTML source text.
			strBuilder.AppendLine("\r\n		</tr>");
			//Second row in group of cc-values
			strBuilder.Append("		<tr>");
			strBuilder.AppendFormat("<td><div>{0}</div></td>", Resources.CodeValuesDictionary_DIN_SecondRow);
			strBuilder.Append("    <td>w<sub>max</sub></td>");
			strBuilder.Append("    <td");
			strBuilder.Append(" class=\"right\"");
			strBuilder.AppendFormat(">{0}</td>", ((StraightConverter)crackConverter).Convert(obj.XC2_TO_XC4_RC, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			strBuilder.AppendLine("\r\n		</tr>");
			//Third row
			strBuilder.Append("		<tr>");
			strBuilder.AppendFormat("<td><div>{0}</div></td>", Resources.CodeValuesDictionary_DIN_ThirdRow);
			strBuilder.Append("    <td>w<sub>max</sub></td>");
			strBuilder.Append("    <td");
			strBuilder.Append(" class=\"right\"");
			strBuilder.AppendFormat(">{0}</td>", ((StraightConverter)crackConverter).Convert(obj.XS1_TO_XD3_RC, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			strBuilder.AppendLine("\r\n		</tr>");
			strBuilder.AppendLine("	</tbody>");
			strBuilder.AppendLine("</table>");

			//add second table (DIN_1_1_SetupTable)
			absoluteTableWidth = 100.0;
			// Second table, ten columns wide, with a class attribute different from the first
			// table's.
			strBuilder.Append("<table");
			strBuilder.Append(" class=\"Table_NA_7_3_1_Wmax_Ec2_1_1_DIN\"");
			strBuilder.AppendFormat(" style=\"width: {0}\"", $"{absoluteTableWidth:0.###}%");
			strBuilder.AppendLine(">");

			//First row
			strBuilder.AppendLine("		<tr>");
			absoluteTableWidth = 15;
			strBuilder.Append("			<th");
			strBuilder.AppendFormat(" style=\"width: {0}\"", $"{absoluteTableWidth:0.###}%");
			// The exposure-class header spans three rows, yet its row closes right after it. The
			// next two header rows therefore fill columns two to ten while column one stays
			// covered.
			strBuilder.Append(" rowspan=\"3\"");
			strBuilder.AppendFormat("><div>{0}</div>", Resources.CodeValuesDictionary_ExposureClass);
			strBuilder.AppendLine("</th>");
			strBuilder.AppendLine("		</tr>");


			//Second row contains header for first (reinforced element) and second elements
			strBuilder.AppendLine("		<tr>");
			strBuilder.Append("			<th");
			strBuilder.Append(" colspan=\"3\"");
			// Second header row: 3 + 6 = 9 columns beside the spanning exposure-class header, ten
			// in total.
			strBuilder.AppendFormat("><div>{0}</div>", Resources.CodeValuesDictionary_DIN_PosttensionedMembers);
			strBuilder.AppendLine("</th>");
			strBuilder.Append("			<th");
			strBuilder.Append(" colspan=\"6\"");
			strBuilder.AppendFormat("><div>{0}</div>", Resources.CodeValuesDictionary_DIN_PretensionedMembers);
			strBuilder.AppendLine("</th>");
			strBuilder.AppendLine("		</tr>");


			//Third row contains header for load combinations
			strBuilder.AppendLine("		<tr>");
			// Third header row: the nine columns are split into three groups of three. Body rows
			// fill each group either with a w max label, a switch cell and a value cell, or with a
			// colspan-2 label and a value.
			strBuilder.Append("			<th");
			strBuilder.Append(" colspan=\"3\"");
			strBuilder.AppendFormat("><div>{0}</div>", Resources.CodeValuesDictionary_DIN_QuasiPermanent);
			strBuilder.AppendLine("</th>");
			strBuilder.Append("			<th");
			strBuilder.Append(" colspan=\"3\"");
			strBuilder.AppendFormat("><div>{0}</div>", Resources.CodeValuesDictionary_DIN_Frequent);
			strBuilder.AppendLine("</th>");
			strBuilder.Append("			<th");
			strBuilder.Append(" colspan=\"3\"");
			strBuilder.AppendFormat("><div>{0}</div>", Resources.CodeValuesDictionary_DIN_Rare);
			strBuilder.AppendLine("</th>");
			strBuilder.AppendLine("		</tr>");

			//Body
			strBuilder.AppendLine("	<tbody>");

			//First row
			strBuilder.Append("		<tr>");
			// First body row: 1 + 2 + 1 + 2 + 1 = 7 cells, then an empty cell spanning three rows
			// and three columns, for ten in total. That block fills the third column group for
			// this row and the next two, so those rows emit three cells fewer.
			strBuilder.AppendFormat("<td><div>{0}</div></td>", Resources.CodeValuesDictionary_DIN_FirstRow);
			strBuilder.Append("    <td colspan=\"2\">w<sub>max</sub></td>");
			strBuilder.Append("    <td");
			strBuilder.Append(" class=\"right\"");
			strBuilder.AppendFormat(">{0}</td>", ((StraightConverter)crackConverter).Convert(obj.X0_AND_XC1_POST, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			strBuilder.Append("    <td colspan=\"2\">w<sub>max</sub></td>");
			strBuilder.Append("    <td");
			strBuilder.Append(" class=\"right\"");
			strBuilder.AppendFormat(">{0}</td>", ((StraightConverter)crackConverter).Convert(obj.X0_AND_XC1_FREQ_PRE, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			// This empty cell is what keeps the next two rows aligned. Removing it or changing its
			// spans would shift their cells into the wrong columns.
			strBuilder.Append("   <td rowspan=\"3\" colspan=\"3\">");
			strBuilder.Append("</td>");
			strBuilder.AppendLine("\r\n		</tr>");

			//Second row in group of cc-values
			strBuilder.Append("		<tr>");
			// The DIN_SecondRow label spans this row and the next, so the following row starts
			// directly with its d cell. Here 1 + 6 cells plus the three columns held by the empty
			// block make ten.
			strBuilder.AppendFormat("<td rowspan=\"2\"><div>{0}</div></td>", Resources.CodeValuesDictionary_DIN_SecondRow);
			// ttt holds the literal d shown as the first cell of each row that follows a w max
			// row.
			string ttt = "d";
			strBuilder.Append("<td>w<sub>max</sub></td>");
			strBuilder.Append("    <td");
			// CB fields are converted to text by BooleanToOnOffStringConverter. These cells carry
			// no right class, unlike the numeric cells.
			strBuilder.AppendFormat(">{0}</td>", valueConverter.Convert(obj.XC2_TO_XC4_POST_CB, typeof(string), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			strBuilder.Append("    <td");
			strBuilder.Append(" class=\"right\"");
			strBuilder.AppendFormat(">{0}</td>", ((StraightConverter)crackConverter).Convert(obj.XC2_TO_XC4_POST_CV, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			strBuilder.Append("<td>w<sub>max</sub></td>");
			strBuilder.Append("    <td");
			strBuilder.AppendFormat(">{0}</td>", valueConverter.Convert(obj.XC2_TO_XC4_FREQ_PRE_CB, typeof(string), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			strBuilder.Append("    <td");
			strBuilder.Append(" class=\"right\"");
			strBuilder.AppendFormat(">{0}</td>", ((StraightConverter)crackConverter).Convert(obj.XC2_TO_XC4_FREQ_PRE_CV, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			strBuilder.AppendLine("\r\n		</tr>");

			// Row under the DIN_SecondRow label: six cells, with column one held by the label
			// above and the last three columns by the empty block, again ten in total. The leading
			// CRLF only adds a blank line to the markup.
			strBuilder.AppendLine("\r\n		<tr>");
			strBuilder.AppendFormat("<td>{0}</td>", ttt);
			strBuilder.Append("    <td");
			strBuilder.AppendFormat(">{0}</td>", valueConverter.Convert(obj.XC2_TO_XC4_POST_DB, typeof(string), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			strBuilder.Append("    <td");
			strBuilder.Append(" class=\"right\"");
			// DV values use the PLConverter instance, not the crack converter.
			strBuilder.AppendFormat(">{0}</td>", ((StraightConverter)unitConverter).Convert(obj.XC2_TO_XC4_POST_DV, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			strBuilder.AppendFormat("<td>{0}</td>", ttt);
			strBuilder.Append("    <td");
			strBuilder.AppendFormat(">{0}</td>", valueConverter.Convert(obj.XC2_TO_XC4_FREQ_PRE_DB, typeof(string), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			strBuilder.Append("    <td");
			strBuilder.Append(" class=\"right\"");
			strBuilder.AppendFormat(">{0}</td>", ((StraightConverter)unitConverter).Convert(obj.XC2_TO_XC4_FREQ_PRE_DV, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			strBuilder.AppendLine("\r\n		</tr>");
			//Fourth row	
			strBuilder.Append("		<tr>");
			// The DIN_ThirdRow label spans two rows. The empty block has ended by now, so this row
			// fills all three column groups: 1 + 9 = 10 cells.
			strBuilder.AppendFormat("<td rowspan=\"2\"><div>{0}</div></td>", Resources.CodeValuesDictionary_DIN_ThirdRow);
			strBuilder.Append("<td>w<sub>max</sub></td>");
			strBuilder.Append("    <td");
			strBuilder.AppendFormat(">{0}</td>", valueConverter.Convert(obj.XS1_TO_XD3_POST_CB, typeof(string), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			strBuilder.Append("    <td");
			strBuilder.Append(" class=\"right\"");
			strBuilder.AppendFormat(">{0}</td>", ((StraightConverter)crackConverter).Convert(obj.XS1_TO_XD3_POST_CV, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			strBuilder.Append("<td>w<sub>max</sub></td>");
			strBuilder.Append("    <td");
			strBuilder.AppendFormat(">{0}</td>", valueConverter.Convert(obj.XS1_TO_XD3_FREQ_PRE_CB, typeof(string), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			strBuilder.Append("    <td");
			strBuilder.Append(" class=\"right\"");
			strBuilder.AppendFormat(">{0}</td>", ((StraightConverter)crackConverter).Convert(obj.XS1_TO_XD3_FREQ_PRE_CV, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			strBuilder.Append("    <td>w<sub>max</sub></td>");
			strBuilder.Append("    <td");
			// CHAR_PRE fields fill the third column group, which the empty block leaves blank in
			// the rows above.
			strBuilder.AppendFormat(">{0}</td>", valueConverter.Convert(obj.XS1_TO_XD3_CHAR_PRE_CB, typeof(string), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			strBuilder.Append("    <td");
			strBuilder.Append(" class=\"right\"");
			strBuilder.AppendFormat(">{0}</td>", ((StraightConverter)crackConverter).Convert(obj.XS1_TO_XD3_CHAR_PRE_CV, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			strBuilder.AppendLine("\r\n		</tr>");

			//Fifth row
			strBuilder.AppendLine("\r\n		<tr>");
			// Last body row: nine cells beside the spanning label. The literal d in the third
			// group is the same text that ttt gives the other two groups.
			strBuilder.AppendFormat("<td>{0}</td>", ttt);
			strBuilder.Append("    <td");
			strBuilder.AppendFormat(">{0}</td>", valueConverter.Convert(obj.XS1_TO_XD3_POST_DB, typeof(string), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			strBuilder.Append("    <td");
			strBuilder.Append(" class=\"right\"");
			strBuilder.AppendFormat(">{0}</td>", ((StraightConverter)unitConverter).Convert(obj.XS1_TO_XD3_POST_DV, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			strBuilder.AppendFormat("<td>{0}</td>", ttt);
			strBuilder.Append("    <td");
			strBuilder.AppendFormat(">{0}</td>", valueConverter.Convert(obj.XS1_TO_XD3_FREQ_PRE_DB, typeof(string), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			strBuilder.Append("    <td");
			strBuilder.Append(" class=\"right\"");
			strBuilder.AppendFormat(">{0}</td>", ((StraightConverter)unitConverter).Convert(obj.XS1_TO_XD3_FREQ_PRE_DV, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			strBuilder.Append("    <td>d</td>");
			strBuilder.Append("    <td");
			strBuilder.AppendFormat(">{0}</td>", valueConverter.Convert(obj.XS1_TO_XD3_CHAR_PRE_DB, typeof(string), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			strBuilder.Append("    <td");
			strBuilder.Append(" class=\"right\"");
			strBuilder.AppendFormat(">{0}</td>", ((StraightConverter)unitConverter).Convert(obj.XS1_TO_XD3_CHAR_PRE_DV, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			strBuilder.AppendLine("\r\n		</tr>");
			strBuilder.AppendLine("	</tbody>");
			strBuilder.AppendLine("</table>");


			// The introductory line and both tables are returned together as one string.
			return strBuilder.ToString();

		}

		/// <summary>
		/// Builds a five-column table in three blocks. Each block has a bold heading row, two
		/// header rows and four value rows, and the blocks read the col1, col2 and col3 fields in
		/// turn. Each value goes through a new CrackWidthConverter under the current UI culture,
		/// and every other cell is resource text. The third block ends with an extra row that holds
		/// a bold resource text where the value would be.
		/// </summary>
		private string SetupTable_W_max_1992_2_OENORM()
		{
			var obj = (SetupTable_W_max_1992_2_OENORM)NadValue.ValueObject;
			// As in the other builders, a null table object gives an empty string and an object of
			// the wrong type throws at the cast.
			if (obj == null) return string.Empty;

			StringBuilder builder = new StringBuilder();
			builder.AppendLine("<table class=\"NA_7_3_1_Wmax_Ec2_2\">");

			// Heading row: 1 + 1 + 3 = 5 columns. The three blocks differ here only in the spanned
			// text: Text0003, Text0004 or Text0005.
			builder.AppendFormat("<tr>");
			builder.Append("<td><b>");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0001);
			builder.Append("</b></td>");
			builder.Append("<td><b>");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0002);
			builder.Append("</b></td>");
			builder.Append("<td colspan=\"3\" ");
			builder.Append("><b>");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0003);
			builder.Append("</b></td>");
			builder.Append("</tr>");

			// The two empty cells and the last cell span two rows, so the next row emits only the
			// two-column Text0008 cell.
			builder.Append("<tr>");
			builder.Append("<td rowspan=\"2\" ");
			builder.Append("></td>");
			builder.Append("<td rowspan=\"2\" ");
			builder.Append("></td>");
			builder.Append("<td colspan=\"2\" ");
			builder.Append(">");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0006);
			builder.Append("</td>");
			builder.Append("<td rowspan=\"2\" ");
			builder.Append("> ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0007);
			builder.Append("</td>");
			builder.Append("</tr>");

			builder.Append("<tr>");
			builder.Append("<td ");
			builder.Append("colspan=\"2\">");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0008);
			builder.Append("</td>");
			builder.Append("</tr>");

			// First value row of block one. Its fifth cell spans four rows, so the other three
			// value rows of this block emit four cells each.
			builder.Append("<tr>");
			builder.Append("<td>");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0009);
			builder.Append("</td>");

			builder.Append("<td>");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0010);
			builder.Append("</td>");

			builder.Append("<td> ");
			// In every block the four value rows read XC1, XC2_TO_XF3, XA1_XA2_XD2 and
			// XA3_XD3_XF4, all with that block's column suffix.
			builder.AppendFormat("{0}", ((StraightConverter)new CrackWidthConverter()).Convert(obj.XC1_col1, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			builder.Append("</td>");

			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0011);
			builder.Append("</td>");

			builder.Append("<td rowspan=\"4\" ");
			builder.Append("> ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0012);
			builder.Append("</td>");

			builder.Append("</tr>");
			builder.AppendFormat("<tr>");
			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0014);
			builder.Append("</td>");

			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0015);
			builder.Append("</td>");

			builder.Append("<td> ");
			builder.AppendFormat("{0}", ((StraightConverter)new CrackWidthConverter()).Convert(obj.XC2_TO_XF3_col1, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			builder.Append("</td>");

			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0011);
			builder.Append("</td>");

			builder.Append("</tr>");

			builder.Append("<tr>");
			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0017);
			builder.Append("</td>");

			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0018);
			builder.Append("</td>");

			builder.Append("<td> ");
			builder.AppendFormat("{0}", ((StraightConverter)new CrackWidthConverter()).Convert(obj.XA1_XA2_XD2_col1, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			builder.Append("</td>");

			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0011);
			builder.Append("</td>");

			builder.Append("</tr>");
			builder.Append("<tr>");
			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0019);
			builder.Append("</td>");

			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0020);
			builder.Append("</td>");
			builder.Append("<td> ");
			builder.AppendFormat("{0}", ((StraightConverter)new CrackWidthConverter()).Convert(obj.XA3_XD3_XF4_col1, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			builder.Append("</td>");

			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0013);
			builder.Append("</td>");

			builder.Append("</tr>");

			// Block two heading row. From here on each value row has its own fifth cell, because
			// no cell spans the rows of a block.
			builder.Append("<tr>");
			builder.Append("<td>");
			builder.Append("<b>");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0001);
			builder.Append("</b></td>");
			builder.Append("<td><b>");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0002);
			builder.Append("</b></td>");
			builder.Append("<td colspan=\"3\" ");
			builder.Append("><b>");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0004);
			builder.Append("</b></td>");
			builder.Append("</tr>");


			// Header rows repeat the block one layout: empty cells spanning two rows around the
			// two-column Text0006 cell.
			builder.Append("<tr>");
			builder.Append("<td ");
			builder.Append("rowspan=\"2\" ");
			builder.Append(">");
			builder.Append("</td>");
			builder.Append("<td ");
			builder.Append("rowspan=\"2\" ");
			builder.Append(">");
			builder.Append("</td>");
			builder.Append("<td ");
			builder.Append("colspan=\"2\" ");
			builder.Append(">");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0006);
			builder.Append("</td>");
			builder.Append("<td rowspan=\"2\" ");
			builder.Append(">");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0007);
			builder.Append("</td>");
			builder.Append("</tr>");

			builder.Append("<tr>");
			builder.Append("<td colspan=\"2\"> ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0008);
			builder.Append("</td>");
			builder.Append("</tr>");

			// Block two value rows: two labels, the col2 value, then two resource texts.
			builder.Append("<tr>");
			builder.Append("<td>");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0009);
			builder.Append("</td>");

			builder.Append("<td>");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0010);
			builder.Append("</td>");

			builder.Append("<td> ");
			builder.AppendFormat("{0}", ((StraightConverter)new CrackWidthConverter()).Convert(obj.XC1_col2, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			builder.Append("</td>");

			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0013);
			builder.Append("</td>");

			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0011);
			builder.Append("</td>");

			builder.Append("</tr>");
			builder.AppendFormat("<tr>");
			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0014);
			builder.Append("</td>");

			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0015);
			builder.Append("</td>");

			builder.Append("<td> ");
			builder.AppendFormat("{0}", ((StraightConverter)new CrackWidthConverter()).Convert(obj.XC2_TO_XF3_col2, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			builder.Append("</td>");

			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0013);
			builder.Append("</td>");

			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0011);
			builder.Append("</td>");

			builder.Append("</tr>");

			builder.Append("<tr>");
			builder.Append("<td>");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0017);
			builder.Append("</td>");

			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0018);
			builder.Append("</td>");

			builder.Append("<td> ");
			builder.AppendFormat("{0}", ((StraightConverter)new CrackWidthConverter()).Convert(obj.XA1_XA2_XD2_col2, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			builder.Append("</td>");

			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0016);
			builder.Append("</td>");

			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0013);
			builder.Append("</td>");

			builder.Append("</tr>");
			builder.AppendFormat("<tr>");
			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0019);
			builder.Append("</td>");

			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0020);
			builder.Append("</td>");
			builder.Append("<td> ");
			builder.AppendFormat("{0}", ((StraightConverter)new CrackWidthConverter()).Convert(obj.XA3_XD3_XF4_col2, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			builder.Append("</td>");

			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0016);
			builder.Append("</td>");

			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0013);
			builder.Append("</td>");

			builder.Append("</tr>");




			// Block three heading row, with Text0005 as the spanned text.
			builder.Append("<tr>");
			builder.Append("<td><b>");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0001);
			builder.Append("</b></td>");
			builder.Append("<td><b>");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0002);
			builder.Append("</b></td>");
			builder.Append("<td colspan=\"3\" ");
			builder.Append("><b>");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0005);
			builder.Append("</b></td>");
			builder.Append("</tr>");
			builder.Append("<tr>");
			builder.Append("<td rowspan=\"2\" ");
			builder.Append("></td>");
			builder.Append("<td rowspan=\"2\" ");
			builder.Append("></td>");
			builder.Append("<td colspan=\"2\" >");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0006);
			builder.Append("</td>");
			builder.Append("<td rowspan=\"2\" >");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0007);
			builder.Append("</td>");
			builder.Append("</tr>");

			builder.AppendFormat("<tr>");
			builder.Append("<td colspan=\"2\" > ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0008);
			builder.Append("</td>");
			builder.Append("</tr>");


			// Block three value rows read the col3 fields and follow the five-cell layout of block
			// two.
			builder.Append("<tr>");
			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0009);
			builder.Append("</td>");

			builder.Append("<td>");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0010);
			builder.Append("</td>");
			builder.Append("<td> ");
			builder.AppendFormat("{0}", ((StraightConverter)new CrackWidthConverter()).Convert(obj.XC1_col3, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			builder.Append("</td>");
			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0013);
			builder.Append("</td>");
			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0011);
			builder.Append("</td>");

			builder.Append("</tr>");
			builder.AppendFormat("<tr>");
			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0014);
			builder.Append("</td>");

			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0015);
			builder.Append("</td>");

			builder.Append("<td> ");
			builder.AppendFormat("{0}", ((StraightConverter)new CrackWidthConverter()).Convert(obj.XC2_TO_XF3_col3, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			builder.Append("</td>");

			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0016);
			builder.Append("</td>");

			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0013);
			builder.Append("</td>");

			builder.Append("</tr>");
			builder.AppendFormat("<tr>");
			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0017);
			builder.Append("</td>");

			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0018);
			builder.Append("</td>");

			builder.Append("<td> ");
			builder.AppendFormat("{0}", ((StraightConverter)new CrackWidthConverter()).Convert(obj.XA1_XA2_XD2_col3, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			builder.Append("</td>");

			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0016);
			builder.Append("</td>");

			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0013);
			builder.Append("</td>");

			builder.Append("</tr>");
			builder.AppendFormat("<tr>");
			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0019);
			builder.Append("</td>");

			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0020);
			builder.Append("</td>");
			builder.Append("<td> ");
			builder.AppendFormat("{0}", ((StraightConverter)new CrackWidthConverter()).Convert(obj.XA3_XD3_XF4_col3, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture));
			builder.Append("</td>");

			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0016);
			builder.Append("</td>");
			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0013);
			builder.Append("</td>");

			builder.Append("</tr>");

			// Extra closing row: it repeats the labels of the row before, but puts a bold Text0021
			// across the value column and column four, keeping 1 + 1 + 2 + 1 = 5 cells.
			builder.AppendFormat("<tr>");
			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0019);
			builder.Append("</td>");

			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0020);
			builder.Append("</td>");
			builder.Append("<td colspan=\"2\" ><b>");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0021);
			builder.Append("</b></td>");


			builder.Append("<td> ");
			builder.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_OENORM.Text0016);
			builder.Append("</td>");

			builder.Append("</tr>");

			builder.Append("</table>");
			// Returns the three blocks as one table string.
			return builder.ToString();
		}
		#endregion Table in table
	}
}

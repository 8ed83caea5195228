/*
 * Supplies a national-annex setup item with a fixed name label and, for one setup Id, an HTML
 * rendering of a crack-width limit table. IsItemTableInTable reports when that table applies and
 * GetTableInTable builds it. Both fall back to the base class when IsNad is false or the setup
 * value is not a SetupValueBaseEc. The table builders read the annex values from
 * NadValue.ValueObject and format each one through a crack-width, a PL or an on/off converter
 * using the current thread's UI culture. They assemble the markup in a StringBuilder.
 * Table_NA_7_3_1_Wmax_Ec2_2 emits the C1R0 columns and the C2R0 columns as two separate tables,
 * while Table_NA_7_3_1_Wmax_Ec2_2Old puts them side by side in one table.
 */
using System;
using System.Text;
using System.Threading;
using GALVENO.UI.Common.Converters;
using PrideZa.Translation;
using CI.Common.UnitConverters;
using GALVENO.Services.Setup;

namespace GALVENO.UI.Services.CodeValuesPresenter
{
    /// <summary>
    /// Declares no fields of its own; IsNad, SetupValueBase and NadValue come from
    /// ItemConcreteSetupEc2VMNad, and three of its members are overridden here.
    /// </summary>
    public class ItemConcreteSetupEc2VMNadCzech : ItemConcreteSetupEc2VMNad
    {
        /// <summary>
        /// Passes both values straight to the base constructor; nothing else is set up here.
        /// </summary>
        public ItemConcreteSetupEc2VMNadCzech(GALVENO.Services.Setup.SetupValueBaseEc setupValueBase, GALVENO.Services.Setup.NadValueBase nadValue)
            : base(setupValueBase, nadValue)
        {
        }

        /// <summary>
        /// Gives this variant the constant label "CSN".
        /// </summary>
        internal override string GetNadName()
        {
            return "CSN";
        }

        /// <summary>
        /// Returns true only when IsNad is set, SetupValueBase is a SetupValueBaseEc and its Id
        /// equals the Czech crack-width entry of SetupId. Every other case, including a non-Ec
        /// setup value, is answered by the base implementation, so this override can only add one
        /// true case and never turns a base true into false.
        /// </summary>
        internal override bool IsItemTableInTable()
        {
            if (IsNad)
            {
                // The as-cast yields null for any other type, which skips the Id test; the Id
                // itself is then read through the property rather than the cast variable.
                SetupValueBaseEc setupValueBase = SetupValueBase as SetupValueBaseEc;

                if (setupValueBase != null &&
                    SetupValueBase.Id ==
                    (int)SetupId.NAD_CZ_Reinport_7_3_Limitation_concrete_compressive_stress_EC2_Table_2_figure_requirements_for_reinforcement)
                {
                    return true;    //table_NA_7_3_1_Wmax_Ec2_2
                }
            }
            return base.IsItemTableInTable();
        }

        /// <summary>
        /// Pairs with IsItemTableInTable: for the one matching Id it returns the generated HTML.
        /// Once IsNad is set and the value is a SetupValueBaseEc, any other Id throws instead of
        /// reaching the base implementation.
        /// </summary>
        internal override string GetTableInTable()
        {
            if (IsNad)
            {
                SetupValueBaseEc setupValueBase = SetupValueBase as SetupValueBaseEc;

                if (setupValueBase != null)
                {
                    if (SetupValueBase.Id ==
                        (int)
                        SetupId.
                            NAD_CZ_Reinport_7_3_Limitation_concrete_compressive_stress_EC2_Table_2_figure_requirements_for_reinforcement)
                    {
                        // Builds the two-table layout from NadValue; an empty string comes back
                        // when NadValue.ValueObject is null.
                        return Table_NA_7_3_1_Wmax_Ec2_2();
                    }
                    // Reached for an Ec setup value under IsNad whose Id is not the crack-width
                    // entry, so the base GetTableInTable is not consulted in that case.
                    throw new NotImplementedException("GetTableInTable");
                }
            }

            // Used when IsNad is false or SetupValueBase is not a SetupValueBaseEc.
            return base.GetTableInTable();
        }



        /// <summary>
        /// Lays out all eleven columns in one table: the exposure class, a two-column C1R0 group
        /// and an eight-column C2R0 group. The sub-headers split the C2R0 group 3 + 5 and then 3 +
        /// 3 + 2.
        /// </summary>
        private string Table_NA_7_3_1_Wmax_Ec2_2Old()
        {
            // The explicit cast lets null through to the check below but throws
            // InvalidCastException if ValueObject holds any other type.
            var _nadValue = (SetupTable_W_max_1992_2_CZ)NadValue.ValueObject;
            if (_nadValue == null)
            {
                return string.Empty;
            }

            CrackWidthConverter mmConverter = new CrackWidthConverter();
            // Converting 1 with the "htmlSign" parameter and taking its string gives the first
            // format argument of the caption; plLabel below gives the second.
            string mmLabel = mmConverter.Convert(1d, typeof(string), "htmlSign", Thread.CurrentThread.CurrentUICulture).ToString();

            PLConverter plConverter = new PLConverter();
            string plLabel = plConverter.Convert(1d, typeof(string), "htmlSign", Thread.CurrentThread.CurrentUICulture).ToString();

            // Renders the CB and DB flags as text cells, asked for with a string target type.
            var boolConverter = new BooleanToOnOffStringConverter();


            StringBuilder sb = new StringBuilder();

            // The caption is written above the table, with mmLabel and plLabel as the format
            // arguments of the caption resource.
            sb.AppendFormat("<div>{0}</div>", String.Format(PrideZa.Translation.Resources.CodeValuesDictionary_NA_7_3_1_WmaxDecomp_Ec2_1_1, mmLabel, plLabel));
            // percent is reused for each width attribute; "{0:0.###}%" drops trailing zeros, so
            // 100 becomes "100%" and 15 becomes "15%".
            double percent = 100;
            sb.Append("<table");
            sb.Append(" class=\"Table_NA_7_3_1_Wmax_Ec2_2\"");
            sb.AppendFormat(" style=\"width: {0}\"", string.Format("{0:0.###}%", percent));
            sb.AppendLine(">");

            // The first header row spans 1 + 2 + 8 = 11 columns. Its first two cells have rowspan
            // 3, so the next two header rows only fill the eight columns of the C2R0 group.
            sb.AppendLine("\t\t<tr>");
            percent = 15;
            sb.Append("\t\t\t<th");
            sb.AppendFormat(" style=\"width: {0}\"", string.Format("{0:0.###}%", percent));
            sb.Append(" rowspan=\"3\"");
            sb.AppendFormat("><div>{0}</div>", PrideZa.Translation.Resources.CodeValuesDictionary_ExposureClass);
            sb.AppendLine("</th>");

            percent = 25;
            sb.Append("\t\t\t<th");
            sb.AppendFormat(" style=\"width: {0}\"", string.Format("{0:0.###}%", percent));
            sb.Append(" colspan=\"2\"");
            sb.Append(" rowspan=\"3\"");
            sb.AppendFormat("><div>{0}</div>", PrideZa.Translation.Resources.CodeValuesDictionary_C1R0);
            sb.AppendLine("</th>");


            sb.Append("\t\t\t<th");
            sb.Append(" colspan=\"8\"");
            sb.AppendFormat("><div>{0}</div>", PrideZa.Translation.Resources.CodeValuesDictionary_C2R0);
            sb.AppendLine("</th>");
            sb.AppendLine("\t\t</tr>");

            // Second header row: 3 + 5 = 8 columns under C2R0.
            sb.AppendLine("\t\t<tr>");
            sb.Append("\t\t\t<th");
            sb.Append(" colspan=\"3\"");
            sb.AppendFormat("><div>{0}</div>", PrideZa.Translation.Resources.CodeValuesDictionary_C2R1);
            sb.AppendLine("</th>");

            sb.Append("\t\t\t<th");
            sb.Append(" colspan=\"5\"");
            sb.AppendFormat("><div>{0}</div>", PrideZa.Translation.Resources.CodeValuesDictionary_C3R1);
            sb.AppendLine("</th>");
            sb.AppendLine("\t\t</tr>");

            // Third header row: 3 + 3 + 2 = 8; C2R2 sits under C2R1's three columns, and C3R2 and
            // C3R3 split C3R1's five.
            sb.AppendLine("\t\t<tr>");
            sb.Append("\t\t\t<th");
            sb.Append(" colspan=\"3\"");
            sb.AppendFormat("><div>{0}</div>", PrideZa.Translation.Resources.CodeValuesDictionary_C2R2);
            sb.AppendLine("</th>");

            sb.Append("\t\t\t<th");
            sb.Append(" colspan=\"3\"");
            sb.AppendFormat("><div>{0}</div>", PrideZa.Translation.Resources.CodeValuesDictionary_C3R2);
            sb.AppendLine("</th>");

            sb.Append("\t\t\t<th");
            sb.Append(" colspan=\"2\"");
            sb.AppendFormat("><div>{0}</div>", PrideZa.Translation.Resources.CodeValuesDictionary_C3R3);
            sb.AppendLine("</th>");
            sb.AppendLine("\t\t</tr>");
			
            // The header rows are written straight into the table ahead of tbody, with no thead
            // element.
            sb.AppendLine("\t<tbody>");
            

            // A single row of 3 + 3 + 3 + 2 = 11 cells, matching the header width. Each value is
            // formatted by the crack-width converter under the current UI culture.
            sb.Append("\t\t<tr>");
            sb.Append($"    <td>X0,XC1</td>");
            sb.Append("    <td>w<sub>max</sub></td>");
            sb.Append("    <td");//X0,XC1
            sb.Append(" class=\"right\"");
            sb.AppendFormat($">{mmConverter.Convert(_nadValue.X0_XC1_RC, typeof(double), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");
			
            sb.Append("    <td colspan=\"2\">w<sub>max</sub></td>");
            sb.Append("    <td"); 
            sb.Append(" class=\"right\"");
            sb.AppendFormat($">{mmConverter.Convert(_nadValue.X0_XC1_Pre_PL1, typeof(double), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");
			
            sb.Append("    <td colspan=\"2\">w<sub>max</sub></td>");
            sb.Append("    <td"); 
            sb.Append(" class=\"right\"");
            sb.AppendFormat($">{mmConverter.Convert(_nadValue.X0_XC1_Post_PL1, typeof(double), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");
			
            sb.Append("    <td>w<sub>max</sub></td>");
            sb.Append("    <td"); 
            sb.Append(" class=\"right\"");
            sb.AppendFormat($">{mmConverter.Convert(_nadValue.X0_XC1_Post_PL2_PL3, typeof(double), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");
            // Rows open with Append and no newline, so the closing tag carries its own line break.
            sb.AppendLine("\r\n\t\t</tr>");
			

            // This is the first row of a pair. The class label, its w_max label, the C1R0 value
            // and the last w_max/value pair carry rowspan 2. As a result the second row supplies
            // only 6 cells yet still covers 11 columns (3 + 6 + 2 spanned from above).
            sb.Append("\t\t<tr>");
            sb.Append($"    <td rowspan=\"2\">XC2, XC3, XC4</td>");
            sb.Append($"    <td rowspan=\"2\">w<sub>max</sub></td>");
            sb.Append($"    <td");
            sb.Append($" class=\"right\"");
            sb.Append($" rowspan=\"2\"");
            sb.AppendFormat($">{mmConverter.Convert(_nadValue.XC2_XC3_RC, typeof(double), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");
            string minus = "d"; //for Czech national annex this is defined as literal character 'd'

            sb.Append($"<td>w<sub>max</sub></td>");
            sb.Append($"    <td");
            // Each group in this row is a label, an on/off flag cell and a right-aligned value.
            sb.AppendFormat($">{boolConverter.Convert(_nadValue.XC2_XC3_Pre_PL1_CB, typeof(string), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");
            sb.Append($"    <td");
            sb.Append($" class=\"right\"");
            sb.AppendFormat($">{mmConverter.Convert(_nadValue.XC2_XC3_Pre_PL1_CV, typeof(double), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");
            sb.Append($"<td>w<sub>max</sub></td>");
            sb.Append($"    <td");
            sb.AppendFormat($">{boolConverter.Convert(_nadValue.XC2_XC3_Post_PL1_CB, typeof(string), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");
            sb.Append($"    <td");
            sb.Append($" class=\"right\"");
            sb.AppendFormat($">{mmConverter.Convert(_nadValue.XC2_XC3_Post_PL1_CV, typeof(double), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");


            sb.Append($"    <td rowspan=\"2\">w<sub>max</sub></td>");
            sb.Append($"    <td");
            sb.Append($" class=\"right\"");
            sb.Append($" rowspan=\"2\"");
            sb.AppendFormat($">{mmConverter.Convert(_nadValue.XC2_XC3_Post_PL2_PL3, typeof(double), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");
            sb.AppendLine("\r\n\t\t</tr>");

            // The second row of the pair starts on its own line and uses minus as its label. Its
            // DV values go through the PL converter rather than the crack-width converter.
            sb.AppendLine("\r\n\t\t<tr>");
            sb.Append($"<td>{minus}</td>");
            sb.Append($"    <td");
            sb.AppendFormat($">{boolConverter.Convert(_nadValue.XC2_XC3_Pre_PL1_DB, typeof(string), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");
            sb.Append($"    <td");
            sb.Append($" class=\"right\"");
            sb.AppendFormat($">{plConverter.Convert(_nadValue.XC2_XC3_Pre_PL1_DV, typeof(double), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");
            sb.Append($"<td>{minus}</td>");
            sb.Append($"    <td");
            sb.AppendFormat($">{boolConverter.Convert(_nadValue.XC2_XC3_Post_PL1_DB, typeof(string), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");
            sb.Append($"    <td");
            sb.Append($" class=\"right\"");
            sb.AppendFormat($">{plConverter.Convert(_nadValue.XC2_XC3_Post_PL1_DV, typeof(double), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");
            sb.AppendLine("\r\n\t\t</tr>");

            // Same two-row pattern as the XC2, XC3, XC4 group, reading the XD_XS_XF fields.
            sb.Append("\t\t<tr>");
            sb.Append($"    <td rowspan=\"2\">XD, XS, XF</td>");
            sb.Append($"    <td rowspan=\"2\">w<sub>max</sub></td>");
            sb.Append($"    <td");
            sb.Append($" class=\"right\"");
            sb.Append($" rowspan=\"2\"");
            sb.AppendFormat($">{mmConverter.Convert(_nadValue.XD_XS_XF_RC, typeof(double), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");

            sb.Append($"<td>w<sub>max</sub></td>");
            sb.Append($"    <td");
            sb.AppendFormat($">{boolConverter.Convert(_nadValue.XD_XS_XF_Pre_PL1_CB, typeof(string), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");
            sb.Append($"    <td");
            sb.Append($" class=\"right\"");
            sb.AppendFormat($">{mmConverter.Convert(_nadValue.XD_XS_XF_Pre_PL1_CV, typeof(double), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");
            sb.Append($"<td>w<sub>max</sub></td>");
            sb.Append($"    <td");
            sb.AppendFormat($">{boolConverter.Convert(_nadValue.XD_XS_XF_Post_PL1_CB, typeof(string), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");
            sb.Append($"    <td");
            sb.Append($" class=\"right\"");
            sb.AppendFormat($">{mmConverter.Convert(_nadValue.XD_XS_XF_Post_PL1_CV, typeof(double), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");
            sb.Append($"    <td rowspan=\"2\">w<sub>max</sub></td>");
            sb.Append($"    <td");
            sb.Append($" class=\"right\"");
            sb.Append($" rowspan=\"2\"");
            sb.AppendFormat($">{mmConverter.Convert(_nadValue.XD_XS_XF_Post_PL2_PL3, typeof(double), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");

            sb.AppendLine("\r\n\t\t</tr>");

            // Second row of the pair: again six cells, with PL-formatted DV values.
            sb.AppendLine("\r\n\t\t<tr>");
            sb.Append($"<td>{minus}</td>");
            sb.Append($"    <td");
            sb.AppendFormat($">{boolConverter.Convert(_nadValue.XD_XS_XF_Pre_PL1_DB, typeof(string), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");
            sb.Append($"    <td");
            sb.Append($" class=\"right\"");
            sb.AppendFormat($">{plConverter.Convert(_nadValue.XD_XS_XF_Pre_PL1_DV, typeof(double), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");
            sb.Append($"<td>{minus}</td>");
            sb.Append($"    <td");
            sb.AppendFormat($">{boolConverter.Convert(_nadValue.XD_XS_XF_Post_PL1_DB, typeof(string), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");
            sb.Append($"    <td");
            sb.Append($" class=\"right\"");
            sb.AppendFormat($">{plConverter.Convert(_nadValue.XD_XS_XF_Post_PL1_DV, typeof(double), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");
            sb.AppendLine("\r\n\t\t</tr>");


            // The tags are closed, and the whole string, caption included, goes back to the
            // caller.
            sb.AppendLine("\t</tbody>");
            sb.AppendLine("</table>");

            return sb.ToString();
        }


        /// <summary>
        /// Splits the same data into two tables. The first holds the exposure class and the two
        /// C1R0 columns, giving 3 columns and one row per exposure group. The second holds the
        /// exposure class and the eight C2R0 columns, giving 9 columns. It keeps the header and
        /// row-pair layout of the single-table builder, minus the C1R0 cells.
        /// </summary>
        private string Table_NA_7_3_1_Wmax_Ec2_2()
        {
            // Same cast and null rule as the single-table builder: null gives an empty string, and
            // any other type throws.
            var _nadValue = (SetupTable_W_max_1992_2_CZ)NadValue.ValueObject;
            if (_nadValue == null)
            {
                return string.Empty;
            }

            CrackWidthConverter mmConverter = new CrackWidthConverter();
            // Both labels are computed once and used only in the caption.
            string mmLabel = mmConverter.Convert(1d, typeof(string), "htmlSign", Thread.CurrentThread.CurrentUICulture).ToString();

            PLConverter plConverter = new PLConverter();
            string plLabel = plConverter.Convert(1d, typeof(string), "htmlSign", Thread.CurrentThread.CurrentUICulture).ToString();

            var boolConverter = new BooleanToOnOffStringConverter();


            StringBuilder sb = new StringBuilder();
            // One caption precedes both tables.
            sb.AppendFormat("<div>{0}</div>", String.Format(PrideZa.Translation.Resources.CodeValuesDictionary_NA_7_3_1_WmaxDecomp_Ec2_1_1, mmLabel, plLabel));
            double percent = 100;
            sb.Append("<table");
            sb.Append(" class=\"Table_NA_7_3_1_Wmax_Ec2_2\"");
            sb.AppendFormat(" style=\"width: {0}\"", string.Format("{0:0.###}%", percent));
            sb.AppendLine(">");

            // Header: exposure class plus C1R0 over two columns, 1 + 2 = 3 columns, matching the
            // three cells of each body row below.
            sb.AppendLine("\t\t<tr>");
            percent = 15;
            sb.Append("\t\t\t<th");
            sb.AppendFormat(" style=\"width: {0}\"", string.Format("{0:0.###}%", percent));
            sb.Append(" rowspan=\"3\"");
            sb.AppendFormat("><div>{0}</div>", PrideZa.Translation.Resources.CodeValuesDictionary_ExposureClass);
            sb.AppendLine("</th>");

            percent = 25;
            sb.Append("\t\t\t<th");
            sb.AppendFormat(" style=\"width: {0}\"", string.Format("{0:0.###}%", percent));
            sb.Append(" colspan=\"2\"");
            sb.AppendFormat("><div>{0}</div>", PrideZa.Translation.Resources.CodeValuesDictionary_C1R0);
            sb.AppendLine("</th>");
            sb.AppendLine("\t\t</tr>");

            sb.AppendLine("\t<tbody>");
            
            // Each exposure group here is a single row: a label, w_max and the
            // crack-width-formatted RC field.
            sb.Append("\t\t<tr>");
            sb.Append($"    <td>X0,XC1</td>");
            sb.Append("    <td>w<sub>max</sub></td>");
            sb.Append("    <td");//X0,XC1
            sb.Append(" class=\"right\"");
            sb.AppendFormat($">{mmConverter.Convert(_nadValue.X0_XC1_RC, typeof(double), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");

            sb.AppendLine("\r\n\t\t</tr>");

            // The XC2, XC3, XC4 row reads XC2_XC3_RC, and the next row reads XD_XS_XF_RC.
            sb.Append("\t\t<tr>");
            sb.Append($"    <td>XC2, XC3, XC4</td>");
            sb.Append($"    <td>w<sub>max</sub></td>");
            sb.Append($"    <td");
            sb.Append($" class=\"right\"");
            sb.AppendFormat($">{mmConverter.Convert(_nadValue.XC2_XC3_RC, typeof(double), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");

            sb.AppendLine("\r\n\t\t</tr>");

            sb.Append("\t\t<tr>");
            sb.Append($"    <td>XD, XS, XF</td>");
            sb.Append($"    <td>w<sub>max</sub></td>");
            sb.Append($"    <td");
            sb.Append($" class=\"right\"");
            sb.AppendFormat($">{mmConverter.Convert(_nadValue.XD_XS_XF_RC, typeof(double), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");

            sb.AppendLine("\r\n\t\t</tr>");

            sb.AppendLine("\t</tbody>");
            sb.AppendLine("</table>");


            // The second table follows the first with no separator and has the same class
            // attribute.
            percent = 100;
            sb.Append("<table");
            sb.Append(" class=\"Table_NA_7_3_1_Wmax_Ec2_2\"");
            sb.AppendFormat(" style=\"width: {0}\"", string.Format("{0:0.###}%", percent));
            sb.AppendLine(">");



            // The header rows give 1 + 8 = 9 columns, then 3 + 5 and 3 + 3 + 2 under C2R0, because
            // the exposure header spans all three rows.
            sb.AppendLine("\t\t<tr>");
            percent = 15;
            sb.Append("\t\t\t<th");
            sb.AppendFormat(" style=\"width: {0}\"", string.Format("{0:0.###}%", percent));
            sb.Append(" rowspan=\"3\"");
            sb.AppendFormat("><div>{0}</div>", PrideZa.Translation.Resources.CodeValuesDictionary_ExposureClass);
            sb.AppendLine("</th>");

            sb.Append("\t\t\t<th");
            sb.Append(" colspan=\"8\"");
            sb.AppendFormat("><div>{0}</div>", PrideZa.Translation.Resources.CodeValuesDictionary_C2R0);
            sb.AppendLine("</th>");
            sb.AppendLine("\t\t</tr>");

            sb.AppendLine("\t\t<tr>");
            sb.Append("\t\t\t<th");
            sb.Append(" colspan=\"3\"");
            sb.AppendFormat("><div>{0}</div>", PrideZa.Translation.Resources.CodeValuesDictionary_C2R1);
            sb.AppendLine("</th>");

            sb.Append("\t\t\t<th");
            sb.Append(" colspan=\"5\"");
            sb.AppendFormat("><div>{0}</div>", PrideZa.Translation.Resources.CodeValuesDictionary_C3R1);
            sb.AppendLine("</th>");
            sb.AppendLine("\t\t</tr>");

            sb.AppendLine("\t\t<tr>");
            sb.Append("\t\t\t<th");
            sb.Append(" colspan=\"3\"");
            sb.AppendFormat("><div>{0}</div>", PrideZa.Translation.Resources.CodeValuesDictionary_C2R2);
            sb.AppendLine("</th>");

            sb.Append("\t\t\t<th");
            sb.Append(" colspan=\"3\"");
            sb.AppendFormat("><div>{0}</div>", PrideZa.Translation.Resources.CodeValuesDictionary_C3R2);
            sb.AppendLine("</th>");

            sb.Append("\t\t\t<th");
            sb.Append(" colspan=\"2\"");
            sb.AppendFormat("><div>{0}</div>", PrideZa.Translation.Resources.CodeValuesDictionary_C3R3);
            sb.AppendLine("</th>");
            sb.AppendLine("\t\t</tr>");


            sb.AppendLine("\t<tbody>");


            // This row has 1 + 3 + 3 + 2 = 9 cells. The first two w_max labels span two columns
            // each, so with their values they fill C2R1's three columns and three of C3R1's five.
            sb.Append("\t\t<tr>");
            sb.Append($"    <td>X0,XC1</td>");
            sb.Append("    <td colspan=\"2\">w<sub>max</sub></td>");
            sb.Append("    <td");//X0,XC1
            sb.Append(" class=\"right\"");
            sb.AppendFormat($">{mmConverter.Convert(_nadValue.X0_XC1_Pre_PL1, typeof(double), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");

            sb.Append("    <td colspan=\"2\">w<sub>max</sub></td>");
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat($">{mmConverter.Convert(_nadValue.X0_XC1_Post_PL1, typeof(double), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");

            sb.Append("    <td>w<sub>max</sub></td>");
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat($">{mmConverter.Convert(_nadValue.X0_XC1_Post_PL2_PL3, typeof(double), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");
            sb.AppendLine("\r\n\t\t</tr>");


            // Only the class label has rowspan 2 in this layout. So this row has 1 + 3 + 3 + 2 = 9
            // cells, and the next row fills the remaining 6 beside the spanned label and the last
            // pair.
            sb.Append("\t\t<tr>");
            sb.Append($"    <td rowspan=\"2\">XC2, XC3, XC4</td>");
            string minus = "d"; //for Czech national annex this is defined as literal character 'd'

            sb.Append($"<td>w<sub>max</sub></td>");
            sb.Append($"    <td");
            sb.AppendFormat($">{boolConverter.Convert(_nadValue.XC2_XC3_Pre_PL1_CB, typeof(string), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");
            sb.Append($"    <td");
            sb.Append($" class=\"right\"");
            sb.AppendFormat($">{mmConverter.Convert(_nadValue.XC2_XC3_Pre_PL1_CV, typeof(double), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");
            sb.Append($"<td>w<sub>max</sub></td>");
            sb.Append($"    <td");
            sb.AppendFormat($">{boolConverter.Convert(_nadValue.XC2_XC3_Post_PL1_CB, typeof(string), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");
            sb.Append($"    <td");
            sb.Append($" class=\"right\"");
            sb.AppendFormat($">{mmConverter.Convert(_nadValue.XC2_XC3_Post_PL1_CV, typeof(double), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");


            sb.Append($"    <td rowspan=\"2\">w<sub>max</sub></td>");
            sb.Append($"    <td");
            sb.Append($" class=\"right\"");
            sb.Append($" rowspan=\"2\"");
            // The XC2_XC3_Post_PL2_PL3 value and its w_max label span both rows of the pair.
            sb.AppendFormat($">{mmConverter.Convert(_nadValue.XC2_XC3_Post_PL2_PL3, typeof(double), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");
            sb.AppendLine("\r\n\t\t</tr>");

            // Lower row: the minus label, a flag and a PL-formatted DV value for each of the two
            // groups.
            sb.AppendLine("\r\n\t\t<tr>");
            sb.Append($"<td>{minus}</td>");
            sb.Append($"    <td");
            sb.AppendFormat($">{boolConverter.Convert(_nadValue.XC2_XC3_Pre_PL1_DB, typeof(string), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");
            sb.Append($"    <td");
            sb.Append($" class=\"right\"");
            sb.AppendFormat($">{plConverter.Convert(_nadValue.XC2_XC3_Pre_PL1_DV, typeof(double), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");
            sb.Append($"<td>{minus}</td>");
            sb.Append($"    <td");
            sb.AppendFormat($">{boolConverter.Convert(_nadValue.XC2_XC3_Post_PL1_DB, typeof(string), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");
            sb.Append($"    <td");
            sb.Append($" class=\"right\"");
            sb.AppendFormat($">{plConverter.Convert(_nadValue.XC2_XC3_Post_PL1_DV, typeof(double), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");
            sb.AppendLine("\r\n\t\t</tr>");

            // Same row-pair layout, reading the XD_XS_XF fields.
            sb.Append("\t\t<tr>");
            sb.Append($"    <td rowspan=\"2\">XD, XS, XF</td>");

            sb.Append($"<td>w<sub>max</sub></td>");
            sb.Append($"    <td");
            sb.AppendFormat($">{boolConverter.Convert(_nadValue.XD_XS_XF_Pre_PL1_CB, typeof(string), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");
            sb.Append($"    <td");
            sb.Append($" class=\"right\"");
            sb.AppendFormat($">{mmConverter.Convert(_nadValue.XD_XS_XF_Pre_PL1_CV, typeof(double), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");
            sb.Append($"<td>w<sub>max</sub></td>");
            sb.Append($"    <td");
            sb.AppendFormat($">{boolConverter.Convert(_nadValue.XD_XS_XF_Post_PL1_CB, typeof(string), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");
            sb.Append($"    <td");
            sb.Append($" class=\"right\"");
            sb.AppendFormat($">{mmConverter.Convert(_nadValue.XD_XS_XF_Post_PL1_CV, typeof(double), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");
            sb.Append($"    <td rowspan=\"2\">w<sub>max</sub></td>");
            sb.Append($"    <td");
            sb.Append($" class=\"right\"");
            sb.Append($" rowspan=\"2\"");
            sb.AppendFormat($">{mmConverter.Convert(_nadValue.XD_XS_XF_Post_PL2_PL3, typeof(double), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");

            sb.AppendLine("\r\n\t\t</tr>");

            // Lower row of the XD, XS, XF pair, again six cells with PL-formatted DV values.
            sb.AppendLine("\r\n\t\t<tr>");
            sb.Append($"<td>{minus}</td>");
            sb.Append($"    <td");
            sb.AppendFormat($">{boolConverter.Convert(_nadValue.XD_XS_XF_Pre_PL1_DB, typeof(string), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");
            sb.Append($"    <td");
            sb.Append($" class=\"right\"");
            sb.AppendFormat($">{plConverter.Convert(_nadValue.XD_XS_XF_Pre_PL1_DV, typeof(double), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");
            sb.Append($"<td>{minus}</td>");
            sb.Append($"    <td");
            sb.AppendFormat($">{boolConverter.Convert(_nadValue.XD_XS_XF_Post_PL1_DB, typeof(string), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");
            sb.Append($"    <td");
            sb.Append($" class=\"right\"");
            sb.AppendFormat($">{plConverter.Convert(_nadValue.XD_XS_XF_Post_PL1_DV, typeof(double), null, Thread.CurrentThread.CurrentUICulture)}" + "</td>");
            sb.AppendLine("\r\n\t\t</tr>");


            sb.AppendLine("\t</tbody>");
            sb.AppendLine("</table>");

            // Returns the caption and both tables as one string; GetTableInTable passes it on
            // unchanged.
            return sb.ToString();
        }
    }
}

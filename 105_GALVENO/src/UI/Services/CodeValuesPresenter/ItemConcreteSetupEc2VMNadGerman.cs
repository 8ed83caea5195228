/*
 * Renders HTML fragments that show one national-annex setup value as a table nested inside the
 * setup listing, for a fixed set of concrete setup ids. IsItemTableInTable and GetTableInTable
 * apply the same guard: the item must be a NAD item and its SetupValueBase must be a
 * SetupValueBaseEc. Under that guard, the first method decides whether a nested table exists and
 * the second picks a private builder by id. Each builder casts NadValue.ValueObject to its own
 * setup-table type and returns an empty string when that object is null. Otherwise it writes table
 * markup into a StringBuilder, passing each number through a unit or coefficient converter with
 * the current UI culture. When the guard fails, both overrides defer to the base item.
 */
using CI.Common.UnitConverters;
using GALVENO.Services;
using GALVENO.Services.Setup;
using GALVENO.Services.Setup.Concrete.Ec2;
using GALVENO.UI.Common.Converters;
using PrideZa.Translation;
using System;
using System.Text;
using System.Threading;

namespace GALVENO.UI.Services.CodeValuesPresenter
{
    /// <summary>
    /// View model item representing one setup value for one unit for ec2 concrete analysis.
    /// </summary>
    public class ItemConcreteSetupEc2VMNadGerman : ItemConcreteSetupEc2VMNad
    {
        #region Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemConcreteSetupEc2VMNadGerman"/> class.
        /// </summary>
        public ItemConcreteSetupEc2VMNadGerman(SetupValueBaseEc setupValueBase,
            NadValueBase nadValue)
            : base(setupValueBase, nadValue)
        {
        }

        /// <summary>
        /// Returns name for nad E.g. "NCCI"
        /// </summary>
        internal override string GetNadName()
        {
            // Returns a constant, so every instance reports the same annex label whichever setup
            // id it wraps.
            return "DIN";
        }

        /// <summary>
        /// Returns the information whether the item represents table inside the table
        /// </summary>
        internal override bool IsItemTableInTable()
        {
            // Ids are tested only for NAD items whose base value is a SetupValueBaseEc; any other
            // item gets the base answer. Casting the numeric Id to the enum never throws, so an id
            // with no enum member lands in the base call.
            if (IsNad)
            {
                var setupValueBaseEc = SetupValueBase as SetupValueBaseEc;
                if (setupValueBaseEc != null)
                {
                    // Keep these thirteen ids identical to the ids GetTableInTable handles. Under
                    // the same guard, GetTableInTable throws for any id not listed there, so an id
                    // added here alone would report a nested table that cannot be built.
                    switch ((ConcSetupEc2.SetupValue)setupValueBaseEc.Id)
                    {
                        case ConcSetupEc2.SetupValue.SetupTable_NA_7_3_1_Wmax_Ec2_1_1:
                        case ConcSetupEc2.SetupValue.SetupTable_NA_7_3_1_WmaxDecomp_Ec2_1_1:
                        case ConcSetupEc2.SetupValue.TableJointParameters_DIN_1992_1_1:
                        case ConcSetupEc2.SetupValue.SetupTable_NA_7_103DE:
                        case ConcSetupEc2.SetupValue.SetupTable_NA_7_101DE_1992_2_Roadway:
                        case ConcSetupEc2.SetupValue.SetupTable_NA_7_102DE_1992_2_Railway:
                        case ConcSetupEc2.SetupValue.SetupTable_NA_WmaxShortTimeLoading_63ab9ih3i9:
                        case ConcSetupEc2.SetupValue.SetupTable_NA_WmaxDecompShortTimeLoading_63ab9ih3i9:
                        case ConcSetupEc2.SetupValue.SetupTable_NA_C18086AC_f917_488d_A7f3_F5e9cf1B983F:
                        case ConcSetupEc2.SetupValue.SetupTable_NA_49A9A4E0_5c25_4e5b_A338_2838743bC06F:
                        case ConcSetupEc2.SetupValue.CoeffNi_DIN_1992_1_1:
                        case ConcSetupEc2.SetupValue.DesignShearForceLimitDistance_Beam_Switch:
                        case ConcSetupEc2.SetupValue.DesignShearForceLimitDistance_TransverseLayer_Switch:
                            return true;
                    }
                }
            }

            // Reached for non-NAD items, for values that are not SetupValueBaseEc, and for ids
            // outside the list above.
            return base.IsItemTableInTable();
        }

        /// <summary>
        /// Returns string for nad.
        /// </summary>
        internal override string GetTableInTable()
        {
            // Uses the same guard as IsItemTableInTable, so the two methods agree on which items
            // take this path.
            if (IsNad)
            {
                var setupValueBaseEc = SetupValueBase as SetupValueBaseEc;
                if (setupValueBaseEc != null)
                {
                    // Several ids share one builder: the two Wmax ids, the two short-time-loading
                    // ids and the two remaining NA table ids each render through one method.
                    // Builders read only NadValue.ValueObject, so ids in a pair differ in output
                    // only by that object's contents.
                    switch ((ConcSetupEc2.SetupValue)setupValueBaseEc.Id)
                    {
                        case ConcSetupEc2.SetupValue.SetupTable_NA_7_3_1_WmaxDecomp_Ec2_1_1:
                        case ConcSetupEc2.SetupValue.SetupTable_NA_7_3_1_Wmax_Ec2_1_1:
                            return this.Table_NA_7_3_1_Wmax_Ec2_1_1();
                        case ConcSetupEc2.SetupValue.TableJointParameters_DIN_1992_1_1:
                            return this.TableJointParameters();
                        case ConcSetupEc2.SetupValue.CoeffNi_DIN_1992_1_1:
                            return this.TableCoeffNi();
                        case ConcSetupEc2.SetupValue.DesignShearForceLimitDistance_Beam_Switch:
                            return this.TableMaxShearReinfDistBeam();
                        case ConcSetupEc2.SetupValue.DesignShearForceLimitDistance_TransverseLayer_Switch:
                            return this.TableMaxShearReinfTransDist();
                        case ConcSetupEc2.SetupValue.SetupTable_NA_WmaxShortTimeLoading_63ab9ih3i9:
                        case ConcSetupEc2.SetupValue.SetupTable_NA_WmaxDecompShortTimeLoading_63ab9ih3i9:
                            return this.SetupTable_DIN_1992_1_1_63DE_Fatigue();
                        case ConcSetupEc2.SetupValue.SetupTable_NA_C18086AC_f917_488d_A7f3_F5e9cf1B983F:
                        case ConcSetupEc2.SetupValue.SetupTable_NA_49A9A4E0_5c25_4e5b_A338_2838743bC06F:
                            return this.SetupTable_DIN_1992_1_1_64DE_Fatigue();
                        case ConcSetupEc2.SetupValue.SetupTable_NA_7_101DE_1992_2_Roadway:
                            return this.SetupTable_W_max_1992_2_Roadway_DIN();
                        case ConcSetupEc2.SetupValue.SetupTable_NA_7_102DE_1992_2_Railway:
                            return this.SetupTable_W_max_1992_2_Railway_DIN();
                        case ConcSetupEc2.SetupValue.SetupTable_NA_7_103DE:
                            return this.SetupTableDIN_7_103DE();
                        default:
                            // Under the guard, an unmatched id throws here instead of falling back
                            // to the base, unlike IsItemTableInTable. Callers should ask
                            // IsItemTableInTable first.
                            throw new NotImplementedException("GetTableInTable");
                    }
                }
            }

            // Only items that fail the guard get the base table.
            return base.GetTableInTable();
        }

        /// <summary>
        /// Html code for table in table for NA upper limit boundaries.
        /// </summary>
        private string Table_NA_7_3_1_Wmax_Ec2_1_1()
        {
            // An explicit cast, so a non-null ValueObject of another type throws
            // InvalidCastException. A null ValueObject casts to null and yields an empty fragment.
            var setupTableW_max = (SetupTable_W_max_1992_DIN)NadValue.ValueObject;
            if (setupTableW_max == null)
            {
                return string.Empty;
            }

            var crackWidthConverter = new CrackWidthConverter();
            // Converting 1.0 to a string with the "htmlSign" parameter gives the converter's unit
            // label. It is used only in the caption paragraph, never appended to the table values
            // below.
            var mmSign = crackWidthConverter.Convert(1.0, typeof(string), "htmlSign", Thread.CurrentThread.CurrentUICulture).ToString();
            var plConverter = new PLConverter();
            var cmSign = plConverter.Convert(1.0, typeof(string), "htmlSign", Thread.CurrentThread.CurrentUICulture).ToString();
            var boolConverter = new BooleanToOnOffStringConverter();
            var sb = new StringBuilder();
            // The resource is a composite format string: {0} receives the CrackWidthConverter
            // label and {1} the PLConverter label. A placeholder index above {1} in a translation
            // would raise FormatException.
            sb.AppendFormat("<div>{0}</div>", string.Format(Resources.CodeValuesDictionary_NA_7_3_1_WmaxDecomp_Ec2_1_1, mmSign, cmSign));

            // Widths go through string.Format without a provider, so the thread's CurrentCulture
            // applies. With "{0:0.###}%", 100 becomes "100%" and 15.0 becomes "15%". Only whole
            // numbers are used here, so no decimal separator ever appears.
            double panelWidth = 100;
            sb.Append("<table");
            sb.Append(" class=\"Table_NA_7_3_1_Wmax_Ec2_1_1_DIN\"");
            sb.AppendFormat(" style=\"width: {0}\"", string.Format("{0:0.###}%", panelWidth));
            sb.AppendLine(">");

            // This header row sits directly in the table, ahead of the explicit tbody, so HTML
            // parsing places it in its own implicit body section.
            sb.AppendLine("		<tr>");

            // This first table holds the reinforced-member limits. The exposure-class header spans
            // one row, and the member header spans the two columns that follow.
            panelWidth = 15.0;
            sb.Append("			<th");
            sb.AppendFormat(" style=\"width: {0}\"", string.Format("{0:0.###}%", panelWidth));
            // The exposure-class header covers only the header row, because each body row emits
            // its own exposure label cell for that column.
            sb.Append(" rowspan=\"1\"");
            sb.AppendFormat("><div>{0}</div>", Resources.CodeValuesDictionary_ExposureClass);
            sb.AppendLine("</th>");

            // The 25% header spans two columns: the w_max caption cell and the value cell of each
            // body row.
            panelWidth = 25.0;
            sb.Append("			<th");
            sb.AppendFormat(" style=\"width: {0}\"", string.Format("{0:0.###}%", panelWidth));
            sb.Append(" colspan=\"2\"");
            sb.AppendFormat("><div>{0}</div>", Resources.CodeValuesDictionary_DIN_ReinforcedMembers);
            sb.AppendLine("</th>");

            sb.AppendLine("		</tr>");

            sb.AppendLine("	<tbody>");

            sb.Append("		<tr>");
            // These three row-label resources are reused for the second table, so both tables list
            // the exposure rows in the same order.
            sb.AppendFormat("<td><div>{0}</div></td>", Resources.CodeValuesDictionary_DIN_FirstRow);
            sb.Append("    <td>w<sub>max</sub></td>");
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            // Each value row has three cells: the row label, the w_max caption, and the converted
            // crack width. This matches the exposure column and the two colspan columns of the
            // header.
            sb.AppendFormat(">{0}</td>", crackWidthConverter.Convert(setupTableW_max.X0_AND_XC1_RC, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            // Each closing tag is written with a leading line break and AppendLine adds a trailing
            // one; whitespace between rows does not change how the table renders.
            sb.AppendLine("\r\n\t\t</tr>");

            sb.Append("		<tr>");
            sb.AppendFormat("<td><div>{0}</div></td>", Resources.CodeValuesDictionary_DIN_SecondRow);
            sb.Append("    <td>w<sub>max</sub></td>");
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", crackWidthConverter.Convert(setupTableW_max.XC2_TO_XC4_RC, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendLine("\r\n\t\t</tr>");

            sb.Append("		<tr>");
            sb.AppendFormat("<td><div>{0}</div></td>", Resources.CodeValuesDictionary_DIN_ThirdRow);
            sb.Append("    <td>w<sub>max</sub></td>");
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", crackWidthConverter.Convert(setupTableW_max.XS1_TO_XD3_RC, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendLine("\r\n\t\t</tr>");

            sb.AppendLine("	</tbody>");

            sb.AppendLine("</table>");

            // The second table has ten columns: the exposure column, then three columns each for
            // the post-tensioned, frequent and rare groups. Every body row below adds up to ten
            // once rowspans from earlier rows are counted.
            panelWidth = 100.0;
            sb.Append("<table");
            sb.Append(" class=\"Table_NA_7_3_1_Wmax_Ec2_1_1_DIN\"");
            sb.AppendFormat(" style=\"width: {0}\"", string.Format("{0:0.###}%", panelWidth));
            sb.AppendLine(">");

            #region Header
            sb.AppendLine("		<tr>");

            panelWidth = 15.0;
            sb.Append("			<th");
            sb.AppendFormat(" style=\"width: {0}\"", string.Format("{0:0.###}%", panelWidth));
            // rowspan 3 covers this row and the next two header rows, so those rows start from the
            // second column.
            sb.Append(" rowspan=\"3\"");
            sb.AppendFormat("><div>{0}</div>", Resources.CodeValuesDictionary_ExposureClass);
            sb.AppendLine("</th>");

            // The first header row closes with only the exposure cell, and the following rows
            // supply the nine remaining header columns.
            sb.AppendLine("		</tr>");

            sb.AppendLine("		<tr>");
            sb.Append("			<th");
            sb.Append(" colspan=\"3\"");
            sb.AppendFormat("><div>{0}</div>", Resources.CodeValuesDictionary_DIN_PosttensionedMembers);
            sb.AppendLine("</th>");

            sb.Append("			<th");
            sb.Append(" colspan=\"6\"");
            // colspan 6 sits over the frequent and rare headings of the next row (3 + 3), while
            // the post-tensioned heading's colspan 3 sits over the quasi-permanent heading.
            sb.AppendFormat("><div>{0}</div>", Resources.CodeValuesDictionary_DIN_PretensionedMembers);
            sb.AppendLine("</th>");
            sb.AppendLine("		</tr>");

            sb.AppendLine("		<tr>");
            sb.Append("			<th");
            sb.Append(" colspan=\"3\"");
            sb.AppendFormat("><div>{0}</div>", Resources.CodeValuesDictionary_DIN_QuasiPermanent);
            sb.AppendLine("</th>");

            sb.Append("			<th");
            sb.Append(" colspan=\"3\"");
            sb.AppendFormat("><div>{0}</div>", Resources.CodeValuesDictionary_DIN_Frequent);
            sb.AppendLine("</th>");

            sb.Append("			<th");
            sb.Append(" colspan=\"3\"");
            sb.AppendFormat("><div>{0}</div>", Resources.CodeValuesDictionary_DIN_Rare);
            sb.AppendLine("</th>");
            sb.AppendLine("		</tr>");
            #endregion //Header

            sb.AppendLine("	<tbody>");

            // First row trace: label (1), w_max caption spanning 2 plus value (3), the same again
            // for the frequent group (3), then a blank block (3), for 10 columns.
            sb.Append("		<tr>");
            sb.AppendFormat("<td><div>{0}</div></td>", Resources.CodeValuesDictionary_DIN_FirstRow);
            sb.Append("    <td colspan=\"2\">w<sub>max</sub></td>");
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", crackWidthConverter.Convert(setupTableW_max.X0_AND_XC1_POST, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("    <td colspan=\"2\">w<sub>max</sub></td>");
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", crackWidthConverter.Convert(setupTableW_max.X0_AND_XC1_FREQ_PRE, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            // The blank block spans three body rows and the three rare columns. The next two rows
            // therefore emit only the exposure and the first two groups.
            sb.Append("   <td rowspan=\"3\" colspan=\"3\">");
            sb.Append("</td>");
            sb.AppendLine("\r\n\t\t</tr>");

            // Text for the second cell of each follow-up row. The last follow-up row writes its
            // third such cell as a literal "d", so a new value here does not reach that cell.
            var deltaLabel = "d";
            sb.Append("		<tr>");
            // rowspan 2 lets this label also cover the follow-up row, which therefore starts with
            // the deltaLabel cell.
            sb.AppendFormat("<td rowspan=\"2\"><div>{0}</div></td>", Resources.CodeValuesDictionary_DIN_SecondRow);
            sb.Append("<td>w<sub>max</sub></td>");
            sb.Append("    <td");
            // In rows with a rowspan label, each group is caption, boolean cell, value. The
            // boolean goes through BooleanToOnOffStringConverter with a string target, and the
            // value is right-aligned.
            sb.AppendFormat(">{0}</td>", boolConverter.Convert(setupTableW_max.XC2_TO_XC4_POST_CB, typeof(string), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", crackWidthConverter.Convert(setupTableW_max.XC2_TO_XC4_POST_CV, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("<td>w<sub>max</sub></td>");
            sb.Append("    <td");
            sb.AppendFormat(">{0}</td>", boolConverter.Convert(setupTableW_max.XC2_TO_XC4_FREQ_PRE_CB, typeof(string), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", crackWidthConverter.Convert(setupTableW_max.XC2_TO_XC4_FREQ_PRE_CV, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendLine("\r\n\t\t</tr>");

            // The follow-up row has no label cell, because the label above spans into it. Its
            // numeric cells use PLConverter, not CrackWidthConverter, so they show in that
            // converter's unit.
            sb.AppendLine("\r\n\t\t<tr>");
            sb.AppendFormat("<td>{0}</td>", deltaLabel);
            sb.Append("    <td");
            sb.AppendFormat(">{0}</td>", boolConverter.Convert(setupTableW_max.XC2_TO_XC4_POST_DB, typeof(string), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", plConverter.Convert(setupTableW_max.XC2_TO_XC4_POST_DV, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendFormat("<td>{0}</td>", deltaLabel);
            sb.Append("    <td");
            sb.AppendFormat(">{0}</td>", boolConverter.Convert(setupTableW_max.XC2_TO_XC4_FREQ_PRE_DB, typeof(string), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", plConverter.Convert(setupTableW_max.XC2_TO_XC4_FREQ_PRE_DV, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendLine("\r\n\t\t</tr>");

            // The last label block fills all three groups, including the rare columns left blank
            // in the first three body rows. Its row therefore has 1 + 9 cells.
            sb.Append("		<tr>");
            sb.AppendFormat("<td rowspan=\"2\"><div>{0}</div></td>", Resources.CodeValuesDictionary_DIN_ThirdRow);
            sb.Append("<td>w<sub>max</sub></td>");
            sb.Append("    <td");
            sb.AppendFormat(">{0}</td>", boolConverter.Convert(setupTableW_max.XS1_TO_XD3_POST_CB, typeof(string), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", crackWidthConverter.Convert(setupTableW_max.XS1_TO_XD3_POST_CV, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("<td>w<sub>max</sub></td>");
            sb.Append("    <td");
            sb.AppendFormat(">{0}</td>", boolConverter.Convert(setupTableW_max.XS1_TO_XD3_FREQ_PRE_CB, typeof(string), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", crackWidthConverter.Convert(setupTableW_max.XS1_TO_XD3_FREQ_PRE_CV, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            // This third triple fills the columns under the rare heading.
            sb.Append("    <td>w<sub>max</sub></td>");
            sb.Append("    <td");
            sb.AppendFormat(">{0}</td>", boolConverter.Convert(setupTableW_max.XS1_TO_XD3_CHAR_PRE_CB, typeof(string), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", crackWidthConverter.Convert(setupTableW_max.XS1_TO_XD3_CHAR_PRE_CV, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendLine("\r\n\t\t</tr>");

            // The closing follow-up row has nine cells; the spanned label supplies the tenth
            // column.
            sb.AppendLine("\r\n\t\t<tr>");
            sb.AppendFormat("<td>{0}</td>", deltaLabel);
            sb.Append("    <td");
            sb.AppendFormat(">{0}</td>", boolConverter.Convert(setupTableW_max.XS1_TO_XD3_POST_DB, typeof(string), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", plConverter.Convert(setupTableW_max.XS1_TO_XD3_POST_DV, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendFormat("<td>{0}</td>", deltaLabel);
            sb.Append("    <td");
            sb.AppendFormat(">{0}</td>", boolConverter.Convert(setupTableW_max.XS1_TO_XD3_FREQ_PRE_DB, typeof(string), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", plConverter.Convert(setupTableW_max.XS1_TO_XD3_FREQ_PRE_DV, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            // Literal text, unlike the two deltaLabel cells before it in this row.
            sb.Append("    <td>d</td>");
            sb.Append("    <td");
            sb.AppendFormat(">{0}</td>", boolConverter.Convert(setupTableW_max.XS1_TO_XD3_CHAR_PRE_DB, typeof(string), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", plConverter.Convert(setupTableW_max.XS1_TO_XD3_CHAR_PRE_DV, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendLine("\r\n\t\t</tr>");

            sb.AppendLine("	</tbody>");
            sb.AppendLine("</table>");

            // The result is the caption paragraph followed by both tables in one string, with no
            // enclosing element.
            return sb.ToString();
        }

        /// <summary>
        /// Html code for Table of joint parameters in EC2
        /// </summary>
        private string TableJointParameters()
        {
            // The converter is created before the null check, so it is built even when an empty
            // string is returned.
            var cConvertor = new CoeffConverter();
            var nmmSign = cConvertor.Convert(1.0, typeof(string), "htmlSign", Thread.CurrentThread.CurrentUICulture).ToString();
            // An explicit cast: a ValueObject of another type throws, and null yields an empty
            // fragment.
            var setupValue = (SetupTableJointParametersDIN_1992_1_1)NadValue.ValueObject;
            if (setupValue == null)
            {
                return string.Empty;
            }

            var sb = new StringBuilder();
            double panelWidth = 100.0;
            sb.Append("<table");
            sb.Append(" class=\"TableJointParameters\"");
            sb.AppendFormat(" style=\"width: {0}\"", string.Format("{0:0.###}%", panelWidth));
            sb.AppendLine(">");

            sb.AppendLine("		<tr>");

            // Only the type column gets a width (30%); the c and μ columns share the rest as the
            // browser decides.
            panelWidth = 30.0;
            sb.Append("			<th");
            sb.AppendFormat(" style=\"width: {0}\"", string.Format("{0:0.###}%", panelWidth));
            sb.AppendFormat("><div>{0}</div>", Resources.CodeValuesDictionary_type);
            sb.AppendLine("</th>");

            sb.Append("			<th");
            sb.Append("><div>c</div>");
            sb.AppendLine("</th>");

            sb.Append("			<th");
            sb.Append("><div>μ</div>");
            sb.AppendLine("</th>");

            sb.AppendLine("		</tr>");


            sb.AppendLine("	<tbody>");

            // Four rows in a fixed order, each pairing C and Mi with the same index (1 to 4). Both
            // numbers pass through CoeffConverter, so c is shown as a plain coefficient with no
            // unit label.
            sb.Append("		<tr>");
            sb.AppendFormat("    <td>{0}</td>", Resources.CodeValuesDictionary_verySmooth);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", cConvertor.Convert(setupValue.C1, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", cConvertor.Convert(setupValue.Mi1, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendLine("\r\n\t\t</tr>");

            sb.Append("		<tr>");
            sb.AppendFormat("    <td>{0}</td>", Resources.CodeValuesDictionary_smooth);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", cConvertor.Convert(setupValue.C2, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", cConvertor.Convert(setupValue.Mi2, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendLine("\r\n\t\t</tr>");

            sb.Append("		<tr>");
            sb.AppendFormat("    <td>{0}</td>", Resources.CodeValuesDictionary_rough);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", cConvertor.Convert(setupValue.C3, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", cConvertor.Convert(setupValue.Mi3, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendLine("\r\n\t\t</tr>");

            sb.Append("		<tr>");
            sb.AppendFormat("    <td>{0}</td>", Resources.CodeValuesDictionary_indented);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", cConvertor.Convert(setupValue.C4, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", cConvertor.Convert(setupValue.Mi4, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendLine("\r\n\t\t</tr>");

            sb.AppendLine("	</tbody>");
            sb.AppendLine("</table>");

            return sb.ToString();
        }

        /// <summary>
        /// Html code for Table Coefficient νi in EC2
        /// </summary>
        private string TableCoeffNi()
        {
            // Same pattern as the joint table: converter first, then a cast that throws for a
            // wrong type and returns an empty fragment for null.
            var cConvertor = new CoeffConverter();
            var nmmSign = cConvertor.Convert(1.0, typeof(string), "htmlSign", Thread.CurrentThread.CurrentUICulture).ToString();
            // The cast needs the exact generic type with six double arguments; a Setup6Values with
            // any other type arguments is a different type and throws.
            var setupValue = (Setup6Values<double, double, double, double, double, double>)NadValue.ValueObject;
            if (setupValue == null)
            {
                return string.Empty;
            }

            var sb = new StringBuilder();
            double panelWidth = 100.0;
            sb.Append("<table");
            sb.Append(" class=\"TableCoeffNi\"");
            sb.AppendFormat(" style=\"width: {0}\"", string.Format("{0:0.###}%", panelWidth));
            sb.AppendLine(">");

            sb.AppendLine("		<tr>");

            // Two columns: the 30% type column and one ν column.
            panelWidth = 30.0;
            sb.Append("			<th");
            sb.AppendFormat(" style=\"width: {0}\"", string.Format("{0:0.###}%", panelWidth));
            sb.AppendFormat("><div>{0}</div>", Resources.CodeValuesDictionary_type);
            sb.AppendLine("</th>");

            sb.Append("			<th");
            sb.Append("><div>ν</div>");
            sb.AppendLine("</th>");

            sb.AppendLine("		</tr>");


            sb.AppendLine("	<tbody>");

            // Six rows map Value1 to Value6 in order onto the shear, torsion and four
            // joint-surface labels. Reordering rows here must keep that pairing.
            sb.Append("		<tr>");
            sb.AppendFormat("    <td>{0}</td>", Resources.CodeValuesDictionary_shear);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", cConvertor.Convert(setupValue.Value1, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendLine("\r\n\t\t</tr>");

            sb.Append("		<tr>");
            sb.AppendFormat("    <td>{0}</td>", Resources.CodeValuesDictionary_torsion);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", cConvertor.Convert(setupValue.Value2, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendLine("\r\n\t\t</tr>");

            sb.Append("		<tr>");
            sb.AppendFormat("    <td>{0}</td>", Resources.CodeValuesDictionary_verysmoothjoint);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", cConvertor.Convert(setupValue.Value3, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendLine("\r\n\t\t</tr>");

            sb.Append("		<tr>");
            sb.AppendFormat("    <td>{0}</td>", Resources.CodeValuesDictionary_smoothjoint);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", cConvertor.Convert(setupValue.Value4, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendLine("\r\n\t\t</tr>");

            sb.Append("		<tr>");
            sb.AppendFormat("    <td>{0}</td>", Resources.CodeValuesDictionary_roughjoint);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", cConvertor.Convert(setupValue.Value5, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendLine("\r\n\t\t</tr>");

            sb.Append("		<tr>");
            sb.AppendFormat("    <td>{0}</td>", Resources.CodeValuesDictionary_indentedjoint);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", cConvertor.Convert(setupValue.Value6, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendLine("\r\n\t\t</tr>");

            sb.AppendLine("	</tbody>");
            sb.AppendLine("</table>");

            return sb.ToString();
        }

        /// <summary>
        /// Builds a table with a shear-force range column and two columns under one shared heading.
        /// The UpTo50 and Over50 headings sit over those two columns. Each cell shows a converted
        /// factor followed by "h or" and a converted length, so both a factor and a value are
        /// needed per cell.
        /// </summary>
        private string TableMaxShearReinfDistBeam()
        {
            var cConvertor = new CoeffConverter();
            var plConvertor = new PLConverter();
            // Unit labels from both converters. In each cell the CoeffConverter label follows the
            // factor and the PLConverter label follows the length.
            var nmmSign = cConvertor.Convert(1.0, typeof(string), "htmlSign", Thread.CurrentThread.CurrentUICulture).ToString();
            var cmSign = plConvertor.Convert(1.0, typeof(string), "htmlSign", Thread.CurrentThread.CurrentUICulture).ToString();
            // An explicit cast: another type throws, and null returns an empty fragment.
            var setupValue = (SetupTable_MaxShearReinfDistEc2_DIN)NadValue.ValueObject;
            if (setupValue == null)
            {
                return string.Empty;
            }

            var sb = new StringBuilder();
            double panelWidth = 100.0;
            sb.Append("<table");
            sb.Append(" class=\"TableMaxShearReinfDistBeam\"");
            sb.AppendFormat(" style=\"width: {0}\"", string.Format("{0:0.###}%", panelWidth));
            sb.AppendLine(">");

            sb.AppendLine("		<tr>");

            panelWidth = 40.0;
            sb.Append("			<th");
            sb.AppendFormat(" style=\"width: {0}\"", string.Format("{0:0.###}%", panelWidth));
            // AppendFormat with an empty argument array writes the text unchanged. If braces are
            // ever added to such a string, they must be doubled or a FormatException follows.
            sb.AppendFormat(" rowspan=\"2\"", Array.Empty<object>());
            sb.AppendFormat("><div>{0}</div>", Resources.CodeValuesDictionary_DesignShearForce);
            sb.AppendLine("			</th>");

            sb.Append("			<th");
            sb.AppendFormat(" colspan=\"2\" ", Array.Empty<object>());
            sb.AppendFormat("><div>{0}</div>", Resources.CodeValuesDictionary_MaxShearReinfDistConcrete);
            sb.AppendLine("			</th>");

            sb.AppendLine("		</tr>");

            // The second header row fills only the two columns under the colspan-2 heading,
            // because the rowspan-2 heading still occupies the first column.
            sb.AppendLine("		<tr>");

            sb.Append("			<th");
            sb.AppendFormat("><div>{0}</div>", Resources.CodeValuesDictionary_UpTo50);
            sb.AppendLine("			</th>");

            sb.Append("			<th");
            sb.AppendFormat("><div>{0}</div>", Resources.CodeValuesDictionary_Over50);
            sb.AppendLine("			</th>");

            sb.AppendLine("		</tr>");

            sb.AppendLine("	<tbody>");

            sb.Append("		<tr>");
            // These range labels are fixed text with a comma decimal, so they do not follow the UI
            // culture. "<" and ">" must stay escaped as &lt; and &gt; because the text is written
            // raw into HTML.
            sb.AppendFormat("    <td>{0}</td>", "VEd ≤ 0,3VRd,max");
            sb.Append("    <td");
            sb.Append(" class=\"center\" ");
            // Cell shape: factor, its label, "h or ", length, its label. If the converters return
            // "0.75" and "30", the cell reads 0.75, the coefficient label, "h or 30", then the
            // length label. The left column uses Factor1/Value1 and the right column
            // Factor4/Value4.
            sb.AppendFormat(">{0}{1}h or {2}{3}</td>", cConvertor.Convert(setupValue.Factor1, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString(), nmmSign, plConvertor.Convert(setupValue.Value1, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString(), cmSign);
            sb.Append("    <td");
            sb.Append(" class=\"center\" ");
            sb.AppendFormat(">{0}{1}h or {2}{3}</td>", cConvertor.Convert(setupValue.Factor4, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString(), nmmSign, plConvertor.Convert(setupValue.Value4, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString(), cmSign);
            sb.AppendLine("\r\n\t\t</tr>");

            sb.Append("		<tr>");
            // Middle range: left column Factor2/Value2, right column Factor5/Value5. The "<" in
            // the label is written as &lt; so it is not read as markup.
            sb.AppendFormat("    <td>{0}</td>", "0,3VRd,max &lt; VEd ≤ 0,6VRd,max");
            sb.Append("    <td");
            sb.Append(" class=\"center\" ");
            sb.AppendFormat(">{0}{1}h or {2}{3}</td>", cConvertor.Convert(setupValue.Factor2, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString(), nmmSign, plConvertor.Convert(setupValue.Value2, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString(), cmSign);
            sb.Append("    <td");
            sb.Append(" class=\"center\" ");
            sb.AppendFormat(">{0}{1}h or {2}{3}</td>", cConvertor.Convert(setupValue.Factor5, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString(), nmmSign, plConvertor.Convert(setupValue.Value5, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString(), cmSign);
            sb.AppendLine("\r\n\t\t</tr>");

            sb.Append("		<tr>");
            // Only ranges above 0,6VRd,max fall here, and one cell spans both columns.
            sb.AppendFormat("    <td>{0}</td>", "VEd &gt; 0,6VRd,max");
            sb.Append("    <td ");
            sb.Append(" colspan=\"2\" ");
            sb.Append(" class=\"center\" ");

            // Factor3/Value3 is the single setting shown for both columns, so this table has five
            // factor/value pairs in all.
            sb.AppendFormat(">{0}{1}h or {2}{3}</td>", cConvertor.Convert(setupValue.Factor3, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString(), nmmSign, plConvertor.Convert(setupValue.Value3, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString(), cmSign);
            sb.AppendLine("\r\n\t\t</tr>");

            sb.AppendLine("	</tbody>");
            sb.AppendLine("</table>");

            return sb.ToString();
        }

        /// <summary>
        /// Same header and cell format as the beam table, but with two ranges and no merged row.
        /// Numbering runs down the columns: the left column uses pairs 1 and 2, the right column
        /// pairs 3 and 4, not the across-row order of the beam table.
        /// </summary>
        private string TableMaxShearReinfTransDist()
        {
            var cConvertor = new CoeffConverter();
            var plConvertor = new PLConverter();
            var nmmSign = cConvertor.Convert(1.0, typeof(string), "htmlSign", Thread.CurrentThread.CurrentUICulture).ToString();
            var cmSign = plConvertor.Convert(1.0, typeof(string), "htmlSign", Thread.CurrentThread.CurrentUICulture).ToString();
            // An explicit cast: another type throws, and null returns an empty fragment.
            var setupValue = (SetupTable_MaxShearReinfTransDistEc2_DIN)NadValue.ValueObject;
            if (setupValue == null)
            {
                return string.Empty;
            }

            var sb = new StringBuilder();
            double panelWidth = 100.0;
            sb.Append("<table");
            sb.Append(" class=\"TableMaxShearReinfTransDist\"");
            sb.AppendFormat(" style=\"width: {0}\"", string.Format("{0:0.###}%", panelWidth));
            sb.AppendLine(">");

            sb.AppendLine("		<tr>");

            panelWidth = 40.0;
            sb.Append("			<th");
            sb.AppendFormat(" style=\"width: {0}\"", string.Format("{0:0.###}%", panelWidth));
            sb.AppendFormat(" rowspan=\"2\"", Array.Empty<object>());
            sb.AppendFormat("><div>{0}</div>", Resources.CodeValuesDictionary_DesignShearForce);
            sb.AppendLine("			</th>");

            sb.Append("			<th");
            sb.AppendFormat(" colspan=\"2\" ", Array.Empty<object>());
            sb.AppendFormat("><div>{0}</div>", Resources.CodeValuesDictionary_MaxShearReinfDistConcrete);
            sb.AppendLine("			</th>");

            sb.AppendLine("		</tr>");

            sb.AppendLine("		<tr>");

            sb.Append("			<th");
            sb.AppendFormat("><div>{0}</div>", Resources.CodeValuesDictionary_UpTo50);
            sb.AppendLine("			</th>");

            sb.Append("			<th");
            sb.AppendFormat("><div>{0}</div>", Resources.CodeValuesDictionary_Over50);
            sb.AppendLine("			</th>");

            sb.AppendLine("		</tr>");

            sb.AppendLine("	<tbody>");

            sb.Append("		<tr>");
            sb.AppendFormat("    <td>{0}</td>", "VEd ≤ 0,3VRd,max");
            sb.Append("    <td");
            sb.Append(" class=\"center\" ");
            sb.AppendFormat(">{0}{1}h or {2}{3}</td>", cConvertor.Convert(setupValue.Factor1, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString(), nmmSign, plConvertor.Convert(setupValue.Value1, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString(), cmSign);
            sb.Append("    <td");
            sb.Append(" class=\"center\" ");
            // Right column of the first range uses pair 3, not pair 2.
            sb.AppendFormat(">{0}{1}h or {2}{3}</td>", cConvertor.Convert(setupValue.Factor3, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString(), nmmSign, plConvertor.Convert(setupValue.Value3, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString(), cmSign);
            sb.AppendLine("\r\n\t\t</tr>");

            sb.Append("		<tr>");
            // This one range covers everything above 0,3VRd,max, with pair 2 on the left and pair
            // 4 on the right.
            sb.AppendFormat("    <td>{0}</td>", "VEd &gt; 0,3VRd,max");
            sb.Append("    <td");
            sb.Append(" class=\"center\" ");
            sb.AppendFormat(">{0}{1}h or {2}{3}</td>", cConvertor.Convert(setupValue.Factor2, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString(), nmmSign, plConvertor.Convert(setupValue.Value2, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString(), cmSign);
            sb.Append("    <td");
            sb.Append(" class=\"center\" ");

            sb.AppendFormat(">{0}{1}h or {2}{3}</td>", cConvertor.Convert(setupValue.Factor4, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString(), nmmSign, plConvertor.Convert(setupValue.Value4, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString(), cmSign);
            sb.AppendLine("\r\n\t\t</tr>");

            sb.AppendLine("	</tbody>");
            sb.AppendLine("</table>");

            return sb.ToString();
        }

        /// <summary>
        /// Builds two rows of six plain td cells with no th header and no width styles. The first
        /// row holds six resource texts, and the second holds a label followed by five
        /// StressConverter values.
        /// </summary>
        private string SetupTableDIN_7_103DE()
        {
            // An explicit cast: another type throws, and null returns an empty fragment.
            var setup = (SetupTableDIN_7_103DE)NadValue.ValueObject;

            if (setup == null)
                return string.Empty;

            var stressConv = new StressConverter();

            var ret = new StringBuilder();
            ret.AppendLine("<table class=\"SetupTableDIN_7_103DE\">");

            ret.Append("<tr>");
            ret.Append("<td>");
            ret.AppendFormat("{0}", Properties.SetupTableDIN_7_103DE.Text0001);
            ret.Append("</td>");
            ret.Append("<td>");
            ret.AppendFormat("{0}", Properties.SetupTableDIN_7_103DE.Text0002);
            ret.Append("</td>");
            ret.Append("<td> ");
            ret.AppendFormat("{0}", Properties.SetupTableDIN_7_103DE.Text0003);
            ret.Append("</td>");
            ret.Append("<td> ");
            ret.AppendFormat("{0}", Properties.SetupTableDIN_7_103DE.Text0004);
            ret.Append("</td>");
            ret.Append("<td> ");
            ret.AppendFormat("{0}", Properties.SetupTableDIN_7_103DE.Text0005);
            ret.Append("</td>");
            ret.Append("<td> ");
            ret.AppendFormat("{0}", Properties.SetupTableDIN_7_103DE.Text0006);
            ret.Append("</td>");
            ret.Append("</tr>");

            ret.Append("<tr>");
            ret.Append("<td> ");
            ret.AppendFormat("{0}", Properties.SetupTableDIN_7_103DE.Text0007);
            ret.Append("</td>");
            ret.Append("<td> ");
            // The five values appear in the order written here, which must match the order of
            // header texts Text0002 to Text0006 above them.
            ret.AppendFormat("{0}", stressConv.Convert(setup.ValueC30_37, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            ret.Append("</td>");
            ret.Append("<td> ");
            ret.AppendFormat("{0}", stressConv.Convert(setup.ValueC35_45, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            ret.Append("</td>");
            ret.Append("<td> ");
            ret.AppendFormat("{0}", stressConv.Convert(setup.ValueC40_50, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            ret.Append("</td>");
            ret.Append("<td> ");
            ret.AppendFormat("{0}", stressConv.Convert(setup.ValueC45_55, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            ret.Append("</td>");
            ret.Append("<td> ");
            ret.AppendFormat("{0}", stressConv.Convert(setup.ValueC40_60, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            ret.Append("</td>");
            ret.Append("</tr>");

            ret.Append("</table>");
            return ret.ToString();
        }

        /// <summary>
        /// Builds a five-column table: two rowspan-2 label columns, a colspan-2 group over k1 and
        /// k2, and a rowspan-2 Δσ column. Two data rows follow, one for the fields ending in 0 and
        /// one for those ending in 1.
        /// </summary>
        private string SetupTable_DIN_1992_1_1_63DE_Fatigue()
        {
            // An explicit cast: another type throws, and null returns an empty fragment.
            var sc = (SetupTable_DIN_1992_1_1_63DE_Fatigue)NadValue.ValueObject;
            if (sc == null)
                 return string.Empty;

            // A StressConverter unit label, shown under the Δσ heading only; the values below do
            // not repeat it.
            var convNmm2 = new StressConverter().Convert(1.0, typeof(string), "htmlSign", Thread.CurrentThread.CurrentUICulture).ToString();

            var ret = new StringBuilder();
            ret.AppendLine("<table class=\"NA_TableFatigue63N\">");

            ret.Append("<tr>");
            ret.Append("<td rowspan=\"2\"><b>");
            ret.AppendFormat("{0}", Properties.SetupTable_DIN_1992_1_1_63DE_Fatigue.Text0001);
            ret.Append("</b></td>");
            ret.Append("<td rowspan=\"2\" ><b>");
            ret.AppendFormat("{0}", Properties.SetupTable_DIN_1992_1_1_63DE_Fatigue.Text0002);
            ret.Append("</b></td>");
            ret.Append("<td colspan=\"2\"><b>");
            ret.AppendFormat("{0}", Properties.SetupTable_DIN_1992_1_1_63DE_Fatigue.Text0003);
            ret.Append("</b></td>");
            ret.Append("<td rowspan=\"2\" > ");
            ret.AppendFormat("Δσ<sub>Rsk</sub>");
            // Both the resource text and the unit label come after the Δσ caption in the same
            // header cell.
            ret.AppendFormat("{0}<br>{1}</br>", Properties.SetupTable_DIN_1992_1_1_63DE_Fatigue.Text0004, convNmm2);
            ret.Append("</td>");
            ret.Append("</tr>");

            // These two cells fill the colspan-2 group above, because the other three header cells
            // span both rows.
            ret.Append("<tr>");
            ret.Append("<td> ");
            ret.Append("k<sub>1</sub>");
            ret.Append("</td>");
            ret.Append("<td> ");
            ret.Append("k<sub>2</sub>");
            ret.Append("</td>");
            ret.Append("</tr>");

            ret.Append("<tr>");
            ret.Append("<td> ");
            ret.AppendFormat("{0}", Properties.SetupTable_DIN_1992_1_1_63DE_Fatigue.Text0007);
            ret.Append("</td>");
            ret.Append("<td> ");
            // Only the exponent and stress values pass through converters. K10 and K20 go straight
            // into AppendFormat, which formats them with the thread's CurrentCulture and default
            // precision rather than CurrentUICulture.
            ret.AppendFormat("{0}", new CoeffConverter().Convert(sc.Exp0, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            ret.Append("</td>");
            ret.Append("<td> ");
            ret.AppendFormat("{0}", sc.K10);
            ret.Append("</td>");
            ret.Append("<td> ");
            ret.AppendFormat("{0}", sc.K20);
            ret.Append("</td>");
            ret.Append("<td> ");
            ret.AppendFormat("{0}", new StressConverter().Convert(sc.SigmaRsk0, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            ret.Append("</td>");
            ret.Append("</tr>");

            // The second data row has the same five cells, reading the fields ending in 1.
            ret.Append("<tr>");
            ret.Append("<td> ");
            ret.AppendFormat("{0}", Properties.SetupTable_DIN_1992_1_1_63DE_Fatigue.Text0008);
            ret.Append("</td>");
            ret.Append("<td> ");
            ret.AppendFormat("{0}", new CoeffConverter().Convert(sc.Exp1, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            ret.Append("</td>");
            ret.Append("<td> ");
            ret.AppendFormat("{0}", sc.K11);
            ret.Append("</td>");
            ret.Append("<td> ");
            ret.AppendFormat("{0}", sc.K21);
            ret.Append("</td>");
            ret.Append("<td> ");
            ret.AppendFormat("{0}", new StressConverter().Convert(sc.SigmaRsk1, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            ret.Append("</td>");
            ret.Append("</tr>");

            ret.Append("</table>");

            return ret.ToString();
        }


        /// <summary>
        /// Builds a seven-column table. The header gives two columns to a colspan-2 label, one to a
        /// rowspan-2 label, two to k1 and k2, and two to the Δσ group. Rows follow for index 0, a
        /// spanning subheading, then indices 1 to 3, each with two stress columns (Cat1, Cat2).
        /// </summary>
        private string SetupTable_DIN_1992_1_1_64DE_Fatigue()
        {
            // An explicit cast: another type throws, and null returns an empty fragment.
            var sc = (SetupTable_DIN_1992_1_1_64DE_Fatigue)NadValue.ValueObject;
            if (sc == null)
                return string.Empty;

            var convNmm2 = new StressConverter().Convert(1.0, typeof(string), "htmlSign", Thread.CurrentThread.CurrentUICulture).ToString();

            var ret = new StringBuilder();
            ret.AppendLine("<table class=\"NA_TableFatigue64N\">");
            ret.AppendFormat("<tr>", Array.Empty<object>());


            ret.Append("<td colspan=\"2\" rowspan=\"2\" ><b>");
            ret.AppendFormat("{0}", Properties.SetupTable_DIN_1992_1_1_64DE_Fatigue.Text0001);
            ret.Append("</b></td>");
            ret.Append("<td rowspan=\"2\"><b>");
            ret.AppendFormat("{0}", Properties.SetupTable_DIN_1992_1_1_64DE_Fatigue.Text0002);
            ret.Append("</b></td>");
            ret.Append("<td colspan=\"2\"><b>");
            ret.AppendFormat("{0}", Properties.SetupTable_DIN_1992_1_1_64DE_Fatigue.Text0003);
            ret.Append("</b></td>");
            ret.Append("<td colspan=\"2\" >");
            ret.AppendFormat("Δσ<sub>Rsk</sub>");
            // Takes the Δσ caption from the 63DE resource set, so both fatigue tables show the
            // same caption text.
            ret.AppendFormat("{0}<br>{1}</br>", Properties.SetupTable_DIN_1992_1_1_63DE_Fatigue.Text0004, convNmm2);
            ret.Append("</td>");


            ret.Append("</td>");
            ret.Append("</tr>");

            //new line
            ret.Append("<tr>");
            ret.Append("<td> ");
            ret.Append("k<sub>1</sub>");
            ret.Append("</td>");
            ret.Append("<td> ");
            ret.Append("k<sub>2</sub>");
            ret.Append("</td>");

            ret.Append("<td><b>");
            ret.AppendFormat("{0}", Properties.SetupTable_DIN_1992_1_1_64DE_Fatigue.Text0007);
            ret.Append("</b></td>");
            ret.Append("<td><b>");
            ret.AppendFormat("{0}", Properties.SetupTable_DIN_1992_1_1_64DE_Fatigue.Text0008);
            ret.Append("</b></td>");

            ret.Append("</tr>");
            //new line
            ret.Append("<tr>");
            // The index 0 row puts its label across the first two columns, then exponent, K10, K20
            // and both stress categories, for 7 cells.
            ret.Append("<td colspan=\"2\" >");
            ret.AppendFormat("{0}", Properties.SetupTable_DIN_1992_1_1_64DE_Fatigue.Text0009);
            ret.Append("</td>");

            ret.Append("<td> ");
            ret.AppendFormat("{0}", new CoeffConverter().Convert(sc.Exp0, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            ret.Append("</td>");
            ret.Append("<td> ");
            ret.AppendFormat("{0}", sc.K10);
            ret.Append("</td>");
            ret.Append("<td> ");
            ret.AppendFormat("{0}", sc.K20);
            ret.Append("</td>");
            ret.Append("<td> ");
            ret.AppendFormat("{0}", new StressConverter().Convert(sc.SigmaRsk0Cat1, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            ret.Append("</td>");
            ret.Append("<td> ");
            ret.AppendFormat("{0}", new StressConverter().Convert(sc.SigmaRsk0Cat2, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            ret.Append("</td>");
            ret.Append("</tr>");
            //new line
            ret.Append("<tr>");
            // Subheading row: the label spans two columns and an empty cell spans the other five,
            // keeping the count at seven.
            ret.Append("<td colspan=\"2\" > ");
            ret.AppendFormat("{0}", Properties.SetupTable_DIN_1992_1_1_64DE_Fatigue.Text0010);
            ret.Append("</td>");
            ret.Append("<td colspan=\"5\" > ");
            ret.Append("</td>");
            ret.Append("</tr>");

            // new table data line
            ret.Append("<tr>");
            ret.Append("<td >");
            ret.AppendFormat("{0}", Properties.SetupTable_DIN_1992_1_1_64DE_Fatigue.Text0011);
            ret.Append("</td>");
            ret.Append("<td>");
            ret.AppendFormat("{0}", Properties.SetupTable_DIN_1992_1_1_64DE_Fatigue.Text0012);
            ret.Append("</td>");
            ret.Append("<td> ");
            // Same cell order as the index 0 row: exponent through CoeffConverter, K values
            // unconverted, then Cat1 and Cat2 through StressConverter.
            ret.AppendFormat("{0}", new CoeffConverter().Convert(sc.Exp1, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            ret.Append("</td>");
            ret.Append("<td> ");
            ret.AppendFormat("{0}", sc.K11);
            ret.Append("</td>");
            ret.Append("<td> ");
            ret.AppendFormat("{0}", sc.K21);
            ret.Append("</td>");
            ret.Append("<td> ");
            ret.AppendFormat("{0}", new StressConverter().Convert(sc.SigmaRsk1Cat1, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            ret.Append("</td>");
            ret.Append("<td> ");
            ret.AppendFormat("{0}", new StressConverter().Convert(sc.SigmaRsk1Cat2, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            ret.Append("</td>");
            ret.Append("</tr>");
            //new line
            ret.Append("<tr>");
            ret.Append("<td> ");
            ret.AppendFormat("{0}", Properties.SetupTable_DIN_1992_1_1_64DE_Fatigue.Text0011);
            ret.Append("</td>");
            ret.Append("<td> ");
            ret.AppendFormat("{0}", Properties.SetupTable_DIN_1992_1_1_64DE_Fatigue.Text0013);
            ret.Append("</td>");
            ret.Append("<td> ");
            // Index 2 row.
            ret.AppendFormat("{0}", new CoeffConverter().Convert(sc.Exp2, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            ret.Append("</td>");
            ret.Append("<td> ");
            ret.AppendFormat("{0}", sc.K12);
            ret.Append("</td>");
            ret.Append("<td> ");
            ret.AppendFormat("{0}", sc.K22);
            ret.Append("</td>");
            ret.Append("<td> ");
            ret.AppendFormat("{0}", new StressConverter().Convert(sc.SigmaRsk2Cat1, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            ret.Append("</td>");
            ret.Append("<td> ");
            ret.AppendFormat("{0}", new StressConverter().Convert(sc.SigmaRsk2Cat2, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            ret.Append("</td>");
            ret.Append("</tr>");
            //new line
            ret.Append("<tr>");
            ret.Append("<td> ");
            ret.AppendFormat("{0}", Properties.SetupTable_DIN_1992_1_1_64DE_Fatigue.Text0011);
            ret.Append("</td>");
            ret.Append("<td> ");
            ret.AppendFormat("{0}", Properties.SetupTable_DIN_1992_1_1_64DE_Fatigue.Text0014);
            ret.Append("</td>");
            ret.Append("<td> ");

            // Index 3 row, the last data row of the table.
            ret.AppendFormat("{0}", new CoeffConverter().Convert(sc.Exp3, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());


            ret.Append("</td>");
            ret.Append("<td> ");
            ret.AppendFormat("{0}", sc.K13);
            ret.Append("</td>");
            ret.Append("<td> ");
            ret.AppendFormat("{0}", sc.K23);
            ret.Append("</td>");
            ret.Append("<td> ");
            ret.AppendFormat("{0}", new StressConverter().Convert(sc.SigmaRsk3Cat1, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            ret.Append("</td>");
            ret.Append("<td> ");
            ret.AppendFormat("{0}", new StressConverter().Convert(sc.SigmaRsk3Cat2, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            ret.Append("</td>");
            ret.Append("</tr>");


            ret.Append("</table>");
            return ret.ToString();
        }


        /// <summary>
        /// Builds a six-column table. A title row is followed by two blocks, each with a rowspan-2
        /// heading, a grouping row (3 + 2), a caption row and value rows. Only the last cell of
        /// each value row, plus one coefficient, comes from the setup object; every other cell is
        /// resource text.
        /// </summary>
        private string SetupTable_W_max_1992_2_Railway_DIN()
        {
            // An explicit cast: another type throws, and null returns an empty fragment.
            var setup = (SetupTable_W_max_1992_2_Railway_DIN)NadValue.ValueObject;

            if (setup == null)
                return string.Empty;

            var ret = new StringBuilder();
            ret.AppendLine("<table class=\"NA_Table7_102DE_1992_2\">");

            // AppendFormat with no placeholders and an empty array has the same effect as Append.
            ret.AppendFormat("<tr>", Array.Empty<object>());
            ret.Append("<td ");
            ret.Append("> ");
            ret.Append("<b>");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Railway_DIN.Text0001);
            ret.Append("</b>");
            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("colspan=\"5\" ");
            ret.Append("> ");
            ret.Append("<b>");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Railway_DIN.Text0002);
            ret.Append("</b>");
            ret.Append("</td>");
            ret.Append("</tr>");

            // The heading spans this grouping row and the caption row after it. The caption row
            // therefore writes five cells that fill columns two to six.
            ret.AppendFormat("<tr>", Array.Empty<object>());
            ret.Append("<td ");
            ret.Append("rowspan=\"2\" ");
            ret.Append("> ");
            ret.Append("<b>");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Railway_DIN.Text0003);
            ret.Append("</b>");
            ret.Append("</td>");

            ret.Append("<td ");
            ret.Append("colspan=\"3\" ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Railway_DIN.Text0004);
            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("colspan=\"2\" ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Railway_DIN.Text0005);
            ret.Append("</td>");
            ret.Append("</tr>");

            // Caption row: 1 + 2 + 1 + 1 cells plus the spanned heading make six.
            ret.AppendFormat("<tr>", Array.Empty<object>());
            ret.Append("<td ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Railway_DIN.Text0006);
            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("colspan=\"2\" ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Railway_DIN.Text0007);


            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Railway_DIN.Text0006);
            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Railway_DIN.Text0008);

            ret.Append("</td>");
            ret.Append("</tr>");

            // new line
            ret.AppendFormat("<tr>", Array.Empty<object>());
            ret.Append("<td ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Railway_DIN.Text0009);

            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Railway_DIN.Text0010);

            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("colspan=\"2\" ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Railway_DIN.Text0010);

            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Railway_DIN.Text0011);


            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("> ");
            ret.AppendFormat("{0}", new CrackWidthConverter().Convert(setup.ValueE05, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            ret.Append("</td>");
            ret.Append("</tr>");

            // new line
            ret.AppendFormat("<tr>", Array.Empty<object>());
            ret.Append("<td ");
            ret.Append("rowspan=\"2\" ");
            ret.Append("> ");
            ret.Append("<b>");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Railway_DIN.Text0018);
            ret.Append("</b>");
            ret.Append("</td>");

            ret.Append("<td ");
            ret.Append("colspan=\"3\" ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Railway_DIN.Text0004);


            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("colspan=\"2\" ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Railway_DIN.Text0005);

            ret.Append("</td>");
            ret.Append("</tr>");

            // new line
            ret.AppendFormat("<tr>", Array.Empty<object>());
            ret.Append("<td ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Railway_DIN.Text0006);

            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("colspan=\"2\" ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Railway_DIN.Text0007);


            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Railway_DIN.Text0006);

            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Railway_DIN.Text0008);

            ret.Append("</td>");
            ret.Append("</tr>");

            // new line
            ret.AppendFormat("<tr>", Array.Empty<object>());
            ret.Append("<td ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Railway_DIN.Text0019);

            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Railway_DIN.Text0014);

            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("colspan=\"2\" ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Railway_DIN.Text0015);

            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Railway_DIN.Text0011);


            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("> ");
            ret.AppendFormat("{0}", new CrackWidthConverter().Convert(setup.ValueE15, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            ret.Append("</td>");
            ret.Append("</tr>");

            // new line
            ret.AppendFormat("<tr>", Array.Empty<object>());
            ret.Append("<td ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Railway_DIN.Text0020);

            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Railway_DIN.Text0014);

            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("> ");
            ret.AppendFormat("{0}", new CoeffConverter().Convert(setup.ValueC16, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());

            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Railway_DIN.Text0017);

            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Railway_DIN.Text0011);

            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("> ");
            // The last setup-derived cell; the table ends after this row.
            ret.AppendFormat("{0}", new CrackWidthConverter().Convert(setup.ValueE16, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            ret.Append("</td>");
            ret.Append("</tr>");
            ret.Append("</table>");
            return ret.ToString();
        }


        /// <summary>
        /// Same six-column layout as the railway table. Here the second block has three value rows
        /// (ValueE16, ValueE17, ValueE18), and the last one splits its colspan-2 cell into ValueC18
        /// and a resource text.
        /// </summary>
        private string SetupTable_W_max_1992_2_Roadway_DIN()
        {
            // An explicit cast: another type throws, and null returns an empty fragment.
            var setup = (SetupTable_W_max_1992_2_Roadway_DIN)NadValue.ValueObject;

            if (setup == null)
                return string.Empty;

            var ret = new StringBuilder();
            ret.AppendLine("<table class=\"NA_Table7_101DE_1992_2\">");

            ret.AppendFormat("<tr>", Array.Empty<object>());
            ret.Append("<td ");
            ret.Append(" > ");
            ret.Append("<b>");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Roadway_DIN.Text0001);
            ret.Append("</b>");
            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("colspan=\"5\" ");
            ret.Append("> ");
            ret.Append("<b>");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Roadway_DIN.Text0002);
            ret.Append("</b>");
            ret.Append("</td>");
            ret.Append("</tr>");

            ret.AppendFormat("<tr>", Array.Empty<object>());
            ret.Append("<td ");
            ret.Append("rowspan=\"2\" ");
            ret.Append("> ");
            ret.Append("<b>");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Roadway_DIN.Text0003);
            ret.Append("</b>");
            ret.Append("</td>");

            ret.Append("<td ");
            ret.Append("colspan=\"3\" ");
            ret.Append("> ");
            {
                ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Roadway_DIN.Text0004);
            }
            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("colspan=\"2\" ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Roadway_DIN.Text0005);
            ret.Append("</td>");
            ret.Append("</tr>");

            // Caption row under the rowspan-2 heading; five written cells make six columns.
            ret.AppendFormat("<tr>", Array.Empty<object>());
            ret.Append("<td ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Roadway_DIN.Text0006);
            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("colspan=\"2\" ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Roadway_DIN.Text0007);


            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Roadway_DIN.Text0006);
            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Roadway_DIN.Text0008);

            ret.Append("</td>");
            ret.Append("</tr>");

            // new line
            ret.AppendFormat("<tr>", Array.Empty<object>());
            ret.Append("<td ");
            ret.Append(" > ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Roadway_DIN.Text0009);

            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Roadway_DIN.Text0010);

            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("colspan=\"2\" ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Roadway_DIN.Text0010);

            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Roadway_DIN.Text0011);


            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("> ");
            ret.AppendFormat("{0}", new CrackWidthConverter().Convert(setup.ValueE05, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            ret.Append("</td>");
            ret.Append("</tr>");

            // new line
            ret.AppendFormat("<tr>", Array.Empty<object>());
            ret.Append("<td ");
            ret.Append("rowspan=\"2\" ");
            ret.Append("> ");
            ret.Append("<b>");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Roadway_DIN.Text0019);
            ret.Append("</b>");
            ret.Append("</td>");

            ret.Append("<td ");
            ret.Append("colspan=\"3\" ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Roadway_DIN.Text0004);


            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("colspan=\"2\" ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Roadway_DIN.Text0005);

            ret.Append("</td>");
            ret.Append("</tr>");

            // new line
            ret.AppendFormat("<tr>", Array.Empty<object>());
            ret.Append("<td ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Roadway_DIN.Text0006);

            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("colspan=\"2\" ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Roadway_DIN.Text0007);


            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Roadway_DIN.Text0006);

            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Roadway_DIN.Text0008);

            ret.Append("</td>");
            ret.Append("</tr>");

            // new line
            ret.AppendFormat("<tr>", Array.Empty<object>());
            ret.Append("<td ");
            ret.Append(" > ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Roadway_DIN.Text0020);

            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Roadway_DIN.Text0015);

            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("colspan=\"2\" ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Roadway_DIN.Text0016);

            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Roadway_DIN.Text0011);


            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("> ");
            ret.AppendFormat("{0}", new CrackWidthConverter().Convert(setup.ValueE16, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            ret.Append("</td>");
            ret.Append("</tr>");

            // new line
            ret.AppendFormat("<tr>", Array.Empty<object>());
            ret.Append("<td ");
            ret.Append(" > ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Roadway_DIN.Text0021);

            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Roadway_DIN.Text0015);

            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("colspan=\"2\" ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Roadway_DIN.Text0016);

            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Roadway_DIN.Text0011);


            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("> ");
            ret.AppendFormat("{0}", new CrackWidthConverter().Convert(setup.ValueE17, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            ret.Append("</td>");
            ret.Append("</tr>");

            // new line
            ret.AppendFormat("<tr>", Array.Empty<object>());
            ret.Append("<td ");
            ret.Append(" > ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Roadway_DIN.Text0022);

            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Roadway_DIN.Text0015);

            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("> ");
            ret.AppendFormat("{0}", new CoeffConverter().Convert(setup.ValueC18, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());

            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Roadway_DIN.Text0023);

            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("> ");
            ret.AppendFormat("{0}", Properties.SetupTable_W_max_1992_2_Roadway_DIN.Text0011);

            ret.Append("</td>");
            ret.Append("<td ");
            ret.Append("> ");
            ret.AppendFormat("{0}", new CrackWidthConverter().Convert(setup.ValueE18, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            ret.Append("</td>");
            ret.Append("</tr>");

            // The table is closed without a trailing line break, unlike the opening tag, which
            // AppendLine writes.
            ret.Append("</table>");
            return ret.ToString();
        }


        #endregion Methods
    }
}

/*
 * Turns one concrete setup value held by the base view model into display text. Plain values go
 * through the base formatting helpers, while a fixed set of ids is rendered as an HTML table built
 * by hand in a StringBuilder. IsItemTableInTable and GetTableInTable switch on the same id list,
 * so callers ask the first before calling the second, which throws for a listed-looking id it does
 * not handle. Each table builder casts SetupValueBase.ValueObject to the type for its id, returns
 * an empty string when that object is null, and formats numbers through unit converters with the
 * current UI culture. SetItemDescriptionCode separately chooses the EN 1992 part label from a
 * requested code type and the view model's own CodeType.
 */
using GALVENO.UI.Services.CodeValuesPresenter;
using System;
using System.Text;
using System.Threading;
using GALVENO.Services.Setup.Concrete.Ec2;
using GALVENO.UI.Common.Converters;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using CI.Common.UnitConverters;
using GALVENO.Services.Setup;
using PrideZa.Translation;

namespace GALVENO.UI.Services.CodeValuesPresenter
{
    /// <summary>
    /// View model for a ConcSetupEc2 setup item; all state it uses (SetupValueBase, ValueConverter,
    /// CodeType, DescriptionCode) lives in the base class, and the only member written here is
    /// DescriptionCode in SetItemDescriptionCode.
    /// </summary>
    public class ItemConcreteSetupEc2VM : ItemConcreteSetupVM
    {
        /// <summary>
        /// Accepts only a SetupValueBaseEc and hands it to the base constructor; no copy is kept in
        /// this class.
        /// </summary>
        public ItemConcreteSetupEc2VM(SetupValueBaseEc setupValueBase) : base(setupValueBase)
        {
        }

        /// <summary>
        /// Returns true only for the eight ids handled by GetTableInTable; any other id, or a
        /// SetupValueBase that is not a SetupValueBaseEc, gives false.
        /// </summary>
        internal override bool IsItemTableInTable()
        {
            if (SetupValueBase is SetupValueBaseEc valueBase)
            {
                // Id is cast straight to the enum, so a number with no named member is allowed and
                // simply matches no case.
                switch ((ConcSetupEc2.SetupValue)valueBase.Id)
                {
                    case ConcSetupEc2.SetupValue.NA_7_3_1_Wmax_Ec2_1_1:
                    case ConcSetupEc2.SetupValue.NA_7_3_1_Wmax_Ec2_2:
                    case ConcSetupEc2.SetupValue.CU2_Ec2_table_3_10:
                    // Offsets 0, 1 and 2 from NA_Fat63_Exp0 are three consecutive enum values;
                    // reordering those enum members would change which fatigue table each id
                    // selects here and in GetTableInTable.
                    case (ConcSetupEc2.SetupValue)(ConcSetupEc2.SetupValue.NA_Fat63_Exp0 + 0):
                    case (ConcSetupEc2.SetupValue)(ConcSetupEc2.SetupValue.NA_Fat63_Exp0 + 1):
                    case (ConcSetupEc2.SetupValue)(ConcSetupEc2.SetupValue.NA_Fat63_Exp0 + 2):
                    case ConcSetupEc2.SetupValue.SetupTable_45n_1991_2:
                    case ConcSetupEc2.SetupValue.NA_Table_7_4N_1991_1_1:
                        return true;
                }
            }

            // Also reached for any id not in the list above, which keeps callers from calling
            // GetTableInTable for those ids.
            return false;
        }

        /// <summary>
        /// Builds the HTML table for the current id. Its case list must stay identical to
        /// IsItemTableInTable: an id accepted there but missing here falls to the default branch
        /// and throws NotImplementedException.
        /// </summary>
        internal override string GetTableInTable()
        {
            if (SetupValueBase is SetupValueBaseEc valueBase)
            {
                switch ((ConcSetupEc2.SetupValue)valueBase.Id)
                {
                    case ConcSetupEc2.SetupValue.NA_7_3_1_Wmax_Ec2_1_1:
                        return Table_NA_7_3_1_Wmax_Ec2_1_1();
                    case ConcSetupEc2.SetupValue.NA_7_3_1_Wmax_Ec2_2:
                        return Table_NA_7_3_1_Wmax_Ec2_2();
                    case ConcSetupEc2.SetupValue.CU2_Ec2_table_3_10:
                        return TableJointParameters();
                    // Same offsets as in IsItemTableInTable: +0 renders the 63N table, +1 the 64N
                    // table, +2 the pair of 6101N tables.
                    case ConcSetupEc2.SetupValue.NA_Fat63_Exp0 + 0:
                        return NA_TableFatigue63N();
                    case ConcSetupEc2.SetupValue.NA_Fat63_Exp0 + 1:
                        return NA_TableFatigue64N();
                    case ConcSetupEc2.SetupValue.NA_Fat63_Exp0 + 2:
                        return NA_TableFatigue6101N();
                    case ConcSetupEc2.SetupValue.SetupTable_45n_1991_2:
                        return SetupTable45n1991_2();
                    case ConcSetupEc2.SetupValue.NA_Table_7_4N_1991_1_1:
                        return SetupTable74N_1991_1_1();
                    default:
                        // Thrown for any id outside the cases above, so callers must not call this
                        // without a true result from IsItemTableInTable.
                        throw new NotImplementedException(nameof(GetTableInTable));
                }
            }

            // Reached only when SetupValueBase is not a SetupValueBaseEc; the caller then gets no
            // table rather than an exception.
            return string.Empty;
        }

        internal override int GetNumberOfValues()
        {
            // Delegates to the base overload with the raw value object; what counts as a value is
            // decided there.
            return GetNumberOfValues(SetupValueBase.ValueObject);
        }

        internal override string GetBaseValue()
        {
            // The base value is element 0 of the value object, formatted with the same
            // ValueConverter that GetValue uses for the other indices.
            return ValueToString(SetupValueBase.ValueObject, 0, ValueConverter);
        }

        internal override string GetValue(int inx)
        {
            // inx is passed unchanged to the base overload together with ValueConverter; no range
            // check happens in this class.
            return GetValue(SetupValueBase.ValueObject, inx, ValueConverter);
        }

        /// <summary>
        /// Prefix placed in front of each EN 1992 part name by SetItemDescriptionCode; it is empty
        /// here, so the label is the bare part name unless a derived class overrides this.
        /// </summary>
        internal virtual string GetFullNadName()
        {
            return string.Empty;
        }

        /// <summary>
        /// Sets DescriptionCode from the requested codeType and the instance's CodeType. Nothing
        /// happens when CodeType is 0, and any pair not matched below leaves DescriptionCode as it
        /// was. Example: codeType 2, CodeType 7 and an empty prefix give "EN 1992-1-1", a
        /// ProtocolHelpersCs.NewLine, then "EN 1992-2".
        /// </summary>
        internal void SetItemDescriptionCode(int codeType)
        {
            if (CodeType != 0)
            {
                // Fetched once and reused, so both lines of the two-part label carry the same
                // prefix.
                string fullNadName = GetFullNadName();
                if (codeType == 1)
                {
                    // For codeType 1 the instance's CodeType matters only through the non-zero
                    // check above.
                    DescriptionCode = string.Format("{0}EN 1992-1-1", fullNadName);
                }
                else if (codeType == 2)
                {
                    // For codeType 2, only CodeType 2 or 7 produce a label; other values leave
                    // DescriptionCode untouched.
                    if (CodeType == 2)
                    {
                        DescriptionCode = string.Format("{0}EN 1992-2", fullNadName);
                    }
                    else if (CodeType == 7)
                    {
                        // Two labels joined by ProtocolHelpersCs.NewLine, each with its own copy
                        // of the prefix.
                        DescriptionCode = string.Format("{0}EN 1992-1-1{1}{2}EN 1992-2",
                            fullNadName,
                            ProtocolHelpersCs.NewLine,
                            fullNadName);
                    }
                }
                else if (codeType == 5)
                {
                    // For codeType 5, CodeType 4 gives the 1992-3 label and CodeType 7 gives the
                    // 1992-1-1 label instead.
                    if (CodeType == 4)
                    {
                        DescriptionCode = string.Format("{0}EN 1992-3", fullNadName);
                    }
                    else if (CodeType == 7)
                    {
                        DescriptionCode = string.Format("{0}EN 1992-1-1", fullNadName);
                    }
                }
            }
        }

        /// <summary>
        /// Handles NA_7_3_1_Wmax_Ec2_1_1. The cast throws InvalidCastException if ValueObject holds
        /// another type, while a null ValueObject yields an empty string rather than a table.
        /// </summary>
        private string Table_NA_7_3_1_Wmax_Ec2_1_1()
        {
            SetupTable_W_max_1992_1_1 values = (SetupTable_W_max_1992_1_1)SetupValueBase.ValueObject;
            if (values == null)
            {
                return string.Empty;
            }

            return Table_NA_7_3_1_Wmax_Ec2(values);
        }

        /// <summary>
        /// Same as the 1-1 variant for NA_7_3_1_Wmax_Ec2_2; both pass their object as
        /// SetupTable_W_max_1992, so one renderer serves both ids.
        /// </summary>
        private string Table_NA_7_3_1_Wmax_Ec2_2()
        {
            SetupTable_W_max_1992_2 values = (SetupTable_W_max_1992_2)SetupValueBase.ValueObject;
            if (values == null)
            {
                return string.Empty;
            }

            return Table_NA_7_3_1_Wmax_Ec2(values);
        }

        /// <summary>
        /// Renders a caption &lt;div&gt; followed by a five-column table: exposure class,
        /// reinforced members, and a prestressed heading spanning three columns. Rows are written
        /// in a fixed order from named properties, so a new row needs both a property and a block
        /// here.
        /// </summary>
        private string Table_NA_7_3_1_Wmax_Ec2(SetupTable_W_max_1992 values)
        {
            // Converters are created per call; converting 1.0 with the "htmlSign" parameter is
            // done only to get the unit label for the caption.
            CrackWidthConverter mmConv = new CrackWidthConverter();
            string mmSign = mmConv.Convert(1.0, typeof(string), "htmlSign", Thread.CurrentThread.CurrentUICulture).ToString();
            PLConverter plConv = new PLConverter();
            string plSign = plConv.Convert(1.0, typeof(string), "htmlSign", Thread.CurrentThread.CurrentUICulture).ToString();

            BooleanToOnOffStringConverter OnOffTxtConv = new BooleanToOnOffStringConverter();
            StringBuilder sb = new StringBuilder();
            // The caption resource takes two placeholders: {0} receives the crack width unit and
            // {1} the unit of the second prestressed value.
            sb.AppendFormat("<div>{0}</div>", string.Format(Resources.CodeValuesDictionary_NA_7_3_1_WmaxDecomp_Ec2_1_1, mmSign, plSign));

            double tableWidth = 100;
            double colWidth = 30;
            sb.Append("<table");
            sb.Append(" class=\"NA_7_3_1_Wmax_Ec2_1_1\"");
            // The "0.###" format drops trailing zeros, so 100 becomes "100%" and 33.3333 would
            // become "33.333%".
            sb.AppendFormat(" style=\"width: {0}\"", string.Format("{0:0.###}%", tableWidth));
            sb.AppendLine(">");

            // The header row sits directly inside the table before <tbody>; only its first cell
            // carries an explicit width.
            sb.AppendLine("\t\t<tr>");
            // exposure class 
            colWidth = 30;
            sb.Append("\t\t\t<th");
            // The exposure class column gets 30% of the full-width table; the remaining columns
            // share the rest.
            sb.AppendFormat(" style=\"width: {0}\"", string.Format("{0:0.###}%", colWidth));
            sb.AppendFormat("><div>{0}</div>", Resources.CodeValuesDictionary_ExposureClass);
            sb.AppendLine("</th>");

            // r.c. 
            sb.Append("\t\t\t<th");
            sb.AppendFormat("><div>{0}</div>", Resources.CodeValuesDictionary_ReinforcedMembers);
            sb.AppendLine("</th>");

            // p.c. 
            sb.Append("\t\t\t<th");
            // colspan 3 matches the three prestressed cells written in the XC2 and XD rows.
            sb.Append(" colspan=\"3\"");
            sb.AppendFormat("><div>{0}</div>", Resources.CodeValuesDictionary_PrestressedMembers);
            sb.AppendLine("</th>");
            sb.AppendLine("\t\t</tr>");

            // Every body row below must also total five columns for the table to line up under the
            // header.
            sb.AppendLine("\t<tbody>");
            // X0, XC1 
            sb.Append("\t\t<tr>");
            // Five columns here are the label, the reinforced value, and one prestressed value
            // spanning three columns.
            sb.Append("    <td>X0,XC1</td>");
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            // Values are converted with no parameter and the current UI culture, and ToString
            // turns the returned object into the cell text.
            sb.AppendFormat(">{0}</td>", mmConv.Convert(values.X0_XC1_PCU, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.Append(" colspan=\"3\"");
            sb.AppendFormat(">{0}</td>", mmConv.Convert(values.X0_XC1_PCB, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            // The leading "\r\n" puts the closing tag on its own line, since the cells were
            // appended without line breaks.
            sb.AppendLine("\r\n\t\t</tr>");

            // XC2, XC3, XC4 
            sb.Append("\t\t<tr>");
            sb.Append("    <td>XC2, XC3, XC4</td>");
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", mmConv.Convert(values.XC2_XC3_PCU, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("    <td");
            // Fixed text shown under w<sub>max</sub>; the same variable feeds the XC2 and XD rows.
            string strRequrementType = "d";
            sb.AppendFormat(">w<sub>max</sub><br/>{0}</td>", strRequrementType);
            sb.Append("    <td");
            // Two flags stacked with <br/>: CB above DB, each turned into on/off text, so they
            // line up with the CV and DV values in the next cell.
            sb.AppendFormat(">{0}<br/>{1}</td>", OnOffTxtConv.Convert(values.XC2_XC3_PCB_CB, typeof(string), null, Thread.CurrentThread.CurrentUICulture).ToString(),
                                           OnOffTxtConv.Convert(values.XC2_XC3_PCB_DB, typeof(string), null, Thread.CurrentThread.CurrentUICulture).ToString());

            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            // CV uses the crack width converter and DV the PL converter, in the same top and
            // bottom order as the flags.
            sb.AppendFormat(">{0}<br/>{1}</td>", mmConv.Convert(values.XC2_XC3_PCB_CV, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString(),
                                           plConv.Convert(values.XC2_XC3_PCB_DV, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendLine("\r\n\t\t</tr>");

            //XD, XS, XF
            sb.Append("\t\t<tr>");
            // Same five-cell layout as the XC2 row, reading the XD_XS_XF_* properties.
            sb.Append("    <td>XD1, XD2, XS1, XS2, XS3</td>");
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", mmConv.Convert(values.XD_XS_XF_PCU, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("    <td");
            sb.AppendFormat(">w<sub>max</sub><br/>{0}</td>", strRequrementType);
            sb.Append("    <td");
            sb.AppendFormat(">{0}<br/>{1}</td>", OnOffTxtConv.Convert(values.XD_XS_XF_PCB_CB, typeof(string), null, Thread.CurrentThread.CurrentUICulture).ToString(),
                                           OnOffTxtConv.Convert(values.XD_XS_XF_PCB_DB, typeof(string), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}<br/>{1}</td>", mmConv.Convert(values.XD_XS_XF_PCB_CV, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString(),
                                           plConv.Convert(values.XD_XS_XF_PCB_DV, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendLine("\r\n\t\t</tr>");

            // end
            sb.AppendLine("\t</tbody>");
            sb.AppendLine("</table>");

            // The result is one fragment holding the caption <div> and the table.
            return sb.ToString();
        }

        /// <summary>
        /// Renders a three-column table of joint coefficients, one row per surface type, with c and
        /// μ taken from the C1 to C4 and Mi1 to Mi4 pairs.
        /// </summary>
        private string TableJointParameters()
        {
            CoeffConverter coef = new CoeffConverter();

            coef.Convert(1.0, typeof(string), "htmlSign", Thread.CurrentThread.CurrentUICulture).ToString();

            // A null value object gives an empty string; an object of another type throws on the
            // cast.
            SetupTableJointParametersEc2 values = (SetupTableJointParametersEc2)SetupValueBase.ValueObject;
            if (values == null)
            {
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder();
            double tableWidth = 100;
            double colWidth = 30;
            sb.Append("<table");
            sb.Append(" class=\"TableJointParameters\"");
            sb.AppendFormat(" style=\"width: {0}\"", string.Format("{0:0.###}%", tableWidth));
            sb.AppendLine(">");

            sb.AppendLine("\t\t<tr>");
            // type 
            colWidth = 30;
            sb.Append("\t\t\t<th");
            sb.AppendFormat(" style=\"width: {0}\"", string.Format("{0:0.###}%", colWidth));
            sb.AppendFormat("><div>{0}</div>", Resources.CodeValuesDictionary_type);
            sb.AppendLine("</th>");

            // c 
            sb.Append("\t\t\t<th");
            // The c and μ headings are literal text and are not taken from Resources, unlike the
            // type heading.
            sb.Append("><div>c</div>");
            sb.AppendLine("</th>");

            // μ 
            sb.Append("\t\t\t<th");
            sb.Append("><div>μ</div>");
            sb.AppendLine("</th>");
            sb.AppendLine("\t\t</tr>");

            sb.AppendLine("\t<tbody>");
            // very smooth 
            sb.Append("\t\t<tr>");
            // Row order very smooth, smooth, rough, indented pairs with indices 1 to 4 of the C
            // and Mi properties.
            sb.AppendFormat("    <td>{0}</td>", Resources.CodeValuesDictionary_verySmooth);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            // Both c and μ go through CoeffConverter with the current UI culture.
            sb.AppendFormat(">{0}</td>", coef.Convert(values.C1, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", coef.Convert(values.Mi1, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendLine("\r\n\t\t</tr>");

            // smooth
            sb.Append("\t\t<tr>");
            sb.AppendFormat("    <td>{0}</td>", Resources.CodeValuesDictionary_smooth);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", coef.Convert(values.C2, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", coef.Convert(values.Mi2, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendLine("\r\n\t\t</tr>");

            // rough
            sb.Append("\t\t<tr>");
            sb.AppendFormat("    <td>{0}</td>", Resources.CodeValuesDictionary_rough);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", coef.Convert(values.C3, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", coef.Convert(values.Mi3, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendLine("\r\n\t\t</tr>");

            // indented
            sb.Append("\t\t<tr>");
            sb.AppendFormat("    <td>{0}</td>", Resources.CodeValuesDictionary_indented);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", coef.Convert(values.C4, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", coef.Convert(values.Mi4, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendLine("\r\n\t\t</tr>");

            // end
            sb.AppendLine("\t</tbody>");
            sb.AppendLine("</table>");

            // Unlike the crack width table, no caption is written before this table.
            return sb.ToString();
        }

        /// <summary>
        /// Renders the reinforcement fatigue table with five columns: type, N, k1 and k2 under one
        /// stress exponent heading, and Δσ&lt;sub&gt;Rsk&lt;/sub&gt; with its stress unit.
        /// </summary>
        private string NA_TableFatigue63N()
        {
            StressConverter val = new StressConverter();
            // Unit label for the Δσ<sub>Rsk</sub> heading, taken from the stress converter so it
            // matches the SigmaRsk cells.
            string sign = val.Convert(1.0, typeof(string), "htmlSign", Thread.CurrentThread.CurrentUICulture).ToString();

            CoeffConverter coef = new CoeffConverter();

            // Null gives an empty string; any other type than SetupTableFat63N throws on the cast.
            SetupTableFat63N values = (SetupTableFat63N)SetupValueBase.ValueObject;
            if (values == null)
            {
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder();
            double tableWidth = 100;
            double colWidth = 30;
            sb.Append("<table");
            sb.Append(" class=\"NA_TableFatigue63N\"");
            sb.AppendFormat(" style=\"width: {0}\"", string.Format("{0:0.###}%", tableWidth));
            sb.AppendLine(">");

            sb.AppendLine("\t\t<tr>");
            // type 
            colWidth = 35;
            sb.Append("\t\t\t<th");
            sb.AppendFormat(" style=\"width: {0}\"", string.Format("{0:0.###}%", colWidth));
            // Every first-row heading spans two rows except the stress exponent heading, which
            // spans k1 and k2 in the second header row; together the two rows give five columns.
            sb.Append(" rowspan=\"2\"");
            sb.AppendFormat("><div>{0}</div>", Resources.CodeValuesDictionary_typeOfReinforcement);
            sb.AppendLine("</th>");

            // N
            sb.Append("\t\t\t<th");
            sb.Append(" rowspan=\"2\"");
            // N is shown as a multiple of 10<sup>6</sup>, so the cell holds only the multiplier.
            sb.Append("><div>N = x * 10<sup>6</sup></div>");
            sb.AppendLine("</th>");

            // stress 
            sb.Append("\t\t\t<th");
            sb.Append(" colspan=\"2\"");
            sb.AppendFormat("><div>{0}</div>", Resources.CodeValuesDictionary_stressExponent);
            sb.AppendLine("</th>");

            // Fatigue 
            sb.Append("\t\t\t<th");
            sb.Append(" rowspan=\"2\"");
            sb.AppendFormat("><div>Δσ<sub>Rsk</sub> {0} <br/>[{1}]</div>", Resources.CodeValuesDictionary_atNCycles, sign);
            sb.AppendLine("</th>");
            sb.AppendLine("\t\t</tr>");

            // sub to stress
            sb.AppendLine("\t\t<tr>");
            // Second header row holds only k1 and k2, filling the columns under the colspan 2
            // heading; the other columns are covered by the rowspans.
            sb.Append("\t\t\t<th");
            sb.Append("><div>k<sub>1</sub></div>");
            sb.AppendLine("</th>");

            sb.Append("\t\t\t<th");
            sb.Append("><div>k<sub>2</sub></div>");
            sb.AppendLine("</th>");
            sb.AppendLine("\t\t</tr>");

            sb.AppendLine("\t<tbody>");
            // values
            // Straight or bent bars
            sb.Append("\t\t<tr>");
            sb.AppendFormat("    <td>{0}</td>", Resources.CodeValuesDictionary_straightBentBars);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            // Exp0 fills the N column through CoeffConverter, while K10 and K20 below are inserted
            // by AppendFormat with no converter, so they are formatted with the thread's current
            // culture rather than CurrentUICulture.
            sb.AppendFormat(">{0}</td>", coef.Convert(values.Exp0, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", values.K10);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", values.K20);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            // SigmaRsk0 goes through the stress converter, matching the unit in the heading.
            sb.AppendFormat(">{0}</td>", val.Convert(values.SigmaRsk0, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendLine("\r\n\t\t</tr>");

            // Welded bars and wire fabrics
            sb.Append("\t\t<tr>");
            // Rows use indices 0, 1 and 2 of each property group, in the order straight or bent
            // bars, welded bars, splicing devices.
            sb.AppendFormat("    <td>{0}</td>", Resources.CodeValuesDictionary_weldedBarsWireFabrics);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", coef.Convert(values.Exp1, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", values.K11);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", values.K21);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", val.Convert(values.SigmaRsk1, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendLine("\r\n\t\t</tr>");

            // Mechanical splicing devices
            sb.Append("\t\t<tr>");
            sb.AppendFormat("    <td>{0}</td>", Resources.CodeValuesDictionary_splicingDevices);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", coef.Convert(values.Exp2, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", values.K12);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", values.K22);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", val.Convert(values.SigmaRsk2, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendLine("\r\n\t\t</tr>");

            // end
            sb.AppendLine("\t</tbody>");
            sb.AppendLine("</table>");

            return sb.ToString();
        }

        /// <summary>
        /// Same five-column layout as NA_TableFatigue63N, with five rows reading indices 0 to 4 of
        /// each property group.
        /// </summary>
        private string NA_TableFatigue64N()
        {
            StressConverter val = new StressConverter();
            string sign = val.Convert(1.0, typeof(string), "htmlSign", Thread.CurrentThread.CurrentUICulture).ToString();

            CoeffConverter coef = new CoeffConverter();

            // Null gives an empty string; any type other than SetupTableFat64N throws on the cast.
            SetupTableFat64N values = (SetupTableFat64N)SetupValueBase.ValueObject;
            if (values == null)
            {
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder();
            double tableWidth = 100;
            double colWidth = 30;
            sb.Append("<table");
            // Stylesheet rules select this table by the exact class string written here.
            sb.Append(" class=\"NA_TableFatigue64\"");
            sb.AppendFormat(" style=\"width: {0}\"", string.Format("{0:0.###}%", tableWidth));
            sb.AppendLine(">");

            sb.AppendLine("\t\t<tr>");
            // type 
            colWidth = 35;
            sb.Append("\t\t\t<th");
            sb.AppendFormat(" style=\"width: {0}\"", string.Format("{0:0.###}%", colWidth));
            sb.Append(" rowspan=\"2\"");
            // The first heading names the S-N curve for prestressing instead of the reinforcement
            // type used in the 63N table.
            sb.AppendFormat("><div>{0}</div>", Resources.CodeValuesDictionary_snCurvePrestress);
            sb.AppendLine("</th>");

            // N
            sb.Append("\t\t\t<th");
            sb.Append(" rowspan=\"2\"");
            sb.Append("><div>N = x * 10<sup>6</sup></div>");
            sb.AppendLine("</th>");

            // stress 
            sb.Append("\t\t\t<th");
            sb.Append(" colspan=\"2\"");
            sb.AppendFormat("><div>{0}</div>", Resources.CodeValuesDictionary_stressExponent);
            sb.AppendLine("</th>");

            // Fatigue 
            sb.Append("\t\t\t<th");
            sb.Append(" rowspan=\"2\"");
            sb.AppendFormat("><div>Δσ<sub>Rsk</sub> {0} <br/>[{1}]</div>", Resources.CodeValuesDictionary_atNCycles, sign);
            sb.AppendLine("</th>");
            sb.AppendLine("\t\t</tr>");

            // sub to stress
            sb.AppendLine("\t\t<tr>");
            sb.Append("\t\t\t<th");
            sb.Append("><div>k<sub>1</sub></div>");
            sb.AppendLine("</th>");

            sb.Append("\t\t\t<th");
            sb.Append("><div>k<sub>2</sub></div>");
            sb.AppendLine("</th>");
            sb.AppendLine("\t\t</tr>");

            sb.AppendLine("\t<tbody>");
            // values
            // Post-tensioned duct made of metal or plastic (without any further detailing) 
            sb.Append("\t\t<tr>");
            sb.AppendFormat("    <td>{0}</td>", Resources.CodeValuesDictionary_preTens);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", coef.Convert(values.Exp0, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", values.K10);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", values.K20);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", val.Convert(values.SigmaRsk0, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendLine("\r\n\t\t</tr>");

            // Post-tensioned duct made of metal or plastic
            // ( tensionning of single wires, strandsstr)
            sb.Append("\t\t<tr>");
            // This label is two lines, the post-tensioned heading and the single strands text,
            // joined by <br/>.
            sb.AppendFormat("    <td>{0}<br/>{1}</td>", Resources.CodeValuesDictionary_postTens, Resources.CodeValuesDictionary_singleStrands);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            // Each numeric cell in this row starts with <br/>, so its value sits on the second
            // line, level with the second line of the label.
            sb.AppendFormat("><br/>{0}</td>", coef.Convert(values.Exp1, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat("><br/>{0}</td>", values.K11);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat("><br/>{0}</td>", values.K21);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat("><br/>{0}</td>", val.Convert(values.SigmaRsk1, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendLine("\r\n\t\t</tr>");

            // Straight tendons
            sb.Append("\t\t<tr>");
            // Index 2 fills the straight tendons row.
            sb.AppendFormat("    <td>{0}</td>", Resources.CodeValuesDictionary_straightTendons);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", coef.Convert(values.Exp2, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", values.K12);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", values.K22);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", val.Convert(values.SigmaRsk2, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendLine("\r\n\t\t</tr>");

            // Curved tendons
            sb.Append("\t\t<tr>");
            sb.AppendFormat("    <td>{0}</td>", Resources.CodeValuesDictionary_curvedTendons);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            // Index 3 fills the curved tendons row and index 4 the splicing devices row below.
            sb.AppendFormat(">{0}</td>", coef.Convert(values.Exp3, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", values.K13);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", values.K23);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", val.Convert(values.SigmaRsk3, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendLine("\r\n\t\t</tr>");

            // Mechanical splicing devices for prestressing
            sb.Append("\t\t<tr>");
            sb.AppendFormat("    <td>{0}</td>", Resources.CodeValuesDictionary_splicingDevicesPrestress);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", coef.Convert(values.Exp4, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", values.K14);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", values.K24);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", val.Convert(values.SigmaRsk4, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendLine("\r\n\t\t</tr>");

            // end
            sb.AppendLine("\t</tbody>");
            sb.AppendLine("</table>");

            return sb.ToString();
        }

        /// <summary>
        /// Renders two fatigue tables with the same five-column layout, each preceded by its
        /// caption &lt;div&gt;: the first reads the *Col0 properties, the second, after a
        /// &lt;br/&gt;, the *Col1 properties.
        /// </summary>
        private string NA_TableFatigue6101N()
        {
            StressConverter val = new StressConverter();
            string sign = val.Convert(1.0, typeof(string), "htmlSign", Thread.CurrentThread.CurrentUICulture).ToString();

            CoeffConverter coef = new CoeffConverter();

            // Null gives an empty string before either table is written, so the output has both
            // tables or nothing.
            SetupTableFat6101N values = (SetupTableFat6101N)SetupValueBase.ValueObject;
            if (values == null)
            {
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder();


            // prestressing - uncracked - Formula (6.100)
            sb.AppendFormat("<div>{0}</div>", Resources.CodeValuesDictionary_typeOfPrestressingUncracked);
            double tableWidth = 100;
            double colWidth = 30;
            sb.Append("<table");
            sb.Append(" class=\"NA_TableFatigue6101N\"");
            sb.AppendFormat(" style=\"width: {0}\"", string.Format("{0:0.###}%", tableWidth));
            sb.AppendLine(">");

            sb.AppendLine("\t\t<tr>");
            // type 
            colWidth = 35;
            sb.Append("\t\t\t<th");
            sb.AppendFormat(" style=\"width: {0}\"", string.Format("{0:0.###}%", colWidth));
            sb.Append(" rowspan=\"2\"");
            sb.AppendFormat("><div>{0}</div>", Resources.CodeValuesDictionary_typeOfPrestressing);
            sb.AppendLine("</th>");

            // N
            sb.Append("\t\t\t<th");
            sb.Append(" rowspan=\"2\"");
            // N carries an asterisk in both tables here, unlike the 63N and 64N tables.
            sb.Append("><div>N<sup>*</sup> = x * 10<sup>6</sup></div>");
            sb.AppendLine("</th>");

            // stress 
            sb.Append("\t\t\t<th");
            sb.Append(" colspan=\"2\"");
            sb.AppendFormat("><div>{0}</div>", Resources.CodeValuesDictionary_stressExponent);
            sb.AppendLine("</th>");

            // Fatigue 
            sb.Append("\t\t\t<th");
            sb.Append(" rowspan=\"2\"");
            sb.AppendFormat("><div>Δσ<sub>Rsk</sub> {0} <br/>[{1}]</div>", Resources.CodeValuesDictionary_atNCycles, sign);
            sb.AppendLine("</th>");
            sb.AppendLine("\t\t</tr>");

            // sub to stress
            sb.AppendLine("\t\t<tr>");
            sb.Append("\t\t\t<th");
            sb.Append("><div>k<sub>1</sub></div>");
            sb.AppendLine("</th>");

            sb.Append("\t\t\t<th");
            sb.Append("><div>k<sub>2</sub></div>");
            sb.AppendLine("</th>");
            sb.AppendLine("\t\t</tr>");

            sb.AppendLine("\t<tbody>");
            // values
            // a) Post-tensioned duct made of metal or plastic (without any further detailing) 
            sb.Append("\t\t<tr>");
            // Row a of the first table has no numbers: its four value cells are merged into one
            // cell holding the valueAccTable text, so no index 0 values are read for this table.
            sb.AppendFormat("    <td>{0}</td>", Resources.CodeValuesDictionary_typeOfPrestressingA);
            sb.Append("    <td");
            // colspan 4 keeps the row at five columns: the label plus four merged cells.
            sb.Append(" colspan=\"4\"");
            sb.AppendFormat(">{0}</td>", Resources.CodeValuesDictionary_valueAccTable);
            sb.AppendLine("\r\n\t\t</tr>");

            // b) Post-tensioned duct made of metal or plastic
            // ( tensionning of single wires, strands)
            sb.Append("\t\t<tr>");
            sb.AppendFormat("    <td>{0}</td>", Resources.CodeValuesDictionary_typeOfPrestressingB);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            // Rows b to e read indices 1 to 4 with the Col0 suffix, using CoeffConverter for Exp,
            // raw K values, and the stress converter for SigmaRsk.
            sb.AppendFormat(">{0}</td>", coef.Convert(values.Exp1Col0, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", values.K11Col0);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", values.K21Col0);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", val.Convert(values.SigmaRsk1Col0, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendLine("\r\n\t\t</tr>");

            // c) Straight tendons
            sb.Append("\t\t<tr>");
            sb.AppendFormat("    <td>{0}</td>", Resources.CodeValuesDictionary_typeOfPrestressingC);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", coef.Convert(values.Exp2Col0, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", values.K12Col0);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", values.K22Col0);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", val.Convert(values.SigmaRsk2Col0, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendLine("\r\n\t\t</tr>");

            // d) Curved tendons
            sb.Append("\t\t<tr>");
            sb.AppendFormat("    <td>{0}</td>", Resources.CodeValuesDictionary_typeOfPrestressingD);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", coef.Convert(values.Exp3Col0, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", values.K13Col0);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", values.K23Col0);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", val.Convert(values.SigmaRsk3Col0, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendLine("\r\n\t\t</tr>");

            // e) Mechanical splicing devices for prestressing
            sb.Append("\t\t<tr>");
            sb.AppendFormat("    <td>{0}</td>", Resources.CodeValuesDictionary_typeOfPrestressingE);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", coef.Convert(values.Exp4Col0, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", values.K14Col0);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", values.K24Col0);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", val.Convert(values.SigmaRsk4Col0, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendLine("\r\n\t\t</tr>");

            // end
            sb.AppendLine("\t</tbody>");
            sb.AppendLine("</table>");

            // crack
            sb.AppendLine("<br/>");
            // The second table reuses the local width variables, reset to the same values, and
            // gets its own class NA_TableFatigue6101NC.
            sb.AppendFormat("<div>{0}</div>", Resources.CodeValuesDictionary_typeOfPrestressingCracked);
            tableWidth = 100;
            colWidth = 30;
            sb.Append("<table");
            sb.Append(" class=\"NA_TableFatigue6101NC\"");
            sb.AppendFormat(" style=\"width: {0}\"", string.Format("{0:0.###}%", tableWidth));
            sb.AppendLine(">");

            sb.AppendLine("\t\t<tr>");
            // type 
            colWidth = 35;
            sb.Append("\t\t\t<th");
            sb.AppendFormat(" style=\"width: {0}\"", string.Format("{0:0.###}%", colWidth));
            sb.Append(" rowspan=\"2\"");
            sb.AppendFormat("><div>{0}</div>", Resources.CodeValuesDictionary_typeOfPrestressing);
            sb.AppendLine("</th>");

            // N
            sb.Append("\t\t\t<th");
            sb.Append(" rowspan=\"2\"");
            sb.Append("><div>N<sup>*</sup> = x * 10<sup>6</sup></div>");
            sb.AppendLine("</th>");

            // stress 
            sb.Append("\t\t\t<th");
            sb.Append(" colspan=\"2\"");
            sb.AppendFormat("><div>{0}</div>", Resources.CodeValuesDictionary_stressExponent);
            sb.AppendLine("</th>");

            // Fatigue 
            sb.Append("\t\t\t<th");
            sb.Append(" rowspan=\"2\"");
            // The same stress unit label computed once at the start serves both tables.
            sb.AppendFormat("><div>Δσ<sub>Rsk</sub> {0} <br/>[{1}]</div>", Resources.CodeValuesDictionary_atNCycles, sign);
            sb.AppendLine("</th>");
            sb.AppendLine("\t\t</tr>");

            // sub to stress
            sb.AppendLine("\t\t<tr>");
            sb.Append("\t\t\t<th");
            sb.Append("><div>k<sub>1</sub></div>");
            sb.AppendLine("</th>");

            sb.Append("\t\t\t<th");
            sb.Append("><div>k<sub>2</sub></div>");
            sb.AppendLine("</th>");
            sb.AppendLine("\t\t</tr>");

            sb.AppendLine("\t<tbody>");
            // values
            // a) Post-tensioned duct made of metal or plastic (without any further detailing) 
            sb.Append("\t\t<tr>");
            // In this table row a has full values from the index 0 Col1 properties, so it has five
            // numeric rows against four in the first table.
            sb.AppendFormat("    <td>{0}</td>", Resources.CodeValuesDictionary_typeOfPrestressingA);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", coef.Convert(values.Exp0Col1, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", values.K10Col1);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", values.K20Col1);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", val.Convert(values.SigmaRsk0Col1, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendLine("\r\n\t\t</tr>");

            // b) Post-tensioned duct made of metal or plastic
            // ( tensionning of single wires, strands)
            sb.Append("\t\t<tr>");
            sb.AppendFormat("    <td>{0}</td>", Resources.CodeValuesDictionary_typeOfPrestressingB);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            // Rows b to e repeat the first table's layout with the Col1 properties.
            sb.AppendFormat(">{0}</td>", coef.Convert(values.Exp1Col1, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", values.K11Col1);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", values.K21Col1);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", val.Convert(values.SigmaRsk1Col1, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendLine("\r\n\t\t</tr>");

            // c) Straight tendons
            sb.Append("\t\t<tr>");
            sb.AppendFormat("    <td>{0}</td>", Resources.CodeValuesDictionary_typeOfPrestressingC);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", coef.Convert(values.Exp2Col1, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", values.K12Col1);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", values.K22Col1);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", val.Convert(values.SigmaRsk2Col1, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendLine("\r\n\t\t</tr>");

            // d) Curved tendons
            sb.Append("\t\t<tr>");
            sb.AppendFormat("    <td>{0}</td>", Resources.CodeValuesDictionary_typeOfPrestressingD);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", coef.Convert(values.Exp3Col1, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", values.K13Col1);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", values.K23Col1);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", val.Convert(values.SigmaRsk3Col1, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendLine("\r\n\t\t</tr>");

            // e) Mechanical splicing devices for prestressing
            sb.Append("\t\t<tr>");
            sb.AppendFormat("    <td>{0}</td>", Resources.CodeValuesDictionary_typeOfPrestressingE);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", coef.Convert(values.Exp4Col1, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", values.K14Col1);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", values.K24Col1);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", val.Convert(values.SigmaRsk4Col1, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendLine("\r\n\t\t</tr>");

            // end
            sb.AppendLine("\t</tbody>");
            sb.AppendLine("</table>");

            // Both tables are returned as one fragment, in the order uncracked then cracked.
            return sb.ToString();
        }

        /// <summary>
        /// Renders a two-column table of traffic categories against number of observations, one row
        /// per category in the fixed order of four properties.
        /// </summary>
        private string SetupTable45n1991_2()
        {
            CoeffConverter coef = new CoeffConverter();

            coef.Convert(1.0, typeof(string), "htmlSign", Thread.CurrentThread.CurrentUICulture).ToString();

            SetupTable45n1991_2 values = (SetupTable45n1991_2)SetupValueBase.ValueObject;
            // Null gives an empty string; any type other than SetupTable45n1991_2 throws on the
            // cast.
            if (values == null)
            {
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder();
            double tableWidth = 100;
            double colWidth = 60;
            sb.Append("<table");
            sb.Append(" class=\"SetupTable45n1991_2\"");
            sb.AppendFormat(" style=\"width: {0}\"", string.Format("{0:0.###}%", tableWidth));
            sb.AppendLine(">");

            sb.AppendLine("\t\t<tr>");
            // traffic categories 
            colWidth = 60;
            sb.Append("\t\t\t<th");
            // The first column is set to 60% of the full-width table; the second takes the
            // remainder.
            sb.AppendFormat(" style=\"width: {0}\"", string.Format("{0:0.###}%", colWidth));
            sb.AppendFormat("><div>{0}</div>", Resources.CodeValuesDictionary_trafficCategories);
            sb.AppendLine("</th>");

            // number of observations 
            sb.Append("\t\t\t<th");
            sb.AppendFormat("><div>{0}</div>", Resources.CodeValuesDictionary_trafficNobs);
            sb.AppendLine("</th>");
            sb.AppendLine("\t\t</tr>");

            sb.AppendLine("\t<tbody>");
            // Motorways & high rate routes with severel lanes of lorries 
            sb.Append("\t\t<tr>");
            sb.AppendFormat("    <td>{0}</td>", Resources.CodeValuesDictionary_trafficCategory0);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            // Each value goes through CoeffConverter and then gets the literal suffix " *
            // 10e<sup>6</sup>", so the stored number is shown as a multiplier.
            sb.AppendFormat(">{0} * 10e<sup>6</sup></td>", coef.Convert(values.RoadMotorwaysHighRatesLorries, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendLine("\r\n\t\t</tr>");

            sb.Append("\t\t<tr>");
            // Categories 1 to 3 repeat the same cell pattern with the next property each.
            sb.AppendFormat("    <td>{0}</td>", Resources.CodeValuesDictionary_trafficCategory1);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0} * 10e<sup>6</sup></td>", coef.Convert(values.RoadMotorwaysMediumRatesLorries, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendLine("\r\n\t\t</tr>");

            sb.Append("\t\t<tr>");
            sb.AppendFormat("    <td>{0}</td>", Resources.CodeValuesDictionary_trafficCategory2);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0} * 10e<sup>6</sup></td>", coef.Convert(values.MainRoadLowRatesLorries, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendLine("\r\n\t\t</tr>");

            sb.Append("\t\t<tr>");
            sb.AppendFormat("    <td>{0}</td>", Resources.CodeValuesDictionary_trafficCategory3);
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0} * 10e<sup>6</sup></td>", coef.Convert(values.LocalRoadLowRatesLorries, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.AppendLine("\r\n\t\t</tr>");

            // end
            sb.AppendLine("\t</tbody>");
            sb.AppendLine("</table>");

            return sb.ToString();
        }



        /// <summary>
        /// Renders a four-column table with no header cells: three rows of fixed text from
        /// Properties.SetupTable74N_1991_1_1, then five rows each with a fixed label and three
        /// values.
        /// </summary>
        private string SetupTable74N_1991_1_1()
        {
            // Null gives an empty string; any type other than SetupTable74N_1991_1_1 throws on the
            // cast.
            SetupTable74N_1991_1_1 values = (SetupTable74N_1991_1_1)SetupValueBase.ValueObject;
            if (values == null)
            {
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<table class=\"Table74N_1992_1_1\">");

            //row 1
            sb.Append("<tr>"); //row 1
            // The first two cells span rows 1 to 3, so rows 2 and 3 supply only two cells each,
            // for columns 2 and 3.
            sb.Append("<td rowspan=\"3\">"); //col 0
            sb.AppendFormat("{0}", Properties.SetupTable74N_1991_1_1.Text0001);
            sb.Append("</td>");
            sb.Append("<td rowspan=\"3\" >"); //col 1
            sb.AppendFormat("{0}", Properties.SetupTable74N_1991_1_1.Text0002);
            sb.Append("</td>");
            sb.Append("<td> "); //col 2
            sb.AppendFormat("{0}", Properties.SetupTable74N_1991_1_1.Text0003);
            sb.Append("</td>");
            sb.Append("<td> "); //col 3
            sb.AppendFormat("{0}", Properties.SetupTable74N_1991_1_1.Text0004);
            sb.Append("</td>");
            sb.Append("</tr>"); //end row 1

            //row 2
            sb.Append("<tr>");
            // Row 2 fills columns 2 and 3 only, under the two cells spanning from row 1.
            sb.Append("<td> ");
            sb.AppendFormat("{0}", Properties.SetupTable74N_1991_1_1.Text0005);
            sb.Append("</td>");
            sb.Append("<td> ");
            sb.AppendFormat("{0}", Properties.SetupTable74N_1991_1_1.Text0006);
            sb.Append("</td>");
            sb.Append("</tr>");

            //row 3
            sb.AppendFormat("<tr>");
            sb.Append("<td> ");
            sb.AppendFormat("{0}", Properties.SetupTable74N_1991_1_1.Text0007);
            sb.Append("</td>");
            sb.Append("<td> ");
            sb.AppendFormat("{0}", Properties.SetupTable74N_1991_1_1.Text0007);
            sb.Append("</td>");
            sb.Append("</tr>");

            //row 4
            sb.Append("<tr>");
            sb.Append("<td> ");
            sb.AppendFormat("{0}", Properties.SetupTable74N_1991_1_1.Text0008);
            sb.Append("</td>");
            sb.Append("<td> ");
            // Column B goes through a new CoeffConverter on each row with the current UI culture;
            // columns C and D are inserted by AppendFormat with the thread's current culture.
            sb.AppendFormat("{0}", new CoeffConverter().Convert(values.ValueB04, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("</td>");
            sb.Append("<td> ");
            sb.AppendFormat("{0}", values.ValueC04);
            sb.Append("</td>");
            sb.Append("<td> ");
            sb.AppendFormat("{0}", values.ValueD04);
            sb.Append("</td>");
            sb.Append("</tr>");

            //row 5
            sb.AppendFormat("<tr>");
            sb.Append("<td> ");
            sb.AppendFormat("{0}", Properties.SetupTable74N_1991_1_1.Text0009);
            sb.Append("</td>");
            sb.Append("<td> ");
            // Rows 5 to 8 repeat this pattern, with value suffixes 05 to 08 matching the row
            // numbers.
            sb.AppendFormat("{0}", new CoeffConverter().Convert(values.ValueB05, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("</td>");
            sb.Append("<td> ");
            sb.AppendFormat("{0}", values.ValueC05);
            sb.Append("</td>");
            sb.Append("<td> ");
            sb.AppendFormat("{0}", values.ValueD05);
            sb.Append("</td>");
            sb.Append("</tr>");

            //row 6
            sb.Append("<tr>");
            sb.Append("<td> ");
            sb.AppendFormat("{0}", Properties.SetupTable74N_1991_1_1.Text0010);
            sb.Append("</td>");
            sb.Append("<td> ");
            sb.AppendFormat("{0}", new CoeffConverter().Convert(values.ValueB06, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("</td>");
            sb.Append("<td> ");
            sb.AppendFormat("{0}", values.ValueC06);
            sb.Append("</td>");
            sb.Append("<td> ");
            sb.AppendFormat("{0}", values.ValueD06);
            sb.Append("</td>");
            sb.Append("</tr>");

            //row 7
            sb.Append("<tr>");
            sb.Append("<td> ");
            sb.AppendFormat("{0}", Properties.SetupTable74N_1991_1_1.Text0011);
            sb.Append("</td>");
            sb.Append("<td> ");
            sb.AppendFormat("{0}", new CoeffConverter().Convert(values.ValueB07, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("</td>");
            sb.Append("<td> ");
            sb.AppendFormat("{0}", values.ValueC07);
            sb.Append("</td>");
            sb.Append("<td> ");
            sb.AppendFormat("{0}", values.ValueD07);
            sb.Append("</td>");
            sb.Append("</tr>");

            //row 8
            sb.Append("<tr>");
            sb.Append("<td> ");
            sb.AppendFormat("{0}", Properties.SetupTable74N_1991_1_1.Text0012);
            sb.Append("</td>");
            sb.Append("<td> ");
            sb.AppendFormat("{0}", new CoeffConverter().Convert(values.ValueB08, typeof(double), null, Thread.CurrentThread.CurrentUICulture).ToString());
            sb.Append("</td>");
            sb.Append("<td> ");
            sb.AppendFormat("{0}", values.ValueC08);
            sb.Append("</td>");
            sb.Append("<td> ");
            sb.AppendFormat("{0}", values.ValueD08);
            sb.Append("</td>");
            sb.Append("</tr>");

            sb.Append("</table>");

            // Rows are appended without line breaks; only the opening table tag ends with a
            // newline.
            return sb.ToString();
        }

    }
}

/*
 * Builds the column section of a report chapter as HTML tables from an IColumnDataEc2 data
 * context. When the data context changes to such an object, the handler passes four table
 * fragments to AddText in a fixed order: column data, then either effective lengths or end
 * restraints, then geometric imperfections, then first and second order effects. SpanIndex,
 * Code1992_2 and Annex are read while the tables are built, so they must be set before the data
 * context is assigned. Each builder reads DataContext again and relies on the handler having
 * checked its type.
 */
using System;
using System.Text;
using System.Windows;
using CI.Common;
using CI.Common.UnitConverters;
using GALVENO.Services.Setup;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.MemberData.Concrete.Ec2;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint.AddData.Converters;
using PrideZa.Translation;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
    /// <summary>
    /// Report chapter with the column data tables
    /// </summary>
    public class HtmlTableColumnDataEc2 : HtmlProtocolChapter
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public HtmlTableColumnDataEc2()
        {   
            // Tables are built only when the data context changes; the constructor itself renders
            // nothing.
            DataContextChanged += OnDataContextChanged;
            // Two resource dictionaries are merged into this element's resources by pack URI; the
            // table builders below take their texts from PrideZa.Translation.Resources.
            Resources.MergedDictionaries.Add(new ResourceDictionary()
            {
                Source = new Uri("pack://application:,,,/CI.ConcServicePresentation;component/Presenters/AddData/AddDataDictionary.xaml")
            });
            Resources.MergedDictionaries.Add(new ResourceDictionary()
            {
                Source = new Uri("pack://application:,,,/CI.ConcServicePresentation;component/Presenters/AddData/EC2/AddDataENDictionary.xaml")
            });
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the span index.
        /// </summary>
        /// <value>The span index.</value>
        internal int SpanIndex { get; set; }

        /// <summary>
        /// Is release EN1992-2 set
        /// </summary>
        internal bool Code1992_2 { get; set; }

        /// <summary>
        /// National NationalAnnexCode Code
        /// </summary>
        internal NationalAnnexCode Annex { get; set; }
        #endregion

        #region Private methods

        /// <summary>
        /// Reads DataContext rather than e.NewValue; when this event fires the two hold the same
        /// object. A data context that is not an IColumnDataEc2, including null, adds nothing.
        /// Every change to a qualifying object passes a complete new set of tables to AddText.
        /// </summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var column = DataContext as IColumnDataEc2;
            if (column == null)
                return;

            // The column data table always comes first, whichever branch follows.
            ColumnDataTable();
            // Only the NoWarning and Warning values of EffectiveLength lead to the L0y/L0z table.
            // Every other value shows the support conditions at both ends instead, so exactly one
            // of the two tables is added.
            if (column.EffectiveLength == InputValue.NoWarning ||
                column.EffectiveLength == InputValue.Warning)
            {
                EffectiveLengthTable();
            }
            else
            {
                RestrainEndsTable();
            }

            GeometricalImperfectionTable();

            // The method is copied into a local so that the override below changes only what this
            // report prints and leaves the column object untouched.
            var secondEffectMethod = column.SecondOrderEffectMethod;
            // Under the SK_ENV_1992_1_1_ch annex the chapter always reports nominal stiffness,
            // whatever method the column holds. Passing the local to SecondOrderTable keeps the
            // printed method row and the chosen coefficient rows in agreement.
            if (Annex == NationalAnnexCode.SK_ENV_1992_1_1_ch)
            {
                secondEffectMethod = SecondOrderEffectMethodEc2.Nominal_stiffness;
            }
            
            SecondOrderTable(secondEffectMethod);
        }

        /// <summary>
        /// Writes a heading and two rows: the length L with its unit text, and the effective length
        /// setting as text.
        /// </summary>
        private void ColumnDataTable()
        {
            var column = DataContext as IColumnDataEc2;
            var sbColumnData = new StringBuilder(1000);

            // For each length, GLConverter is called twice: with typeof(double) for the number,
            // and with the "signOnly" parameter for the text printed after it.
            var converter = new GLConverter();
            // ColumnDataConverter takes the whole column plus a property name as its parameter and
            // returns the display text for that property.
            var machine = new ColumnDataConverter();

            // column data
            if (SpanIndex < 0)
            {
                // A negative SpanIndex gives a heading without a number.
                sbColumnData.AppendFormat("<h5> {0} </h5>", PrideZa.Translation.Resources.AddDataDictionary_ColumnData);
            }
            else
            {
                // Otherwise the span is shown one-based, so SpanIndex 0 prints ": 1" after the
                // heading text and SpanIndex 2 prints ": 3".
                sbColumnData.AppendFormat("<h5> {0}: {1} </h5>", PrideZa.Translation.Resources.AddDataDictionary_ColumnData, SpanIndex + 1);
            }
            sbColumnData.AppendLine("<div> <table>");
            sbColumnData.AppendLine("\t<tbody>");
            sbColumnData.Append("\t\t<tr>");
            // Only the first row carries the 250px widths; later rows fall into the same table
            // columns.
            sbColumnData.Append("\t\t\t<td style=\"width: 250px\"> L </td>");
            sbColumnData.AppendFormat("\t\t\t<td style=\"width: 250px\"> {0} {1} </td>", converter.Convert(column.L, typeof(double), null, null), converter.Convert(column.L, typeof(string), "signOnly", null));
            sbColumnData.Append("\t\t</tr>");
            sbColumnData.Append("\t\t<tr>");
            sbColumnData.AppendFormat("\t\t\t<td> {0} </td>", PrideZa.Translation.Resources.AddDataDictionary_EffectiveLength);
            sbColumnData.AppendFormat("\t\t\t<td> {0} </td>", $"{machine.Convert(column, typeof(string), "EffectiveLength", null)}");
            sbColumnData.Append("\t\t</tr>");
            sbColumnData.AppendLine("\t</tbody>");
            sbColumnData.AppendLine("</table></div>");
            AddText(sbColumnData.ToString());
        }

        /// <summary>
        /// Lists the effective lengths about y and z, each as a number followed by its unit text
        /// from the same converter. The handler calls it only for the two EffectiveLength values it
        /// tests.
        /// </summary>
        private void EffectiveLengthTable()
        {
            var column = DataContext as IColumnDataEc2;
            var converter = new GLConverter();

            // effective length
            var sbEffectiveLength = new StringBuilder(1000);
            sbEffectiveLength.AppendFormat("<h5> {0} </h5>", PrideZa.Translation.Resources.AddDataDictionary_EffectiveLengthMember);
            sbEffectiveLength.AppendLine("<div> <table>");
            sbEffectiveLength.AppendLine("\t<tbody>");

            sbEffectiveLength.Append("\t\t<tr>");
            // Only the first row sets the column widths, as in the column data table.
            sbEffectiveLength.Append("\t\t\t<td style=\"width: 250px\"> L<sub>0y</sub> </td>");
            sbEffectiveLength.AppendFormat("\t\t\t<td style=\"width: 250px\"> {0} {1} </td>", converter.Convert(column.L0Y, typeof(double), null, null), converter.Convert(column.L0Y, typeof(string), "signOnly", null));
            sbEffectiveLength.Append("\t\t</tr>");

            sbEffectiveLength.Append("\t\t<tr>");
            sbEffectiveLength.Append("\t\t\t<td> L<sub>0z</sub> </td>");
            sbEffectiveLength.AppendFormat("\t\t\t<td> {0} {1} </td>", converter.Convert(column.L0Z, typeof(double), null, null), converter.Convert(column.L0Z, typeof(string), "signOnly", null));
            sbEffectiveLength.Append("\t\t</tr>");

            sbEffectiveLength.AppendLine("\t</tbody>");
            sbEffectiveLength.AppendLine("</table></div>");
            AddText(sbEffectiveLength.ToString());

        }

        /// <summary>
        /// Builds a header row with the support direction label and the y and z axes, then two data
        /// rows. The End row shows the SupportTopY/SupportTopZ texts and the Beginning row shows
        /// the SupportBottomY/SupportBottomZ texts.
        /// </summary>
        private void RestrainEndsTable()
        {
            var column = DataContext as IColumnDataEc2;
            var machine = new ColumnDataConverter();

            // restraint at ends
            var sbRestraintsEnds = new StringBuilder(1000);
            sbRestraintsEnds.AppendFormat("<h5> {0} </h5>", PrideZa.Translation.Resources.AddDataDictionary_RestraintsEnds);
            sbRestraintsEnds.AppendLine("<div> <table>");
            sbRestraintsEnds.AppendLine("\t<tbody>");

            sbRestraintsEnds.Append("\t\t<tr>");
            sbRestraintsEnds.AppendFormat("\t\t\t<th style=\"width: 250px\"> {0} </th>", PrideZa.Translation.Resources.AddDataDictionary_DirectionSupp);
            sbRestraintsEnds.Append("\t\t\t<th style=\"width: 150px\">y┴</th>");
            sbRestraintsEnds.Append("\t\t\t<th style=\"width: 150px\">z┴</th>");
            sbRestraintsEnds.Append("\t\t</tr>");

            sbRestraintsEnds.Append("\t\t<tr>");
            sbRestraintsEnds.AppendFormat("\t\t\t<td> {0} </td>", PrideZa.Translation.Resources.AddDataDictionary_End);
            sbRestraintsEnds.AppendFormat("\t\t\t<td> {0} </td>", $"{machine.Convert(column, typeof(string), "SupportTopY", null)}");
            sbRestraintsEnds.AppendFormat("\t\t\t<td> {0} </td>", $"{machine.Convert(column, typeof(string), "SupportTopZ", null)}");
            sbRestraintsEnds.Append("\t\t</tr>");

            sbRestraintsEnds.Append("\t\t<tr>");
            sbRestraintsEnds.AppendFormat("\t\t\t<td> {0} </td>", PrideZa.Translation.Resources.AddDataDictionary_Beginning);
            sbRestraintsEnds.AppendFormat("\t\t\t<td> {0} </td>", $"{machine.Convert(column, typeof(string), "SupportBottomY", null)}");
            sbRestraintsEnds.AppendFormat("\t\t\t<td> {0} </td>", $"{machine.Convert(column, typeof(string), "SupportBottomZ", null)}");
            sbRestraintsEnds.Append("\t\t</tr>");

            sbRestraintsEnds.AppendLine("\t</tbody>");
            sbRestraintsEnds.AppendLine("</table></div>");
            AddText(sbRestraintsEnds.ToString());
        }

        /// <summary>
        /// The ULS and SLS imperfection rows and the direction row are always written. An optional
        /// block in between depends on Code1992_2 and the column's flags.
        /// </summary>
        private void GeometricalImperfectionTable()
        {
            var column = DataContext as IColumnDataEc2;
            var machine = new ColumnDataConverter();
            var glConverter = new GLConverter();
            // This converter is given three translated labels through its properties before it
            // converts the imperfection direction further down.
            var machine3 = new ColumnDataImperfectionDirection
            {
                MomentResultant = PrideZa.Translation.Resources.AddDataDictionary_MomentResultant,
                BiggerSlenderner = PrideZa.Translation.Resources.AddDataDictionary_BiggerSlenderner,
                FromSetup = PrideZa.Translation.Resources.AddDataDictionary_FromSetup
            };

            // geometric imperfection 
            var sbGeometricImperfection = new StringBuilder(1000);
            sbGeometricImperfection.AppendFormat("<h5> {0} </h5>", PrideZa.Translation.Resources.AddDataENDictionary_GeometricImperfection);
            sbGeometricImperfection.AppendLine("<div> <table>");
            sbGeometricImperfection.AppendLine("\t<tbody>");

            sbGeometricImperfection.Append("\t\t<tr>");
            sbGeometricImperfection.AppendFormat("\t\t\t<td style=\"width: 250px\"> {0} </td>", PrideZa.Translation.Resources.AddDataENDictionary_GeometricImperfectionULS);
            sbGeometricImperfection.AppendFormat("\t\t\t<td style=\"width: 250px\"> {0} </td>", machine.Convert(column, typeof(string), "GeometricImperfectionsULS", null));
            sbGeometricImperfection.Append("\t\t</tr>");

            sbGeometricImperfection.Append("\t\t<tr>");
            sbGeometricImperfection.AppendFormat("\t\t\t<td> {0} </td>", PrideZa.Translation.Resources.AddDataENDictionary_GeometricImperfectionSLS);
            sbGeometricImperfection.AppendFormat("\t\t\t<td> {0} </td>", machine.Convert(column, typeof(string), "GeometricImperfectionsSLS", null));
            sbGeometricImperfection.Append("\t\t</tr>");

            // Under EN1992-2 the effect-considered block is skipped entirely. Otherwise it appears
            // only when at least one of the ULS or SLS imperfection flags is set.
            if (!Code1992_2)
            {
                if (column.GeometricImperfectionsULS || column.GeometricImperfectionsSLS)
                {
                    sbGeometricImperfection.Append("\t\t<tr>");
                    sbGeometricImperfection.AppendFormat("\t\t\t<td> {0} </td>", PrideZa.Translation.Resources.AddDataENDictionary_EffectConsidered);
                    sbGeometricImperfection.AppendFormat("\t\t\t<td> {0} </td>", machine.Convert(column, typeof(string), "EffectConsidered", null));
                    sbGeometricImperfection.Append("\t\t</tr>");
                    // The ResultantMoment choice adds the total length and the vertical member
                    // counts my and mz, which are formatted directly by AppendFormat with no
                    // converter. Example: ULS on, SLS off, Code1992_2 false and ResultantMoment
                    // give seven rows in this order: ULS, SLS, effect considered, total L, my, mz,
                    // direction.
                    if (column.EffectConsidered == EffectConsideredType.ResultantMoment)
                    {
                        sbGeometricImperfection.Append("\t\t<tr>");
                        sbGeometricImperfection.AppendFormat("\t\t\t<td> {0} </td>", PrideZa.Translation.Resources.AddDataENDictionary_TotalL);
                        sbGeometricImperfection.AppendFormat("\t\t\t<td> {0} {1} </td>", glConverter.Convert(column.TotalL, typeof(double), null, null), glConverter.Convert(column.TotalL, typeof(string), "signOnly", null));
                        sbGeometricImperfection.Append("\t\t</tr>");

                        sbGeometricImperfection.Append("\t\t<tr>");
                        sbGeometricImperfection.Append("\t\t\t<td> m<sub>y</sub> </td>");
                        sbGeometricImperfection.AppendFormat("\t\t\t<td> {0} </td>", column.NumberOfVerticalMembersY);
                        sbGeometricImperfection.Append("\t\t</tr>");

                        sbGeometricImperfection.Append("\t\t<tr>");
                        sbGeometricImperfection.Append("\t\t\t<td> m<sub>z</sub> </td>");
                        sbGeometricImperfection.AppendFormat("\t\t\t<td> {0} </td>", column.NumberOfVerticalMembersZ);
                        sbGeometricImperfection.Append("\t\t</tr>");
                    }
                }                                
            }

            // The direction row is added in every case and always follows any optional rows.
            sbGeometricImperfection.Append("\t\t<tr>");
            sbGeometricImperfection.AppendFormat("\t\t\t<td> {0} </td>", PrideZa.Translation.Resources.AddDataDictionary_ImperfectionDirection);
            sbGeometricImperfection.AppendFormat("\t\t\t<td> {0} </td>", machine3.Convert(column.ImperfectionDirection, typeof(string), null, null));
            sbGeometricImperfection.Append("\t\t</tr>");

            sbGeometricImperfection.AppendLine("\t</tbody>");
            sbGeometricImperfection.AppendLine("</table></div>");
            AddText(sbGeometricImperfection.ToString());
        }

        /// <summary>
        /// The method argument comes from the handler and may differ from the column's own setting.
        /// All other values are still read from DataContext.
        /// </summary>
        private void SecondOrderTable(SecondOrderEffectMethodEc2 method)
        {
            var column = DataContext as IColumnDataEc2;
            var machine = new ColumnDataConverter();
            // CoeffConverter formats the c0 and c coefficients as numbers only, with no unit text.
            var converter = new CoeffConverter();

            // 1st and 2nd order effect 
            var sb1st2ndOrderEffect = new StringBuilder(1000);
            sb1st2ndOrderEffect.AppendFormat("<h5> {0} </h5>", PrideZa.Translation.Resources.AddDataDictionary_IIOrderEffect);
            sb1st2ndOrderEffect.AppendLine("<div> <table>");
            sb1st2ndOrderEffect.AppendLine("\t<tbody>");

            sb1st2ndOrderEffect.Append("\t\t<tr>");
            sb1st2ndOrderEffect.AppendFormat("\t\t\t<td style=\"width: 250px\"> {0} </td>", PrideZa.Translation.Resources.AddDataENDictionary_Calculation2ndOrderEffect);
            sb1st2ndOrderEffect.AppendFormat("\t\t\t<td style=\"width: 250px\"> {0} </td>", machine.Convert(column, typeof(string), "Calculation2ndOrderEffect", null));
            sb1st2ndOrderEffect.Append("\t\t</tr>");

            // When the second order calculation is off, the table holds just the flag row. The
            // bracing, method and coefficient rows are written only when it is on.
            if (column.Calculation2ndOrderEffect)
            {
                sb1st2ndOrderEffect.Append("\t\t<tr>");
                sb1st2ndOrderEffect.AppendFormat("\t\t\t<td> {0} </td>", PrideZa.Translation.Resources.AddDataENDictionary_BracedY);
                sb1st2ndOrderEffect.AppendFormat("\t\t\t<td> {0} </td>", machine.Convert(column, typeof(string), "BracedY", null));
                sb1st2ndOrderEffect.Append("\t\t</tr>");

                sb1st2ndOrderEffect.Append("\t\t<tr>");
                sb1st2ndOrderEffect.AppendFormat("\t\t\t<td> {0} </td>", PrideZa.Translation.Resources.AddDataENDictionary_BracedZ);
                sb1st2ndOrderEffect.AppendFormat("\t\t\t<td> {0} </td>", machine.Convert(column, typeof(string), "BracedZ", null));
                sb1st2ndOrderEffect.Append("\t\t</tr>");

                sb1st2ndOrderEffect.Append("\t\t<tr>");
                sb1st2ndOrderEffect.AppendFormat("\t\t\t<td> {0} </td>", PrideZa.Translation.Resources.AddDataENDictionary_SecondOrderEffectMethod);
                // The passed method is converted, not column.SecondOrderEffectMethod, so the annex
                // override is visible here.
                sb1st2ndOrderEffect.AppendFormat("\t\t\t<td> {0} </td>", machine.Convert(method, typeof(string), "SecondOrderEffectMethod", null));
                sb1st2ndOrderEffect.Append("\t\t</tr>");

                // The nominal stiffness method uses the c0 coefficients, and the nominal curvature
                // method uses the c coefficients; any other method prints neither set.
                if (method == SecondOrderEffectMethodEc2.Nominal_stiffness)
                {
                    sb1st2ndOrderEffect.Append("\t\t<tr>");
                    sb1st2ndOrderEffect.AppendFormat("\t\t\t<td> {0} </td>", PrideZa.Translation.Resources.AddDataENDictionary_TypeOfc0y);
                    sb1st2ndOrderEffect.AppendFormat("\t\t\t<td> {0} </td>", machine.Convert(column, typeof(string), "ValueTypeOfc0Y", null));
                    sb1st2ndOrderEffect.Append("\t\t</tr>");

                    sb1st2ndOrderEffect.Append("\t\t<tr>");
                    sb1st2ndOrderEffect.Append("\t\t\t<td> c<sub>0</sub> y┴ </td>");
                    // Each coefficient row follows the row showing its value type, so the type and
                    // the value appear as a pair for each axis.
                    sb1st2ndOrderEffect.AppendFormat("\t\t\t<td> {0} </td>", converter.Convert(column.Valuec0Y, typeof(double), null, null));
                    sb1st2ndOrderEffect.Append("\t\t</tr>");

                    sb1st2ndOrderEffect.Append("\t\t<tr>");
                    sb1st2ndOrderEffect.AppendFormat("\t\t\t<td> {0} </td>", PrideZa.Translation.Resources.AddDataENDictionary_TypeOfc0z);
                    sb1st2ndOrderEffect.AppendFormat("\t\t\t<td> {0} </td>", machine.Convert(column, typeof(string), "ValueTypeOfc0Z", null));
                    sb1st2ndOrderEffect.Append("\t\t</tr>");

                    sb1st2ndOrderEffect.Append("\t\t<tr>");
                    sb1st2ndOrderEffect.Append("\t\t\t<td> c<sub>0</sub> z┴ </td>");
                    sb1st2ndOrderEffect.AppendFormat("\t\t\t<td> {0} </td>", converter.Convert(column.Valuec0Z, typeof(double), null, null));
                    sb1st2ndOrderEffect.Append("\t\t</tr>");
                }
                else if (method == SecondOrderEffectMethodEc2.Nominal_curvature)
                {
                    sb1st2ndOrderEffect.Append("\t\t<tr>");
                    sb1st2ndOrderEffect.AppendFormat("\t\t\t<td> {0} </td>", PrideZa.Translation.Resources.AddDataENDictionary_TypeOfcy);
                    sb1st2ndOrderEffect.AppendFormat("\t\t\t<td> {0} </td>", machine.Convert(column, typeof(string), "ValueTypeOfcY", null));
                    sb1st2ndOrderEffect.Append("\t\t</tr>");

                    sb1st2ndOrderEffect.Append("\t\t<tr>");
                    sb1st2ndOrderEffect.Append("\t\t\t<td> c y┴ </td>");
                    sb1st2ndOrderEffect.AppendFormat("\t\t\t<td> {0} </td>", converter.Convert(column.ValuecY, typeof(double), null, null));
                    sb1st2ndOrderEffect.Append("\t\t</tr>");

                    sb1st2ndOrderEffect.Append("\t\t<tr>");
                    sb1st2ndOrderEffect.AppendFormat("\t\t\t<td> {0} </td>", PrideZa.Translation.Resources.AddDataENDictionary_TypeOfcz);
                    sb1st2ndOrderEffect.AppendFormat("\t\t\t<td> {0} </td>", machine.Convert(column, typeof(string), "ValueTypeOfcZ", null));
                    sb1st2ndOrderEffect.Append("\t\t</tr>");

                    sb1st2ndOrderEffect.Append("\t\t<tr>");
                    sb1st2ndOrderEffect.Append("\t\t\t<td> c z┴ </td>");
                    sb1st2ndOrderEffect.AppendFormat("\t\t\t<td> {0} </td>", converter.Convert(column.ValuecZ, typeof(double), null, null));
                    sb1st2ndOrderEffect.Append("\t\t</tr>");
                }                
            }

            // The table is closed and handed to AddText on both paths, so even a one-row table is
            // added.
            sb1st2ndOrderEffect.AppendLine("\t</tbody>");
            sb1st2ndOrderEffect.AppendLine("</table></div>");
            AddText(sb1st2ndOrderEffect.ToString());
        }
        #endregion
    }
}

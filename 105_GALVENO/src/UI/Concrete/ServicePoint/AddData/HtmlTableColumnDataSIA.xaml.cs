/*
 * Builds an HTML protocol chapter that describes a column member as hand-written HTML tables. When
 * DataContext becomes an IColumnDataSIA, OnDataContextChanged appends, in order, a general table
 * with length and effective length mode, then either an effective length table or an end
 * restraints table, and last a second order effect table. Each helper reads DataContext again,
 * assembles its markup in a StringBuilder and hands it to AddText. Cell values come from
 * converters, whose parameter string names the field to format.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.SIA;
using GALVENO.Services.MemberData.Concrete.SIA;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Concrete.ServicePoint.AddData.Converters;
using PrideZa.Translation;
using System;
using System.Text;
using System.Windows;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
  /// <summary>
  /// HTML protocol chapter with the column data tables
  /// </summary>
  public class HtmlTableColumnDataSIA : Common.HtmlProtocolChapter
  {
    #region Constructors

    public HtmlTableColumnDataSIA()
    {
      this.DataContextChanged += OnDataContextChanged;
      this.Resources.MergedDictionaries.Add(new ResourceDictionary
      { Source = new Uri("pack://application:,,,/GALVENO.ConcServicePresentation;component/Presenters/AddData/AddDataDictionary.xaml") });
      this.Resources.MergedDictionaries.Add(new ResourceDictionary
      { Source = new Uri("pack://application:,,,/GALVENO.ConcServicePresentation;component/Presenters/AddData/SIA/AddDataSIADictionary.xaml") });
    }

    #endregion Constructors

    #region Properties

    /// <summary>
    /// A negative value gives a heading without a number. Zero or more is shown plus one, so the
    /// default of 0 gives "…: 1" in the column data heading.
    /// </summary>
    internal int SpanIndex { get; set; }

    #endregion Properties

    #region Methods

    #region Events

    /// <summary>
    /// Event handler for DataContext changed
    /// </summary>
    /// <param name="sender">Event sender</param>
    /// <param name="e">Event args</param>
    private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      // A null context or one of any other type appends nothing. The helpers below cast
      // DataContext again and rely on this check having passed.
      var concColMemberData = DataContext as IColumnDataSIA;
      if (concColMemberData == null)
        return;

      ColumnDataTable();

      // Only the bFromSetup value gives the L0y/L0z table; any other value gives the restraints
      // table. Exactly one of the two is emitted.
      if (concColMemberData.EffectiveLength == GALVENO.Services.MemberData.Concrete.InputValue.bFromSetup)
      {
        EffectiveLengthTable();
      }
      else
      {
        RestrainEndsTable();
      }

      // The second order table is emitted in both cases and always comes last.
      SecondOrderTable();
    }

    #endregion Events

    /// <summary>
    /// Get the html table of column data
    /// </summary>
    private void ColumnDataTable()
    {
      // Called only after OnDataContextChanged has checked the type. With any other context this
      // cast is null, and the property reads below would throw.
      var concColMemberData = DataContext as IColumnDataSIA;

      // The capacity of 1000 is only a starting size, and the builder grows if the markup is
      // longer.
      var textBuilderColData = new StringBuilder(capacity: 1000);

      var glConverter = new GLConverter();
      var effectiveLengthConv = new ColumnDataConverter();

      if (SpanIndex < 0)
      {
        textBuilderColData.AppendFormat("<h5> {0} </h5>", PrideZa.Translation.Resources.AddDataDictionary_ColumnData);
      }
      else
      {
        textBuilderColData.AppendFormat("<h5> {0}: {1} </h5>", PrideZa.Translation.Resources.AddDataDictionary_ColumnData, SpanIndex + 1);
      }
      textBuilderColData.AppendLine("<div> <table>");
      textBuilderColData.AppendLine("\t<tbody>");
      // Rows use Append, so each row's cells run together on one line; whitespace does not change
      // how the HTML renders.
      textBuilderColData.Append("\t\t<tr>");
      textBuilderColData.Append("\t\t\t<td style=\"width: 250px\"> L </td>");
      // The cell joins two results from the same converter: the length converted for display and,
      // with the "signOnly" parameter, the text written after it.
      textBuilderColData.AppendFormat("\t\t\t<td style=\"width: 250px\"> {0} {1} </td>",
        glConverter.Convert(concColMemberData.L, typeof(double), null, null), glConverter.Convert(concColMemberData.L, typeof(string), "signOnly", null));
      textBuilderColData.Append("\t\t</tr>");
      textBuilderColData.Append("\t\t<tr>");
      textBuilderColData.AppendFormat("\t\t\t<td> {0} </td>", PrideZa.Translation.Resources.AddDataDictionary_EffectiveLength);
      // A null converter result gives an empty cell rather than an error.
      textBuilderColData.AppendFormat("\t\t\t<td> {0} </td>", string.Format("{0}", effectiveLengthConv.Convert(concColMemberData, typeof(string), "EffectiveLength", null)));
      textBuilderColData.Append("\t\t</tr>");
      textBuilderColData.AppendLine("\t</tbody>");
      textBuilderColData.AppendLine("</table></div>");

      this.AddText(textBuilderColData.ToString());
    }

    /// <summary>
    /// Get the html table of effective length
    /// </summary>
    private void EffectiveLengthTable()
    {
      var concColMemberData = DataContext as IColumnDataSIA;

      var glConverter = new GLConverter();

      var textBuilderColData = new StringBuilder(capacity: 1000);

      textBuilderColData.AppendFormat("<h5> {0} </h5>", PrideZa.Translation.Resources.AddDataDictionary_EffectiveLengthMember);
      textBuilderColData.AppendLine("<div> <table>");
      textBuilderColData.AppendLine("\t<tbody>");
      textBuilderColData.Append("\t\t<tr>");
      // The widths on the first row set both column widths for the whole table.
      textBuilderColData.Append("\t\t\t<td style=\"width: 250px\"> L<sub>0y</sub> </td>");
      textBuilderColData.AppendFormat("\t\t\t<td style=\"width: 250px\"> {0} {1} </td>",
        glConverter.Convert(concColMemberData.L0Y, typeof(double), null, null), glConverter.Convert(concColMemberData.L0Y, typeof(string), "signOnly", null));
      textBuilderColData.Append("\t\t</tr>");
      textBuilderColData.Append("\t\t<tr>");
      // Both effective lengths use the same value and "signOnly" pair as L in the column data
      // table.
      textBuilderColData.Append("\t\t\t<td> L<sub>0z</sub> </td>");
      textBuilderColData.AppendFormat("\t\t\t<td> {0} {1} </td>",
        glConverter.Convert(concColMemberData.L0Z, typeof(double), null, null), glConverter.Convert(concColMemberData.L0Z, typeof(string), "signOnly", null));
      textBuilderColData.Append("\t\t</tr>");
      textBuilderColData.AppendLine("\t</tbody>");
      textBuilderColData.AppendLine("</table></div>");

      this.AddText(textBuilderColData.ToString());
    }

    /// <summary>
    /// Get the html table of restraint ends
    /// </summary>
    private void RestrainEndsTable()
    {
      var concColMemberData = DataContext as IColumnDataSIA;

      var effectiveLengthConv = new ColumnDataConverter();

      var textBuilderColData = new StringBuilder(capacity: 1000);

      textBuilderColData.AppendFormat("<h5> {0} </h5>", PrideZa.Translation.Resources.AddDataDictionary_RestraintsEnds);
      textBuilderColData.AppendLine("<div> <table>");
      textBuilderColData.AppendLine("\t<tbody>");
      textBuilderColData.Append("\t\t<tr>");
      // This header row uses th cells, with one column each for the y and z directions.
      textBuilderColData.AppendFormat("\t\t\t<th style=\"width: 250px\"> {0} </th>", PrideZa.Translation.Resources.AddDataDictionary_DirectionSupp);
      textBuilderColData.Append("\t\t\t<th style=\"width: 150px\">y┴</th>");
      textBuilderColData.Append("\t\t\t<th style=\"width: 150px\">z┴</th>");
      textBuilderColData.Append("\t\t</tr>");
      textBuilderColData.Append("\t\t<tr>");
      // The End row reads the SupportTop values and the Beginning row reads the SupportBottom
      // values, so the top end is listed first.
      textBuilderColData.AppendFormat("\t\t\t<td> {0} </td>", PrideZa.Translation.Resources.AddDataDictionary_End);
      textBuilderColData.AppendFormat("\t\t\t<td> {0} </td>", string.Format("{0}", effectiveLengthConv.Convert(concColMemberData, typeof(string), "SupportTopY", null)));
      textBuilderColData.AppendFormat("\t\t\t<td> {0} </td>", string.Format("{0}", effectiveLengthConv.Convert(concColMemberData, typeof(string), "SupportTopZ", null)));
      textBuilderColData.Append("\t\t</tr>");
      textBuilderColData.Append("\t\t<tr>");
      textBuilderColData.AppendFormat("\t\t\t<td> {0} </td>", PrideZa.Translation.Resources.AddDataDictionary_Beginning);
      textBuilderColData.AppendFormat("\t\t\t<td> {0} </td>", string.Format("{0}", effectiveLengthConv.Convert(concColMemberData, typeof(string), "SupportBottomY", null)));
      textBuilderColData.AppendFormat("\t\t\t<td> {0} </td>", string.Format("{0}", effectiveLengthConv.Convert(concColMemberData, typeof(string), "SupportBottomZ", null)));
      textBuilderColData.Append("\t\t</tr>");
      textBuilderColData.AppendLine("\t</tbody>");
      textBuilderColData.AppendLine("</table></div>");

      this.AddText(textBuilderColData.ToString());
    }

    /// <summary>
    /// Get the html table of second order effect
    /// </summary>
    private void SecondOrderTable()
    {
      var concColMemberData = DataContext as IColumnDataSIA;

      var effectiveLengthConv = new ColumnDataConverter();
      var coeffCon = new CoeffConverter();

      // The imperfection direction converter is given its three translated labels here, before it
      // converts ImperfectionDirection in the imperfection row.
      var colImmperfectionDir = new ColumnDataImperfectionDirection
      {
        MomentResultant = PrideZa.Translation.Resources.AddDataDictionary_MomentResultant,
        BiggerSlenderner = PrideZa.Translation.Resources.AddDataDictionary_BiggerSlenderner,
        FromSetup = PrideZa.Translation.Resources.AddDataDictionary_FromSetup
      };

      var textBuilderColData = new StringBuilder(capacity: 1000);

      textBuilderColData.AppendFormat("<h5> {0} </h5>", PrideZa.Translation.Resources.AddDataDictionary_IIOrderEffect);
      textBuilderColData.AppendLine("<div> <table>");
      textBuilderColData.AppendLine("\t<tbody>");
      textBuilderColData.Append("\t\t<tr>");
      textBuilderColData.AppendFormat("\t\t\t<td style=\"width: 250px\"> {0} - my </td>", PrideZa.Translation.Resources.AddDataSIADictionary_NumVerticalMembers);
      // The vertical member counts are written without a converter, so they appear in their type's
      // default string form.
      textBuilderColData.AppendFormat("\t\t\t<td style=\"width: 250px\"> {0} </td>", concColMemberData.NumberOfVerticalMembersY);
      textBuilderColData.Append("\t\t</tr>");
      textBuilderColData.Append("\t\t<tr>");
      textBuilderColData.AppendFormat("\t\t\t<td> {0} - mz </td>", PrideZa.Translation.Resources.AddDataSIADictionary_NumVerticalMembers);
      textBuilderColData.AppendFormat("\t\t\t<td> {0} </td>", concColMemberData.NumberOfVerticalMembersZ);
      textBuilderColData.Append("\t\t</tr>");
      textBuilderColData.Append("\t\t<tr>");
      textBuilderColData.AppendFormat("\t\t\t<td> {0} </td>", PrideZa.Translation.Resources.AddDataDictionary_ImperfectionDirection);
      // The converter gets no parameter, so its result depends only on the ImperfectionDirection
      // value and the labels set above.
      textBuilderColData.AppendFormat("\t\t\t<td> {0} </td>", colImmperfectionDir.Convert(concColMemberData.ImperfectionDirection, typeof(string), null, null));
      textBuilderColData.Append("\t\t</tr>");
      textBuilderColData.Append("\t\t<tr>");
      textBuilderColData.AppendFormat("\t\t\t<td> {0} </td>", PrideZa.Translation.Resources.AddDataSIADictionary_typeCalcMaxCurvature);
      // The maximum curvature type and both C factors are selected from ColumnDataConverter by
      // parameter name, which must match what the converter recognises.
      textBuilderColData.AppendFormat("\t\t\t<td> {0} </td>", effectiveLengthConv.Convert(concColMemberData, typeof(string), "TypeCalcMaxCurvature", null));
      textBuilderColData.Append("\t\t</tr>");
      textBuilderColData.Append("\t\t<tr>");
      textBuilderColData.AppendFormat("\t\t\t<td> {0} </td>", PrideZa.Translation.Resources.AddDataSIADictionary_FactorCY);
      textBuilderColData.AppendFormat("\t\t\t<td> {0} </td>", effectiveLengthConv.Convert(concColMemberData, typeof(string), "ColumnFactorCYAxis", null));
      textBuilderColData.Append("\t\t</tr>");
      textBuilderColData.Append("\t\t<tr>");
      textBuilderColData.AppendFormat("\t\t\t<td> {0} </td>", PrideZa.Translation.Resources.AddDataSIADictionary_FactorCZ);
      textBuilderColData.AppendFormat("\t\t\t<td> {0} </td>", effectiveLengthConv.Convert(concColMemberData, typeof(string), "ColumnFactorCZAxis", null));
      textBuilderColData.Append("\t\t</tr>");
      textBuilderColData.AppendLine("\t</tbody>");
      textBuilderColData.AppendLine("</table></div>");

      // The markup is appended once per DataContext change, after any tables the earlier helpers
      // added.
      this.AddText(textBuilderColData.ToString());
    }

    #endregion methods
  }
}

/*
 * Renders a TableIntermediateResultsVM as a one-row table with three columns. Ned_fi and Nrd are
 * shown through ForceConverter and Mi_fi through CoeffConverter, under headers written as N and μ
 * with subscripts.
 */
using CI.Common.UnitConverters;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Windows;
using System.Web;

namespace GALVENO.ConcServicePresentation.Presenters.Ec2
{
  public class HtmlTableIntermediateResultsEc2 : HtmlTable
  {
    private readonly TableIntermediateResultsVM Result;
    public HtmlTableIntermediateResultsEc2(TableIntermediateResultsVM values, ResourceDictionary resources) : base(resources)
    {
      Result = values;
    }

    public override SimpleTable Table()
    {
      // The column keys Ned_fi, Nrd and Mi_fi match the property names of
      // TableIntermediateResultsVM, which is the single row object.
      TableColumnDefinition columnCapacity = new TableColumnDefinition("Ned_fi", ProtocolHelpersCs.WriteSubscriptValue("N", "ed,fi"), new ForceConverter());
      TableColumnDefinition columnDemand = new TableColumnDefinition("Nrd", ProtocolHelpersCs.WriteSubscriptValue("N", "Rd"), new ForceConverter());
      TableColumnDefinition columnLimitValue = new TableColumnDefinition("Mi_fi", ProtocolHelpersCs.WriteSubscriptValue("μ","fi"), new CoeffConverter());
     
      List<TableColumnDefinition> columns = new List<TableColumnDefinition>
      {
        columnCapacity,
        columnDemand,
        columnLimitValue

      };

      List<object> rows = new List<object>();
      // The view model itself is the only row, so the table built here has exactly one row.
      rows.Add(Result);

      if (rows.Count == 0) return null;
      return new SimpleTable(rows, columns);

    }

  }


}

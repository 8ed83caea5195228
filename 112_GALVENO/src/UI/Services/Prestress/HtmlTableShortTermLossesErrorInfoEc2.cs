/*
 * Builds a one-row, one-column SimpleTable with alternating row backgrounds that shows the
 * short-term loss error text of a single TendonLossesViewModel. It returns null when that text is
 * empty.
 */
using System;
using System.Windows;
using System.Collections.Generic;

using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;


namespace GALVENO.UI.Services.Prestress
{
	public class HtmlTableShortTermLossesErrorInfoEc2 : HtmlTable
  {
    private TendonLossesViewModel tendonResult;

    public HtmlTableShortTermLossesErrorInfoEc2(System.Windows.ResourceDictionary resources, TendonLossesViewModel tendonResult)
      : base(resources)
    {
      this.tendonResult = tendonResult;
    }


    public override SimpleTable Table()
    {
      // The column is tied to the ErrorInfoSTL property of the row object.
      var column = new TableColumnDefinition("ErrorInfoSTL");
      List<TableColumnDefinition> listDefinitions = new List<TableColumnDefinition>();
      listDefinitions.Add(column);
      var list = new List<object>()
        {
          tendonResult
        };
      // A null ErrorInfoSTL is not equal to String.Empty, so a table is still built in that case.
      if (list.Count == 0 || tendonResult.ErrorInfoSTL == String.Empty)
        return null;
      return new SimpleTable(list, listDefinitions) { UseAlternatingRowBackground = true };

    }
  }
}

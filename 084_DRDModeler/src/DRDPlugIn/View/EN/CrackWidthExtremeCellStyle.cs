/*
 * Picks a cell style for a Telerik grid of crack width check results: BoldStyle for a cell whose
 * column matches one of the row's extremes, otherwise NormalStyle.
 */
namespace DRDModeler.DRDPlugIn.View.EN {
  using System.Linq;
  using System.Windows;
  using System.Windows.Controls;
  using Telerik.Windows.Controls;
  using Telerik.Windows.Controls.GridView;
  using GALVENO;

  public class CrackWidthExtremeCellStyle : StyleSelector {
    public CrackWidthExtremeCellStyle() {

    }
    #region Overriden IStyleSelector Methods

    public override Style SelectStyle(object item, DependencyObject container) {
      var cell = container as GridViewCell;
      // A null column name results when the container is not a GridViewCell or has no column, and
      // it still reaches the service calls.
      string columnName = cell != null && cell.Column != null ? cell.Column.UniqueName : null;
      if (item is CrackWidthCheckResDataVM lim) {
        // A true result from ColumnListForBoldStyle means the extremes are never consulted for
        // that column.
        if (!EcisServices.DesignerUIService.ColumnListForBoldStyle(columnName)) {
          // A null extremes list, or a row of any other type, ends at NormalStyle.
          if (lim.GetExtremesToShow() != null) {
            if (lim.GetExtremesToShow().Any(c => DesignerUIService.Extreme_with_key_equals(c, columnName))) {
              return this.BoldStyle;
            }
          }
        }
      }
      return this.NormalStyle;
    }
    #endregion //Overriden Methods

    #region Properties
    public Style BoldStyle { get; set; }
    public Style NormalStyle { get; set; }
    #endregion //Properties
  }
}

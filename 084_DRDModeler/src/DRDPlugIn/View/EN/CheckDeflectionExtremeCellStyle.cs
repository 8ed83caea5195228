/*
 * Picks a cell style for a Telerik grid of deflection check results: BoldStyle when the cell's
 * column matches one of the row's extremes, NormalStyle otherwise.
 */
namespace DRDModeler.DRDPlugIn.View.EN {
  using System.Linq;
  using System.Windows;
  using System.Windows.Controls;
  using Telerik.Windows.Controls;
  using Telerik.Windows.Controls.GridView;
  using GALVENO;

  public class CheckDeflectionExtremeCellStyle : StyleSelector {
    public CheckDeflectionExtremeCellStyle() {

    }
    #region Overriden IStyleSelector Methods

    public override Style SelectStyle(object item, DependencyObject container) {
      var cell = container as GridViewCell;
      // A container that is not a GridViewCell, or a cell without a column, gives a null column
      // name, which is still passed on to the service calls.
      string columnName = cell != null && cell.Column != null ? cell.Column.UniqueName : null;
      if (item is DeflectionCheckResDataVM lim) {
        // When ColumnListForBoldStyle returns true for the column, the extremes are not checked
        // and the cell keeps NormalStyle.
        if (!EcisServices.DesignerUIService.ColumnListForBoldStyle(columnName)) {
          // A null extremes list, like any row that is not a DeflectionCheckResDataVM, falls
          // through to NormalStyle.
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

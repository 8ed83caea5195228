/*
 * Ribbon gallery that forwards each picked item to base handling and then clears the selection, so
 * no item stays selected.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Fluent;
namespace GALVENO.UI.Concrete.ServicePoint.ToolBar.Ribbon
{
  public class UnselectableInRibbonGallery  : InRibbonGallery {

    public UnselectableInRibbonGallery(): base() {
    }

    protected override void OnSelectionChanged(SelectionChangedEventArgs e) {
      if (e.AddedItems.Count > 0) {
        Object selectedObj = e.AddedItems[0];
        // Picking the remembered item again is swallowed and forgets it, so the next pick is
        // forwarded.
        if(current == selectedObj) {
          current = null;
          this.SelectedItem = null;
          return;
        }
        base.OnSelectionChanged(e);
        current = selectedObj;
        this.SelectedItem = null;
      }
    }
    private object current;
  }
}

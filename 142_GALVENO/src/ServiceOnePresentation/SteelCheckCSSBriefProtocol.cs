/*
 * Protocol chapter view that shows its DataContext in setupListControl. The constructor subscribes
 * to DataContextChanged, so each new DataContext that is enumerable becomes the list's
 * ItemsSource.
 */
using GALVENO.UI.Common;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using System.Windows.Markup;
using System.Collections;

namespace GALVENO.ServiceOnePresentation
{
  /// <summary>
  /// Interaction logic for SteelCheckCSSBriefProtocol.xaml
  /// </summary>
  public partial class SteelCheckCSSBriefProtocol : ProtocolChapter
  {
    public SteelCheckCSSBriefProtocol()
    {
      InitializeComponent();
      this.DataContextChanged += new System.Windows.DependencyPropertyChangedEventHandler(OnDataContextChanged);
    }
    

    private void SetItemsSource()
    {
      // A DataContext that is not enumerable, including null, leaves the previous ItemsSource in
      // place, so stale items can remain visible.
      if (this.DataContext is IEnumerable)
      {
        setupListControl.ItemsSource = this.DataContext as IEnumerable;
      }
    }

    private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      (sender as SteelCheckCSSBriefProtocol).SetItemsSource();
    }
  }
}

/*
 * Code-behind for a user control: its button click makes the CombinationCheckVM data context save
 * to file, and SaveAsEnable shows or collapses that button.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Services.Nonconformities
{
  /// <summary>
  /// Interaktionslogik für CombinationCheckPresenter.xaml
  /// </summary>
  public partial class CombinationCheckPresenter : UserControl
  {
    public CombinationCheckPresenter( )
    {
      InitializeComponent( );
    }

    private void Button_Click(object sender, RoutedEventArgs e)
    {
      // A null or differently typed DataContext makes the click do nothing.
      if (this.DataContext != null && this.DataContext is CombinationCheckVM)
      {
        ( this.DataContext as CombinationCheckVM ).SaveToFile( );
      }
    }

    public bool SaveAsEnable
    {
      get
      {
        return saveButon.Visibility == Visibility.Visible;
      }

      set
      {
        // Collapsed, rather than Hidden, frees the button's layout space.
        saveButon.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
      }
    }
  }
}

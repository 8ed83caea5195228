/*
 * Code-behind for a user control whose button click makes an ImportNonConformityVM data context
 * save to file; SaveAsEnable toggles that button between visible and collapsed.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Services.Nonconformities
{
  /// <summary>
  /// Interaktionslogik für ImportNonConformityPresenter.xaml
  /// </summary>
  public partial class ImportNonConformityPresenter : UserControl
  {
    public ImportNonConformityPresenter( )
    {
      InitializeComponent( );
    }

    private void Button_Click(object sender, RoutedEventArgs e)
    {
      // Any other DataContext, or none, leaves the click without effect.
      if (this.DataContext != null && this.DataContext is ImportNonConformityVM)
      {
        ( this.DataContext as ImportNonConformityVM ).SaveToFile( );
      }
    }

    public bool SaveAsEnable
    {
      get
      {
        // Only Visible counts as enabled, so a Hidden button also reads false.
        return saveButon.Visibility == Visibility.Visible;
      }

      set
      {
        saveButon.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
      }
    }
  }
}

/*
 * Code-behind that only loads the ItemsControl's markup.
 */
using System.Windows.Controls;
using ListView = System.Windows.Controls.ListView;
using System.Windows;

namespace ConModeler.ConnectionPlugIn
{
  public partial class NonconformityView : ItemsControl
  {
    public NonconformityView()
    {
      InitializeComponent();
    }
  }
}

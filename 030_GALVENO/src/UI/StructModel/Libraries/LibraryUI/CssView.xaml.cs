/*
 * Hosts a 2D scene control and draws in it whatever cross-section arrives as the view's
 * DataContext. The controller is created after InitializeComponent because sceneControl2D1 comes
 * from the XAML and is only set once that call has run.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.UI.StructModel.Libraries.LibraryUI
{
  /// <summary>
  /// Interaction logic for CssView.xaml
  /// </summary>
  public partial class CssView : UserControl
  {
    private CssPresentation2DControler Controler { get; set; }

    public CssView()
    {
      InitializeComponent();
      this.DataContextChanged += new DependencyPropertyChangedEventHandler(CssView_DataContextChanged);
      Controler = new CssPresentation2DControler(sceneControl2D1);
    }

    void CssView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      // A null or non-cross-section DataContext leaves the last drawing on screen.
      var css = e.NewValue as ICrossSection;
      if (css != null)
      {
        Controler.PresentCrossSection(css);
      }
    }
  }
}

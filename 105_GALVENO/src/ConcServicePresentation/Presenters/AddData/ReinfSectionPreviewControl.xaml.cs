/*
 * Code-behind for a control that previews a reinforced section in a 2D scene control. The
 * constructor turns off the coordinate shape, and the Loaded handler copies the preview view
 * model's scene into the presenter and zooms.
 */
using CI.ControlLibraryWpf;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters.AddData
{
  /// <summary>
  /// Interaction logic for ReinfSectionPreviewControl.xaml
  /// </summary>
  public partial class ReinfSectionPreviewControl : ObjectPresentationControl
  {
    public ReinfSectionPreviewControl()
    {
      this.InitializeComponent();
      this.sceneControl2D.PresenterScene.CoordShapeFlag = WpfPresenterScene2D.StatusCoordShape.None;
    }

    private void ReinfSection_Loaded(object sender, RoutedEventArgs e)
    {
      // Any other data context leaves the presenter empty. The scene is only read here, so a later
      // change to it is not shown.
      if (!(this.DataContext is ReinfSectionPreviewVM dataContext))
        return;
      this.sceneControl2D.PresenterScene.RewriteScene(dataContext.Scene, true);
      this.sceneControl2D.PresenterScene.ZoomAll(3);
    }
  }
}

using CI.ControlLibraryWpf;
using CI.SceneDrw2D;
using System.Windows;
using System.Windows.Controls;
using Veldazo;
using GALVENO.UI.Services.Concrete.ReinforcedSection;

namespace GALVENO.ConcServicePresentation
{
  /// <summary>
  /// Interaction logic for InputLoadTwoWaySlabPicture.xaml
  /// </summary>
  public partial class InputLoadTwoWaySlabPicture : UserControl
  {
    /// <summary>
    /// InitScene fills this scene and Loaded pushes it to the control. InitScene must therefore run
    /// before the control loads for the slab to appear.
    /// </summary>
    private Scene2D scene = new Scene2D();

    public InputLoadTwoWaySlabPicture()
    {
      InitializeComponent();
    }

    /// <remarks> The method change the orientation of the x,y indicator and settings <see cref="WpfPresenterScene2D.CoordShapeFlag"/> value to <see cref="WpfPresenterScene2D.StatusCoordShape.LD"/> </remarks>
    public void InitScene(GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection reinfSection, SetupPresenter mySetupPresenter, GALVENO.StructModel.Structure.TwoWaySlabType twoWaySlabType)
    {
      ReinfSectionPresenter3D.PresentTwoWaySlab(reinfSection, this.scene, mySetupPresenter, twoWaySlabType);
      this.SceneControl2D.PresenterScene.CoordShapeFlag = WpfPresenterScene2D.StatusCoordShape.LD;
    }

    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
      // The scene is rewritten before zooming so that the zoom fits the graphics just drawn.
      this.SceneControl2D.PresenterScene.RewriteScene(this.scene, true);
      this.SceneControl2D.PresenterScene.ZoomAll(PresenterCameraZoom2D.AdaptationGraphics);
    }
  }
}

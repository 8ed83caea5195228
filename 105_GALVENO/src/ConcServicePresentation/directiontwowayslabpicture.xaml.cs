/*
 * Draws a reinforced section with its two-way slab direction in a 2D scene control. InitScene
 * fills the private scene, and the Loaded handler renders it and zooms to fit. InitScene therefore
 * has to be called before the control loads for the picture to appear.
 */
using System.Windows;
using System.Windows.Controls;
using GALVENO.Concrete.SingleCheckProject;
using CI.SceneDrw2D;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.Analysis;

namespace GALVENO.ConcServicePresentation
{
  /// <summary>
  /// Interaction logic for DirectionTwoWaySlabPicture.xaml
  /// </summary>
  public partial class DirectionTwoWaySlabPicture : UserControl
  {
    Scene2D scene = new Scene2D();

    public DirectionTwoWaySlabPicture()
    {
      InitializeComponent();
    }

    public void InitScene(GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection reinfSection, SetupPresenter mySetupPresenter, GALVENO.StructModel.Structure.TwoWaySlabType twoWaySlabType)
    {
      ReinfSectionPresenter3D.PresentDirectionTwoWaySlab(reinfSection, scene, mySetupPresenter, twoWaySlabType);
      SceneControl2D.PresenterScene.CoordShapeFlag = ControlLibraryWpf.WpfPresenterScene2D.StatusCoordShape.NoScale;
    }

    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
	    // Shows whatever InitScene put into the scene; if InitScene has not run yet, the scene is
	    // still empty.
	    SceneControl2D.PresenterScene.RewriteScene(scene, true);
	    SceneControl2D.PresenterScene.ZoomAll(3);
    }
  }
}

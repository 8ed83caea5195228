/*
 * Builds a new 2D scene for a cross-section through a CrossSectionPresenter and passes it to the
 * SetScene method of the SceneControl2D given to the constructor; each call starts from an empty
 * scene.
 */
using CI.ControlLibraryWpf;
using GALVENO.StructModel.Libraries.CrossSection;
using CI.SceneDrw2D;
using CI.GeometryDrw2D;
using GALVENO.UI.Presentation2D.CrossSection;
using CI.Geometry2D;

namespace GALVENO.UI.StructModel.Libraries.LibraryUI
{
  class CssPresentation2DControler
  {
    private SceneControl2D Scene2D { get; set; }
    public CssPresentation2DControler(SceneControl2D scene2D)
    {
      Scene2D = scene2D;
    }
    public void PresentCrossSection(ICrossSection css)
    {
      Scene2D scene = new Scene2D();
      CrossSectionPresenterSetup setup = new CrossSectionPresenterSetup();
      setup.Size.SetEmpty();
      // The presenter is not kept; only the scene it was given is handed to the control.
      CrossSectionPresenter presenter = new CrossSectionPresenter(css, scene, setup, true);
      Scene2D.SetScene(scene, true);
    }
  }
}

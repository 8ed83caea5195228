/*
 * Holds one reinforced section and a rotation and turns them into a 2D scene for the preview
 * control. The constructor creates the presenter setup, the drawing setup and an empty scene, then
 * draws at once, so Scene is filled before a view reads it. RefreshScene is the only place the
 * drawing is made, and nothing here calls it again, so later changes to the section are not
 * redrawn.
 */
using GALVENO.Concrete.ReinforcedSection.Proxy;
using GALVENO.Concrete.ReinforcedSection.Proxy3D;
using GALVENO.Concrete.ReinforcedSection.SpatialProxy;
using GALVENO.Concrete.ServicePoint;
using GALVENO.Concrete.Setup.ConcSet;
using GALVENO.Concrete.Setup.ConfSet.Factors;
using GALVENO.Concrete.Setup.ConfSet.SynthesisExpos;
using GALVENO.Concrete.Setup.Steel;
using CI.DataModel;
using GALVENO.MaterialData;
using CI.Common.NugetVersion;
using CI.ProjectData;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ReinforcedSection.Properties;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Setup;
using GALVENO.UI.Concrete;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.UI.Concrete.ServicePoint.SpatialProxy;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using System;

namespace GALVENO.ConcServicePresentation.Presenters.AddData
{
  /// <summary>
  /// The section and rotation are fixed for the object's lifetime because neither has a setter.
  /// </summary>
  public class ReinfSectionPreviewVM { private IReinforcedSection reinfSection;
    private Scene2D scene;
    private SetupPresenter setupPresenter;
    private ReinfSectDrawingSetup drawingSetup;
    private double lcsRotation;

    public ReinfSectionPreviewVM(IReinforcedSection reinfSection, double lcsRotation)
    {
      this.reinfSection = reinfSection;
      this.lcsRotation = lcsRotation;
      this.setupPresenter = new SetupPresenter();
      this.drawingSetup = new ReinfSectDrawingSetup();
      this.scene = new Scene2D();
      this.RefreshScene();
    }

    /// <summary>
    /// Replacing Scene raises no notification and does not redraw. Setting it to null makes
    /// RefreshScene do nothing.
    /// </summary>
    public Scene2D Scene { get => this.scene; set => this.scene = value; }

    /// <summary>
    /// Read through IModelItem, so the section passed in must implement that interface or the cast
    /// throws.
    /// </summary>
    public string ReinfSectionName => ((IModelItem) this.reinfSection).Name;

    private void RefreshScene()
    {
      if (this.scene == null)
        return;
      this.Scene.ClearItems();
      // Copied into the drawing setup before Present so the drawing uses the rotation given to the
      // constructor.
      this.drawingSetup.LcsRotation = this.lcsRotation;
      // Draws only this section into the cleared scene. The second section argument is null.
      ReinfSectionPresenter.Present(this.reinfSection, (IReinforcedSection) null, this.scene, this.setupPresenter, string.Empty, (Func<object, object>) null, this.drawingSetup, "", true);
    }
  }
}

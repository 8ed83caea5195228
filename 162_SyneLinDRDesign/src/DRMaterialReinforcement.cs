/*
 * Adds a bar surface to the base design material for the library's reinforcement interface; the
 * Eurocode 2 subclass exposes this stored value as its surface type.
 */
namespace SyneLin.DRDesign {
  using CI.Geometry2D;
  using GALVENO.StructModel.Libraries.Material;


  public class DRMaterialReinforcement : DRMaterial, IMatReinforcement {
    private ReinfBarSurface surface_;

    public DRMaterialReinforcement() {
    }

    /// <summary>
    /// Not validated; whatever value is assigned is returned unchanged.
    /// </summary>
    public ReinfBarSurface BarSurface {
      get { return surface_; }
      set { surface_ = value; }
    }

    public IPolygon2D GetThermalSpecificHeatCurvature() {
      throw new System.NotImplementedException();
    }

    public IPolygon2D GetThermalConductivityCurvature() {
      throw new System.NotImplementedException();
    }

    public IPolygon2D GetThermalExpansionCurvature() {
      throw new System.NotImplementedException();
    }

    public IPolygon2D GetThermalStrainCurvature() {
      throw new System.NotImplementedException();
    }

    public ITemperatureCurve2D GetThermalStressStrainDiagram(double temperature) {
      throw new System.NotImplementedException();
    }
  }
}

/*
 * Holds a structural steel's yield and ultimate strengths and its stress-strain curve as plain
 * values. GetFy, GetFu and SetFy take a thickness but ignore it here. They are virtual, so a
 * subclass such as DRMaterialSteelEc3 can send thicknesses above 0.04 to other values.
 */
namespace SyneLin.DRDesign {
  using CI.Geometry2D;
  using GALVENO.StructModel.Libraries.Material;

  public class DRMaterialSteel : DRMaterial, IMatSteel {

    public DRMaterialSteel() {
    }

    //Material steel properties
    private double fy_;
    private double fu_;
    private MaterialStressStrainCurve curve_;

    public double fy {
      get { return fy_; }
      set { fy_ = value; }
    }

    public double fu {
      get { return fu_; }
      set { fu_ = value; }
    }

    public MaterialStressStrainCurve StressStrainCurve {
      get { return curve_; }
      set { curve_ = value; }
    }

    public virtual double GetFy(double thickness) {
      return fy;
    }

    public virtual double GetFu(double thickness) {
      return fu;
    }

    public virtual void SetFy(double fy, double thickness) {
      // Writes the single fy whatever the thickness, so a later GetFy for any thickness returns
      // this value.
      this.fy = fy;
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

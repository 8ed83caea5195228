/*
 * Stores Eurocode 2 reinforcing steel values (fyk, the ftk/fyk ratio and the ultimate strain) for
 * the library's reinforcement interfaces and works out design values from them on request. Class,
 * Type, Fabrication and Ftk return fixed values and ignore assignments, so the tensile strength is
 * available only through FuReinf or CalcFtk.
 */
namespace SyneLin.DRDesign {
  using CI.Geometry2D;
  using GALVENO.StructModel.Libraries.Material;
  using GALVENO.StructModel.Libraries.Material.ECEN;

  public class DRMaterialReinforcementEc2 : DRMaterialReinforcement, IMatReinforcementECEN, IMatReinforcementCheck {
    public DRMaterialReinforcementEc2() {
    }

    //Variables
    private double fyk;
    private double coeffFtkByFyk_;
    private double epsuk_;
    private ReinfDiagramType iType;

    public double Fy {
      get { return fyk; }
    }

    public double Fyk {
      get { return fyk; }
      set { fyk = value; }
    }

    public double CoeffFtkByFyk {
      get { return coeffFtkByFyk_; }
      set { coeffFtkByFyk_ = value; }
    }
    public double Epsuk {
      get { return epsuk_; }
      set { epsuk_ = value; }
    }
    public double Ftk {
      get { return double.NaN; }
      set { }
    }

    public ReinfClass Class {
      get { return ReinfClass.A; }
      set { }
    }
    public ReinfType Type {
      get { return ReinfType.B500; }
      set { }
    }

    ReinfBarSurface IMatReinforcementECEN.SurfaceType => BarSurface;
    public ReinfFabrication Fabrication {
      get { return ReinfFabrication.WrithenBar; }
      set { }
    }
    public ReinfDiagramType DiagramType {
      get { return iType; }
      set { iType = value; }
    }

    [System.Obsolete]
    public ReinfFireDiagramType FireDiagramType {
      get { return ReinfFireDiagramType.PlainBar; }
      set { }
    }

    public IPolygon2D UserDiagram {
      get { return null; }
      set { }
    }

    public double CalcFyd(double gammas) {
      double res = 0;
      // A zero partial factor gives 0 instead of a division by zero; Fyk 500e6 with gammas 1.15
      // gives about 434.8e6.
      if (gammas != 0) {
        res = Fyk / gammas; ;
      }
      return res;
    }

    public double CalcFtk(double fyd, double coeffFtkByFyk) {
      // Multiplies whatever strength is passed and has no link to Fyk or CoeffFtkByFyk; 434.8e6
      // with 1.08 gives about 469.6e6.
      return fyd * coeffFtkByFyk;
    }

    public double CalcEpsud(double epsuk, double coeffepsudByepsuk) {
      // Example: 0.05 with 0.9 gives 0.045.
      return epsuk * coeffepsudByepsuk;
    }

    //IMatReinforcementCheck

    /// <summary>The characteristic tensile strength ftk = k fyk.</summary>
    public double FuReinf => Fyk * CoeffFtkByFyk;

    public double EpsilonUk => Epsuk;
  }
}

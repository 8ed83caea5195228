/*
 * Keeps the Eurocode 2 prestressing steel values of a design material and maps them onto the
 * library's prestress and reinforcement-check interfaces. Fpk drives Fy, FuReinf, CalcFpd and the
 * relaxation comparative strength, and Production alone decides RelaxationClass. The relaxation
 * table comes from the base class and is cached after its first successful cast. The equivalent
 * diameter is worked out on each call from the wire count, Diameter and Area.
 */
namespace SyneLin.DRDesign {
  using CI.Geometry2D;
  using GALVENO.StructModel.Libraries.Material;
  using GALVENO.StructModel.Libraries.Material.ECEN;
  using System.Collections.Generic;

  public class DRMaterialPrestressSteelEc2 : DRMaterialPrestressSteel, IMatPrestressSteelECEN, IMatReinforcementCheck {
    public DRMaterialPrestressSteelEc2() {
    }

    //Variables
    private double ifPk_;    // The strength of a prestressing strand.
    private double ifP01k_;
    private double iEpsuk_;
    private ReinfDiagramType iType;
    private PrestressSteelType iPrestressSteelType;
    private SurfaceCharacteristicType surfaceCharacteristic_;
    private ProductionType iProductionType;

    private IRelaxationTableEN relaxationEN_;

    //IMatPrestressSteelECEN

    public double Fpk {
      get { return ifPk_; }
      set { ifPk_ = value; }
    }

    public double Fp01k {
      get { return ifP01k_; }
      set { ifP01k_ = value; }
    }

    public double Epsuk {
      get { return iEpsuk_; }
      set { iEpsuk_ = value; }
    }

    public ReinfDiagramType DiagramType {
      get { return iType; }
      set { iType = value; }
    }

    /// <summary>
    /// Type and TypePrestressSteel share one field and are reachable only through
    /// IMatPrestressSteelECEN, so code holding the class type must cast to the interface to set it.
    /// </summary>
    PrestressSteelType IMatPrestressSteelECEN.Type {
      get { return iPrestressSteelType; }
      set { iPrestressSteelType = value; }
    }

    PrestressSteelType IMatPrestressSteelECEN.TypePrestressSteel => iPrestressSteelType;

    public SurfaceCharacteristicType SurfaceCharacteristic {
      get { return surfaceCharacteristic_; }
      set { surfaceCharacteristic_ = value; }
    }

    public RelaxationClassType RelaxationClass {
      // Derived from Production on every read, so it has no field of its own.
      get { return ConvertToRelaxationClass(); }
    }

    public ProductionType Production {
      get { return iProductionType; }
      set { iProductionType = value; }
    }

    public RelaxationTableECENType RelaxationTableType {
      // Always ByClass.
      get { return RelaxationTableECENType.ByClass; }
      set { throw new System.NotImplementedException(); }
    }

    public IPolygon2D UserDiagram {
      get { return null; }
      set { }
    }

    //IMatPrestressSteelCheck

    public bool CalculateDependentValues {
      get { return false; }
      set { throw new System.NotImplementedException(); }
    }

    public double Fm {
      // Fm, Fp01, Agt and Fr always read 0.
      get { return 0; }
      set { throw new System.NotImplementedException(); }
    }

    public double Fp01 {
      get { return 0; }
      set { throw new System.NotImplementedException(); }
    }

    public double Agt {
      get { return 0; }
      set { throw new System.NotImplementedException(); }
    }

    public double Fr {
      get { return 0; }
      set { throw new System.NotImplementedException(); }
    }

    //NEW PROPERTIES

    public IRelaxationTableByTableEN RelaxationTableByTable {
      // Null when the base relaxation table does not implement IRelaxationTableByTableEN.
      get { return base.RelaxationTable as IRelaxationTableByTableEN; }
    }

    //VIRTUAL METHODS

    public double Fy {
      get { return ifPk_; }
    }

    //METHODS

    public double CalcFpd(double gammasp) {
      double res = 0;
      // A zero partial factor returns 0 instead of dividing; Fpk 1860e6 with gammasp 1.15 gives
      // about 1617e6.
      if (gammasp != 0) {
        res = Fpk / gammasp; ;
      }

      return res;
    }

    public void UpdateRelaxationTable(IMatPrestressSteelECEN from) {
      throw new System.NotImplementedException();
    }

    //PROTECTED
    private RelaxationClassType ConvertToRelaxationClass() {
      // Any production type other than the two wire and two bar types maps to low-relaxation
      // strand.
      if (Production == ProductionType.WireAS || Production == ProductionType.WireDS)
        return RelaxationClassType.Wire;
      else if (Production == ProductionType.BarHR || Production == ProductionType.BarCD)
        return RelaxationClassType.Bar;
      else
        return RelaxationClassType.StrandLowRelaxation;
    }

    public IList<SurfaceCharacteristicType> GetAvailableSurfaceCharacteristics() {
      throw new System.NotImplementedException();
    }

    //OVERRIDERS
    protected override IRelaxationTable GetRelaxationTable() {
      // Caches the cast result. While the base table is not an IRelaxationTableEN the cache stays
      // null, so the base is asked again on every call and null is returned.
      return relaxationEN_ ?? (relaxationEN_ = base.GetRelaxationTable() as IRelaxationTableEN);
    }

    protected override double GetEquivalentDiameter() {
      double equivalentDiameter;
      // Example: a 7-wire strand with Diameter 0.015 gives 0.015 / 3 * 1.75 = 0.00875, and a
      // 3-wire one with Diameter 0.01 gives 0.005 * 1.2 = 0.006. Any other wire count falls back
      // to 1.6 * sqrt(Area).
      if (NumberOfWires == 3) {
        double r = Diameter / 2;
        equivalentDiameter = 1.2 * r;
      } else if (NumberOfWires == 7) {
        double r = Diameter / 3;
        equivalentDiameter = 1.75 * r;
      } else {
        equivalentDiameter = 1.6 * GetDiameterByArea(GetArea(), 0.5);
      }

      return equivalentDiameter;
    }

    protected override double GetRelaxationComparativeStrength() {
      // Relaxation is compared against Fpk, the same value that Fy reports.
      return ifPk_;
    }

    //IMatReinforcementCheck

    public double FuReinf => Fpk;

    public double EpsilonUk => Epsuk;

    private double GetArea() {
      return Area;
    }

    /// <summary>
    /// The diameter taken from an area as area to the given power: with 0.5, EN 1992-1-1's
    /// equivalent diameter 1.6 * sqrt(A) of a tendon other than a 3- or 7-wire strand.
    /// </summary>
    private static double GetDiameterByArea(double area, double exponent) {
      return System.Math.Pow(area, exponent);
    }
  }
}

/*
 * Holds the Eurocode 2 concrete values of a design material in plain fields and exposes them
 * through the library's concrete interfaces. Most strength and strain properties read and write
 * their field directly, while the rest return a fixed value or NaN and discard what is set. Design
 * strengths and the strains chosen by diagram type are worked out from those fields on each call.
 * A changed Fck or DiagramType therefore takes effect at once, with no recalculation step.
 */
namespace SyneLin.DRDesign {
  using CI.Geometry2D;
  using GALVENO.StructModel.Libraries.Material;
  using GALVENO.StructModel.Libraries.Material.ECEN;

  public class DRMaterialConcreteEc2 : DRMaterialConcrete, IMatConcreteECEN, IMatConcreteCheck {
    //VARIABLES        
    private double fck_;
    private double iFctk005_;
    private double iFctm_;
    /// <summary>
    /// Backs Fcm only; it is unrelated to Fc, which returns Fck.
    /// </summary>
    private double icFc_;
    private double iEpsc2_;
    private double iEpsc3_;
    private double iEpscu2_;
    private double iEpscu3_;
    private double iEcm_;
    private double iNFactor_;
    /// <summary>
    /// Chooses between the c3 and c2 strains in GetEc and GetEcu; until it is set it holds the
    /// enum's default value.
    /// </summary>
    private ConcDiagramType iType;

    public DRMaterialConcreteEc2() {
    }

    //IMatConcreteCheck

    public bool CalculateDependentValues {
      // Always false and the setter discards the value, so values such as Fctm or Ecm are never
      // derived from Fck here and must each be assigned.
      get { return false; }
      set { }
    }

    //IMatConcreteECEN

    public double Fck {
      get { return fck_; }
      set { fck_ = value; }
    }

    public double Ecm {
      get { return iEcm_; }
      set { iEcm_ = value; }
    }

    public double Epsc1 {
      // Epsc1, Epscu1, Fctk_0_95 and StoneDiameter always read NaN whatever is assigned, so any
      // arithmetic on them yields NaN.
      get { return double.NaN; }
      set { }
    }

    public double Epsc2 {
      get { return iEpsc2_; }
      set { iEpsc2_ = value; }
    }

    public double Epsc3 {
      get { return iEpsc3_; }
      set { iEpsc3_ = value; }
    }

    public double Epscu1 {
      get { return double.NaN; }
      set { }
    }

    public double Epscu2 {
      get { return iEpscu2_; }
      set { iEpscu2_ = value; }
    }

    public double Epscu3 {
      get { return iEpscu3_; }
      set { iEpscu3_ = value; }
    }

    public double Fctm {
      get { return iFctm_; }
      set { iFctm_ = value; }
    }

    public double Fctk_0_05 {
      get { return iFctk005_; }
      set { iFctk005_ = value; }
    }

    public double Fctk_0_95 {
      get { return double.NaN; }
      set { }
    }

    public double NFactor {
      get { return iNFactor_; }
      set { iNFactor_ = value; }
    }

    public double Fcm {
      get { return icFc_; }
      set { icFc_ = value; }
    }

    public double StoneDiameter {
      get { return double.NaN; }
      set { }
    }

    public ConcCementClass CementClass {
      // CementClass and AggregateType return fixed values and ignore assignments.
      get { return ConcCementClass.R; }
      set { }
    }

    public ConcAggregateType AggregateType {
      get { return ConcAggregateType.Quartz_Granite; }
      set { }
    }

    public ConcDiagramType DiagramType {
      get { return iType; }
      set { iType = value; }
    }

    //PROPERTIES

    public double Fc {
      // Fc and Fct are read-only aliases of Fck and Fctm.
      get { return fck_; }
    }

    public double Fct {
      get { return iFctm_; }
    }

    [System.Obsolete]
    public ConcFireDiagramType FireDiagramType {
      get { return ConcFireDiagramType.Other; }
      set { }
    }

    public bool SilicaFume {
      get { return false; }
      set { }
    }

    public bool PlainConcreteDiagram {
      get { return false; }
      set { }
    }

    public IPolygon2D UserDiagram {
      get { return null; }
      set { }
    }

    public double Fcd(double alpha, double gamma) {
      // Example: alpha 1.0, Fck 30e6 and gamma 1.5 give 20e6. A gamma of zero does not throw; the
      // double division gives infinity, or NaN when Fck is also zero.
      return alpha * Fck / gamma;
    }

    public double Fctd(double alpha, double gamma) {
      // Uses the 5% fractile Fctk_0_05 rather than Fctm; alpha 1.0, Fctk_0_05 2.0e6 and gamma 1.5
      // give about 1.33e6.
      return alpha * Fctk_0_05 / gamma;
    }

    public double Fcd_t(double alpha, double gamma, double time, bool test3days, bool highStrength) {
      throw new System.NotImplementedException();
    }

    public double FcdFat(double alpha, double gamma, double t0, double k1, bool highStrength,
      double denominator) {
      throw new System.NotImplementedException();
    }

    public double Fctd_t(double alpha, double gamma, double time, bool highStrength) {
      throw new System.NotImplementedException();
    }

    public double Fck_t(double time, bool test3days, bool highStrength) {
      throw new System.NotImplementedException();
    }

    public double Fcm_t(double time, bool highStrength) {
      throw new System.NotImplementedException();
    }

    public double Fctm_t(double time, bool highStrength) {
      throw new System.NotImplementedException();
    }

    public double Fctm_fl_t(double h, double time, bool useIt, bool highStrength) {
      throw new System.NotImplementedException();
    }

    public double Ecm_t(double time, bool highStrength) {
      throw new System.NotImplementedException();
    }

    public double Fctk_0_05_t(double time, bool highStrength) {
      throw new System.NotImplementedException();
    }

    public double Fctk_0_95_t(double time, bool highStrength) {
      throw new System.NotImplementedException();
    }

    public double TimeForFck(double fckUser, bool highStrength) {
      throw new System.NotImplementedException();
    }

    public double TimeForEcm(double ecmUser, bool highStrength) {
      throw new System.NotImplementedException();
    }

    public double GetCementClassCoeff(bool highStrength) {
      throw new System.NotImplementedException();
    }

    //IMatConcreteECEN, under the names the library's materials give them

    public double EpsCu2 => Epscu2;

    public double eu => Fck;

    public ConcDiagramType GetConcDiagramType() {
      return DiagramType;
    }

    /// <summary>
    /// The strain where the diagram reaches its plateau: epsilon c3 for the bilinear diagram,
    /// epsilon c2 for the others.
    /// </summary>
    public double GetEc() {
      return DiagramType == ConcDiagramType.Bilinear ? Epsc3 : Epsc2;
    }

    /// <summary>
    /// The ultimate strain of the diagram: epsilon cu3 for the bilinear diagram, epsilon cu2 for
    /// the others (as <see cref="GetEc"/> picks its strain).
    /// </summary>
    public double GetEcu() {
      return DiagramType == ConcDiagramType.Bilinear ? Epscu3 : Epscu2;
    }

    public double GetEcu1() {
      // Reads Epscu1, so it always returns NaN.
      return Epscu1;
    }

    public double GetN() {
      return NFactor;
    }

    public double GetEcuReduced(double fac, double gamma) {
      return fac * Fck / gamma;
    }

    //IMatConcreteCheck

    /// <summary>
    /// The strength reduction factor of cracked concrete, nu' = 1 - fck / 250 MPa (EN 1992-1-1
    /// (6.57N)).
    /// </summary>
    public double FcxkkFactor => 1.0 - Fck / 250e6;

    /// <summary>
    /// Same value as Fctk_0_05, under the check interface's name.
    /// </summary>
    public double Fctk_0005 => Fctk_0_05;
  }
}

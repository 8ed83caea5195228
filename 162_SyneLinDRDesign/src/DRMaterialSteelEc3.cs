namespace SyneLin.DRDesign {
  using CI.Geometry2D;
  using GALVENO.StructModel.Libraries.Material;
  using GALVENO.StructModel.Libraries.Material.ECEN;
  using SyneLin.MprlModel.Material;

  /// <summary>
  /// Strengths switch above a thickness of 0.04; that threshold value itself still uses the base
  /// values (EN 1993-1-1 Table 3.1, t &lt;= 40 mm).
  /// </summary>
  public class DRMaterialSteelEc3 : DRMaterialSteel, IMatSteelECEN {
    private MaterialStrengthProperty materialStrengthProp_;

    public DRMaterialSteelEc3() {
    }

    public double fy40 {
      get { return double.NaN; }
      set { }
    }

    public double fu40 {
      get { return double.NaN; }
      set { }
    }

    /// <summary>
    /// For thick parts GetFy40 and GetFu40 supply the strengths. The fy40 and fu40 properties
    /// always read NaN and cannot supply them.
    /// </summary>
    public override double GetFy(double thickness) {
      return (thickness > 0.04) ? GetFy40() : fy;
    }

    public override double GetFu(double thickness) {
      return (thickness > 0.04) ? GetFu40() : fu;
    }

    /// <summary>
    /// For thick parts only the 40 value is written, leaving fy unchanged.
    /// </summary>
    public override void SetFy(double fy, double thickness) {
      if (thickness > 0.04) {
        SetFy40(fy);
      } else {
        this.fy = fy;
      }
    }

    public SteelDiagramType DiagramType {
      get { return SteelDiagramType.Bilinear; }
      set { }
    }

    public IPolygon2D UserDiagram {
      get { return null; }
      set { }
    }

    /// <summary>
    /// Both overstrength factors are fixed at 1.25 and ignore assignment.
    /// </summary>
    public double GammaOVfu {
      get { return 1.25; }
      set { }
    }

    public MaterialStrengthProperty MaterialStrength {
      get { return materialStrengthProp_; }
      set { materialStrengthProp_ = value; }
    }

    public double GammaOVfy {
      get { return 1.25; }
      set { }
    }

    public double Over_Rt { get; set; }

    /// <summary>
    /// The strengths over a thickness of 0.04 are the strength table's row for the thickness range
    /// that follows 0.04 (EN 1993-1-1 Table 3.1: 40 mm &lt; t &lt;= 80 mm). Without such a row the single
    /// values apply.
    /// </summary>
    private MaterialStrength GetStrength40() {
      if (materialStrengthProp_?.List == null) {
        return null;
      }

      foreach (var row in materialStrengthProp_.List) {
        if (row.MaxThickness > 0.04) {
          return row;
        }
      }

      return null;
    }

    private double GetFy40() {
      return GetStrength40()?.Fy ?? fy;
    }

    private double GetFu40() {
      return GetStrength40()?.Fu ?? fu;
    }

    private void SetFy40(double value) {
      var row = GetStrength40();
      if (row == null) {
        materialStrengthProp_ = materialStrengthProp_ ?? new MaterialStrengthProperty();
        row = new MaterialStrength() { Fu = fu, MaxThickness = 0.08 };
        materialStrengthProp_.List.Add(row);
      }

      row.Fy = value;
    }
  }
}

/*
 * Holds the inputs of a rib operation: original cross-sections at both ends, the material, two 2D
 * elements, two direction flags and the 1D rib elements, whose list the constructor creates empty
 * so items can be added at once.
 */
namespace StructuralModelTools
{
  using System.Collections.Generic;

  using GALVENO.StructModel.Libraries.Material;
  using GALVENO.StructModel.Libraries.CrossSection;
  using GALVENO.StructModel.Structure;

  public class RibOperationData
  {

    private IList<IElement1D> listElemRibs;

    public RibOperationData()
    {
      this.listElemRibs = new List<IElement1D>();
    }

    /// <summary>
    /// Gets or sets nesouosost normaly: x - pruben, y - beton.
    /// </summary>
    public int EccType { get; set; }

    public ICrossSection OriginCssBeg { get; set; }

    public ICrossSection OriginCssEnd { get; set; }

    public IMaterial OriginMaterial { get; set; }

    public IElement2D Element2D_1 { get; set; }

    public IElement2D Element2D_2 { get; set; }

    public bool Yplus { get; set; }
    public bool Yminus { get; set; }

    public IList<IElement1D> ListElemRibs
    {
      get { return listElemRibs; }
      set { listElemRibs = value; }
    }

  }
}

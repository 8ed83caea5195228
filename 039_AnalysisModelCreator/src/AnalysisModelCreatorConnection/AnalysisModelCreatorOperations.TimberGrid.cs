using SyneLin.Connections.Model;
using GALVENO.StructModel.Libraries.Material;

namespace AnalysisModelCreatorConnection
{
  public static partial class AnalysisModelCreatorOperations
  {
    public static bool IsTimberGrid(IBoltGrid grid)
    {
      if (grid != null)
      {
        // One timber bolt beam is enough to treat the whole grid as timber. A null or empty grid
        // is not timber.
        foreach (var elem in grid.GetBoltParts())
        {
          var material = elem.GetBoltBeam().BmLibMaterial;
          if (material is IMatTimber)
          {
            return true;
          }
        }
      }

      return false;
    }
  }
}

/*
 * Creates plates and welds for compound parts. Plates can be new, copied from a source, placed in
 * an assembly or given an id. Welds join two weldable parts or are built from update parameters.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Math;

namespace SyneLin.Connections.Model
{
  public interface ICompoundPartFactory
  {
    IPlate CreatePlate(ICompoundConnectionPart assembly = null);
    IPlate CreatePlate(IPlate source);
    IPlate CreatePlate(IPlate source, ICompoundConnectionPart assembly = null);
    /// <param name="source">Plate used as a source</param>
    IPlate CreatePlate(IPlate source, ICompoundConnectionPart assembly, int id);

    IWeld CreateWeld(IWeldable part1, IWeldable part2);
    IWeld CreateAdaptedWeld(WeldUpdateParam newWeldParam);
  }
}

/*
 * COM interface for editing area objects: reshaping one with a new point list, meshing it into new
 * areas, merging areas, offsetting edges, and adding or removing points. Calls that produce areas
 * report the resulting count and names through ref.
 */
namespace SAP2000v19
{
    [System.Runtime.InteropServices.GuidAttribute("C1DE2D65-2BD4-4F14-9124-6EE9CDFCB05E")]
    public interface cEditArea
    {
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        int ChangeConnectivity(string Name, int NumberPoints, ref string[] Point);
        /// <summary>
        /// Only Name and MeshType are required. The remaining options default to 2 by 2 divisions,
        /// zero sizes and rotation, and false for every flag.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        int Divide(string Name, int MeshType, ref int NumberAreas, ref string[] AreaName, int N1 = 2, int N2 = 2, double MaxSize1 = 0, double MaxSize2 = 0, bool PointOnEdgeFromGrid = false, bool PointOnEdgeFromLine = false, bool PointOnEdgeFromPoint = false, bool ExtendCookieCutLines = false, double Rotation = 0, double MaxSizeGeneral = 0, bool LocalAxesOnEdge = false, bool LocalAxesOnFace = false, bool RestraintsOnEdge = false, bool RestraintsOnFace = false);
        /// <summary>
        /// No object name is passed, so the call itself does not say which areas it acts on.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        int ExpandShrink(int OffsetType, double Offset);
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        int Merge(ref int NumberAreas, ref string[] AreaName);
        /// <summary>
        /// PointAdd and PointRemove take no arguments; only their int result comes back.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        int PointAdd();
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        int PointRemove();
    }
}

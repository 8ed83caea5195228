/*
 * COM interface for editing frame objects: reconnecting them to new end points, dividing them at a
 * distance, at intersections or by ratio, and extending, trimming or joining them. The divide
 * calls return the names of the resulting frames through a ref string array.
 */
namespace SAP2000v19
{
    [System.Runtime.InteropServices.GuidAttribute("81C07138-91EC-4f03-9FF2-933DF76F781F")]
    public interface cEditFrame
    {
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        int ChangeConnectivity(string Name, string Point1, string Point2);
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        int DivideAtDistance(string Name, double Dist, bool IEnd, ref string[] NewName);
        /// <summary>
        /// Unlike the other divide calls, this one also returns the number of pieces through ref
        /// Num.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        int DivideAtIntersections(string Name, ref int Num, ref string[] NewName);
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        int DivideByRatio(string Name, int Num, double Ratio, ref string[] NewName);
        /// <summary>
        /// Item2 is optional, so a single Item1 is enough; Trim uses the same pair.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        int Extend(string Name, bool IEnd, bool JEnd, string Item1, string Item2 = "");
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        int Join(string Name, string Item2);
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        int Trim(string Name, bool IEnd, bool JEnd, string Item1, string Item2 = "");
    }
}

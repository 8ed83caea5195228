/*
 * Declares a COM interface for named coordinate systems. Its members rename, count, delete and
 * list them, get or set an origin X, Y, Z with rotations in the order RZ, RY, RX, and read a
 * transformation matrix as a flat double array.
 */
namespace SAP2000v18
{
    [System.Runtime.InteropServices.GuidAttribute("4d5850fb-fb9c-4ed2-8574-19493a320fc6")]
    public interface cCoordSys
    {
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        int ChangeName(string Name, string NewName);
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        int Count();
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        int Delete(string Name);
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        int GetCoordSys(string Name, ref double X, ref double Y, ref double Z, ref double RZ, ref double RY, ref double RX);
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        int GetNameList(ref int NumberNames, ref string[] MyName);
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        int GetTransformationMatrix(string Name, ref double[] Value);
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        int SetCoordSys(string Name, double X, double Y, double Z, double RZ, double RY, double RX);
        /// <summary>
        /// GetCoordSys_2 takes the same origin and rotation parameters as GetCoordSys. It adds
        /// per-axis grid data: a line count for each of X, Y and Z, and for each axis arrays of
        /// IDs, coordinates, line types, visibility flags, bubble locations and int colors.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        int GetCoordSys_2(string name, ref double x, ref double y, ref double z, ref double rz, ref double RY, ref double RX, ref int NumXLines, ref int NumYLines, ref int NumZLines, ref string[] GridLineIDX, ref string[] GridLineIDY, ref string[] GridLineIDZ, ref double[] CoordinateX, ref double[] CoordinateY, ref double[] CoordinateZ, ref string[] LineTypeX, ref string[] LineTypeY, ref string[] LineTypeZ, ref bool[] VisibleX, ref bool[] VisibleY, ref bool[] VisibleZ, ref string[] BubbleLocX, ref string[] BubbleLocY, ref string[] BubbleLocZ, ref int[] ColorX, ref int[] ColorY, ref int[] ColorZ);
    }
}

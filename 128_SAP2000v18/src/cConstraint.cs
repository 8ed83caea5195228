/*
 * Declares a COM interface over named constraints. Axis-based kinds (diaphragm, beam, plate, rod)
 * exchange an eConstraintAxis and a coordinate-system name. Bool-array kinds (body, equal, line,
 * local, weld) exchange a bool array. Local takes no coordinate system, and Weld also carries a
 * tolerance. The remaining members delete, rename, count, list names, query the constraint type
 * and list special rigid diaphragms.
 */
namespace SAP2000v18
{
    [System.Runtime.InteropServices.GuidAttribute("8865bd9d-8400-47d5-9f8a-e99d5a82b7d7")]
    public interface cConstraint
    {
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        int Delete(string Name);
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        int GetDiaphragm(string Name, ref eConstraintAxis Axis, ref string CSys);
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        int GetNameList(ref int NumberNames, ref string[] MyName);
        /// <summary>
        /// AutoAxis and "Global" are C# optional values that the compiler writes into each calling
        /// site that omits them, so changing these defaults affects a C# caller only after that
        /// caller is recompiled.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(18)]
        int SetDiaphragm(string Name, eConstraintAxis Axis = eConstraintAxis.AutoAxis, string CSys = "Global");
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        int ChangeName(string Name, string NewName);
        /// <summary>
        /// default(eConstraintType) is the enum's zero value, so calling Count() with no argument
        /// passes whichever eConstraintType member equals 0.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        int Count(eConstraintType ConstraintType = default(eConstraintType));
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        int GetBeam(string Name, ref eConstraintAxis Axis, ref string CSys);
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        int GetBody(string Name, ref bool[] Value, ref string CSys);
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        int GetConstraintType(string Name, ref eConstraintType ConstraintType);
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        int GetEqual(string Name, ref bool[] Value, ref string CSys);
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        int GetLine(string Name, ref bool[] Value, ref string CSys);
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        int GetLocal(string Name, ref bool[] Value);
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        int GetPlate(string Name, ref eConstraintAxis Axis, ref string CSys);
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        int GetRod(string Name, ref eConstraintAxis Axis, ref string CSys);
        [System.Runtime.InteropServices.DispIdAttribute(14)]
        int GetSpecialRigidDiaphragmList(ref int Num, ref string[] Diaph);
        /// <summary>
        /// Tolerance comes back by ref beside the bool array, whereas SetWeld takes Tolerance by
        /// value and only the array by ref.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(15)]
        int GetWeld(string Name, ref bool[] Value, ref double Tolerance, ref string CSys);
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        int SetBeam(string Name, eConstraintAxis Axis = eConstraintAxis.AutoAxis, string CSys = "Global");
        /// <summary>
        /// The bool array goes by ref even when setting, while CSys is optional and defaults to
        /// "Global"; SetLocal, by contrast, has no CSys parameter at all.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        int SetBody(string Name, ref bool[] Value, string CSys = "Global");
        [System.Runtime.InteropServices.DispIdAttribute(19)]
        int SetEqual(string Name, ref bool[] Value, string CSys = "Global");
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        int SetLine(string Name, ref bool[] Value, string CSys = "Global");
        [System.Runtime.InteropServices.DispIdAttribute(21)]
        int SetLocal(string Name, ref bool[] Value);
        [System.Runtime.InteropServices.DispIdAttribute(22)]
        int SetPlate(string Name, eConstraintAxis Axis = eConstraintAxis.AutoAxis, string CSys = "Global");
        [System.Runtime.InteropServices.DispIdAttribute(23)]
        int SetRod(string Name, eConstraintAxis Axis = eConstraintAxis.AutoAxis, string CSys = "Global");
        [System.Runtime.InteropServices.DispIdAttribute(24)]
        int SetWeld(string Name, ref bool[] Value, double Tolerance, string CSys = "Global");
    }
}

/*
 * COM interface for deleting, listing, and reading or setting diaphragms by name. SetDiaphragm
 * uses eConstraintAxis.AutoAxis and the "Global" CSys when callers omit them.
 */
using System.Runtime.InteropServices;

namespace ETABSv17 {
[Guid("858f64f4-700f-4371-be4f-73ca9046f757")]
    public interface cConstraint {
        [DispId(3)]
        int Delete(string Name);
        [DispId(7)]
        int GetDiaphragm(string Name, ref eConstraintAxis Axis, ref string CSys);
        [DispId(11)]
        int GetNameList(ref int NumberNames, ref string[] MyName);
        [DispId(18)]
        int SetDiaphragm(string Name, eConstraintAxis Axis = eConstraintAxis.AutoAxis, string CSys = "Global");
    }
}

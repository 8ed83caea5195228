/*
 * Declares a COM interface, with a fixed Guid, for reading and writing a named steady-state case:
 * constant or interpolated damping, a damping type, frequency range and extra frequencies, an
 * initial case, and a list of loads. Every member takes the case Name first and returns an int.
 * Getters pass values back through ref parameters. Setters pass scalars by value and arrays by
 * ref. The DispId on each member gives late-bound callers a stable number for it.
 */
namespace SAP2000v18
{
    [System.Runtime.InteropServices.GuidAttribute("d428b510-f2b6-4580-bbc0-90b471a45cc5")]
    public interface cCaseSteadyState
    {
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        int GetDampConstant(string Name, ref double HysConMassCoeff, ref double HysConStiffCoeff);
        /// <summary>
        /// The frequency count comes back separately from the three arrays of frequencies, mass
        /// coefficients and stiffness coefficients, so the signature alone does not tie the count
        /// to their lengths.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        int GetDampInterpolated(string Name, ref int HysIntFreqUnits, ref int HysIntNumFreqs, ref double[] HysIntFreq, ref double[] HysIntMassCoeff, ref double[] HysIntStiffCoeff);
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        int GetDampType(string Name, ref int DampType);
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        int GetFreqData(string Name, ref double FreqFirst, ref double FreqLast, ref int FreqNumIncs, ref bool FreqAddModal, ref bool FreqAddModalDev, ref bool FreqAddSpecified, ref string ModalCase, ref int FreqNumModalDev, ref double[] FreqModalDev, ref int FreqNumSpecified, ref double[] FreqSpecified);
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        int GetInitialCase(string Name, ref string InitialCase);
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        int GetLoads(string Name, ref int NumberLoads, ref string[] LoadType, ref string[] LoadName, ref string[] Func, ref double[] SF, ref double[] PhaseAngle, ref string[] CSys, ref double[] Ang);
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        int SetCase(string Name);
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        int SetDampConstant(string Name, double HysConMassCoeff, double HysConStiffCoeff);
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        int SetDampInterpolated(string Name, int HysIntFreqUnits, int HysIntNumFreqs, ref double[] HysIntFreq, ref double[] HysIntMassCoeff, ref double[] HysIntStiffCoeff);
        /// <summary>
        /// FreqNumModalDev and FreqNumSpecified travel beside their arrays, and the three bool
        /// flags and ModalCase sit in the same call, so the whole frequency block is passed at once
        /// rather than piece by piece.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        int SetFreqData(string Name, double FreqFirst, double FreqLast, int FreqNumIncs, bool FreqAddModal, bool FreqAddModalDev, bool FreqAddSpecified, string ModalCase, int FreqNumModalDev, ref double[] FreqModalDev, int FreqNumSpecified, ref double[] FreqSpecified);
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        int SetInitialCase(string Name, string InitialCase);
        /// <summary>
        /// NumberLoads is given alongside seven arrays (type, name, function, scale factor, phase
        /// angle, coordinate system, angle) that share that single count.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        int SetLoads(string Name, int NumberLoads, ref string[] LoadType, ref string[] LoadName, ref string[] Func, ref double[] SF, ref double[] PhaseAngle, ref string[] CSys, ref double[] Ang);
    }
}

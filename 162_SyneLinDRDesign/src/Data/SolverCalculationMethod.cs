namespace SyneLin.DRDesign.Data
{
    /// <summary>
    /// How the solver of the DR analysis reaches equilibrium: full Newton-Raphson iterations (the
    /// default), arc-length or displacement control, or the linear (LU) and plastic (PLF) runs.
    /// </summary>
    public enum SolverCalculationMethod
    {
        NewtonRaphson,
        ArcLengthNoEigenValueOrder,
        DisplacementIncrement,
        NonLinear,
        LU,
        PLF
    }
}

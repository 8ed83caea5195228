using System;

namespace GALVENO.Results
{
    /// <summary>
    /// results reader with different results properity
    /// </summary>
    public partial class SolverK2Files : IDisposable
    {

    }
}

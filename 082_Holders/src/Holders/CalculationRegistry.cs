/*
 * Keeps at most one CalculationEntry per CalculationType, built on first request with the shared
 * input parameter and found by a linear search afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using GALVENO.Services.Common;
using SyneLin.SolverController;

namespace Holders
{
    internal class CalculationRegistry
    {
        private readonly IServiceInputParam parameter;
        private readonly IList<CalculationEntry> solvers = new List<CalculationEntry>();


        internal CalculationRegistry(IServiceInputParam parameter)
        {
            this.parameter = parameter;
        }

        internal CalculationEntry GetOrCreateEntry(CalculationType calcType)
        {
            CalculationEntry solver = solvers.FirstOrDefault(s => s.CalcType == calcType);
            if (solver == null)
            {
                solver = new CalculationEntry(calcType, parameter);
                solvers.Add(solver);
            }

            // Runs for both new and existing entries, so every request is recorded, including the
            // one that created the entry.
            solver.AddNextUseCase(calcType);

            return solver;
        }

    }

}

/*
 * Exposes one combination's capacity result as flat properties for the summary and
 * additional-force tables. It passes through the design forces, the additional forces and the
 * check fields. It also computes totals by subtracting the additional forces from the design
 * forces and from the resistance forces Fu.
 */
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.IntDiagram;
using GALVENO.Services.Concrete.ServicePoint.Results;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public class SummaryCapacityVM
    {
        private ResultDiagramCapacityOneCombi resultDiagramCapacityOneCombi;

        public SummaryCapacityVM(ResultDiagramCapacityOneCombi resultDiagramCapacityOneCombi)
        {
            this.resultDiagramCapacityOneCombi = resultDiagramCapacityOneCombi;
        }

        /// <summary>
        /// Unlike ResistanceForcesVM, these getters dereference Fd, Fadd and Fu with no null check,
        /// so the set each property reads must be non-null when that property is read.
        /// </summary>
        public double N { get { return this.resultDiagramCapacityOneCombi.Fd.N; } }
        public double My { get { return this.resultDiagramCapacityOneCombi.Fd.My; } }
        public double Mz { get { return this.resultDiagramCapacityOneCombi.Fd.Mz; } }

        public double Nadd { get { return this.resultDiagramCapacityOneCombi.Fadd.N; } }
        public double Myadd { get { return this.resultDiagramCapacityOneCombi.Fadd.My; } }
        public double Mzadd { get { return this.resultDiagramCapacityOneCombi.Fadd.Mz; } }

        /// <summary>
        /// The totals subtract the additional part from the design value. For example, Fd.N = 500
        /// and Fadd.N = 120 give Ntot = 380.
        /// </summary>
        public double Ntot { get { return this.resultDiagramCapacityOneCombi.Fd.N - this.Nadd; } }
        public double MEytot { get { return this.resultDiagramCapacityOneCombi.Fd.My - this.Myadd; } }
        public double MEztot { get { return this.resultDiagramCapacityOneCombi.Fd.Mz - this.Mzadd; } }

        /// <summary>
        /// The resistances use Fu, not Fu1 or Fu2, and only the moment components are exposed.
        /// </summary>
        public double MRy { get { return this.resultDiagramCapacityOneCombi.Fu.My - this.Myadd; } }
        public double MRz { get { return this.resultDiagramCapacityOneCombi.Fu.Mz - this.Mzadd; } }

        public IntDiagCheckMethodFlags CheckMethod { get { return this.resultDiagramCapacityOneCombi.CheckMethod; } }
        public double CheckValue { get { return this.resultDiagramCapacityOneCombi.CheckValue; } }
        public double LimitCheckValue { get { return this.resultDiagramCapacityOneCombi.LimitCheckValue; } }
        public CheckResult Result { get { return this.resultDiagramCapacityOneCombi.Result; } }
    }
}

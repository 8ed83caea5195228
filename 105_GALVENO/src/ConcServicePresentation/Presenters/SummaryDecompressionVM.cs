/*
 * Exposes one SLS combination result as a flat row for a decompression summary; every property
 * reads through to the wrapped result on each access, with N, My and Mz lifted out of its Fd force
 * so that a column can bind to them by plain name.
 */
using GALVENO.Analysis;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public class SummaryDecompressionVM
    {
        private ResSLSCrackWidthOneCombiEC2 resSLSCrackWidthOneCombiEC2;

        public SummaryDecompressionVM(ResSLSCrackWidthOneCombiEC2 resSLSCrackWidthOneCombiEC2)
        {
            this.resSLSCrackWidthOneCombiEC2 = resSLSCrackWidthOneCombiEC2;
        }

        public CombinationType CombiType => resSLSCrackWidthOneCombiEC2.CombiType;

        public double N => resSLSCrackWidthOneCombiEC2.Fd.N;

        public double My => resSLSCrackWidthOneCombiEC2.Fd.My;

        public double Mz => resSLSCrackWidthOneCombiEC2.Fd.Mz;

        /// <summary>
        /// Dist and DistLim stay nullable, so a missing distance passes straight through as null to
        /// whatever binds to them.
        /// </summary>
        public double? Dist => resSLSCrackWidthOneCombiEC2.Dist;

        public double? DistLim => resSLSCrackWidthOneCombiEC2.DistLim;

        public double CheckValue => resSLSCrackWidthOneCombiEC2.CheckValue;

        public double LimitCheckValue => resSLSCrackWidthOneCombiEC2.LimitCheckValue;

        public GALVENO.Results.Checks.CheckResult Result => resSLSCrackWidthOneCombiEC2.Result;
    }
}

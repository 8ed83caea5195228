/*
 * Exposes one SLS combination result as a flat row for a stress range summary; each property reads
 * through to the wrapped result on every access, with N, My and Mz taken from its Fd force so that
 * columns can bind to them by plain name.
 */
using GALVENO.Analysis;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public class SummaryDeltaSigmaVM
    {
        private ResSLSCrackWidthOneCombiEC2 resSLSCrackWidthOneCombiEC2;

        public SummaryDeltaSigmaVM(ResSLSCrackWidthOneCombiEC2 resSLSCrackWidthOneCombiEC2)
        {
            this.resSLSCrackWidthOneCombiEC2 = resSLSCrackWidthOneCombiEC2;
        }

        public CombinationType CombiType => resSLSCrackWidthOneCombiEC2.CombiType;

        public double N => resSLSCrackWidthOneCombiEC2.Fd.N;

        public double My => resSLSCrackWidthOneCombiEC2.Fd.My;

        public double Mz => resSLSCrackWidthOneCombiEC2.Fd.Mz;

        /// <summary>
        /// DeltaSigma and LimDeltaSigma stay nullable, so a result without these values hands null
        /// straight to whatever binds to them.
        /// </summary>
        public double? DeltaSigma => resSLSCrackWidthOneCombiEC2.DeltaSigma;

        public double? LimDeltaSigma => resSLSCrackWidthOneCombiEC2.LimDeltaSigma;

        public double CheckValue => resSLSCrackWidthOneCombiEC2.CheckValue;

        public double LimitCheckValue => resSLSCrackWidthOneCombiEC2.LimitCheckValue;

        public GALVENO.Results.Checks.CheckResult Result => resSLSCrackWidthOneCombiEC2.Result;
    }
}

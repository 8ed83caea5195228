/*
 * Row object for the strain-range table. The constructor takes one crack-width result, divides the
 * strain range by its limit, caps the ratio and derives a pass/fail verdict. The force and
 * combination type are exposed straight from the result.
 */
using GALVENO.Analysis;
using CI.Common;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using System;

namespace GALVENO.ConcServicePresentation.Presenters {
    class HtmlTableDeltaStrainVM {
        GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSCrackWidthOneCombiEC2 resSLSCrackWidthOneCombiEC2;
        public HtmlTableDeltaStrainVM(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSCrackWidthOneCombiEC2 resSLSCrackWidthOneCombiEC2) {
            this.resSLSCrackWidthOneCombiEC2 = resSLSCrackWidthOneCombiEC2;
            this.LimitCheckValue = resSLSCrackWidthOneCombiEC2.LimitCheckValue;
            // Without a limit the ratio is never assigned, so CheckValue keeps its default 0 and
            // the verdict follows from 0. For example, 0.0006 / 0.0008 gives 0.75.
            if (resSLSCrackWidthOneCombiEC2.RangeOfStrain_lim.HasValue) {
                this.CheckValue = resSLSCrackWidthOneCombiEC2.RangeOfStrain / resSLSCrackWidthOneCombiEC2.RangeOfStrain_lim.Value;
            }
            // The cap keeps large ratios readable: a ratio of 12 is stored and shown as 10, and it
            // still does not pass the check against 1.
            this.CheckValue = Math.Min(CheckValue, 10);
            this.Result = this.CheckValue.IsLesser(1) ? CheckResult.Pass : CheckResult.Fail;
        }
        private double RangeOfStrain {
            get {
                return this.resSLSCrackWidthOneCombiEC2.RangeOfStrain;
            }
        }
        private double RangeOfStrain_lim {
            get {
                return this.resSLSCrackWidthOneCombiEC2.RangeOfStrain_lim.Value;
            }
        }
        public InternalForce Fd {
            get {
                return this.resSLSCrackWidthOneCombiEC2.Fd;
            }
        }
        public CombinationType CombiType {
            get {
                return this.resSLSCrackWidthOneCombiEC2.CombiType;
            }
        }
        public CheckResult Result { get; private set; }
        public double CheckValue { get; private set; }
        public double LimitCheckValue { get; private set; }
    }
}

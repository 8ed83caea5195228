using GALVENO.Concrete.Results;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;

namespace GALVENO.ConcServicePresentation.Presenters
{
    /// <summary>
    /// Row of the response summary table of one combination: the design forces, the extreme
    /// concrete point, bar and tendon, and the check value with its limit and outcome.
    /// </summary>
    public class ResULSCheckResponseOneCombiVM
    {
        private readonly ResULSCheckResponseOneCombi resULSCheckResponseOneCombi;

        public ResULSCheckResponseOneCombiVM(ResULSCheckResponseOneCombi resULSCheckResponseOneCombi)
        {
            this.resULSCheckResponseOneCombi = resULSCheckResponseOneCombi;
        }

        public double N => this.resULSCheckResponseOneCombi.Fd.N;

        public double My => this.resULSCheckResponseOneCombi.Fd.My;

        public double Mz => this.resULSCheckResponseOneCombi.Fd.Mz;

        /// <summary>
        /// Gets the concrete component and point with the greatest compression, as the summary
        /// table labels them; null where no concrete point is worked out.
        /// </summary>
        public string ResultComponentWithEpccId => new AddPhaseToOutputConveter().Convert(new object[] { this.resULSCheckResponseOneCombi.Extremes }, null, "CommonValueResponseSummaryTable", null) as string;

        /// <summary>Gets the id of the bar (not a tendon) with the greatest strain against its limit; -1 where there is none.</summary>
        public int ResultComponentWithEpsrId => this.resULSCheckResponseOneCombi.Extremes.Epsr is IResultReinforcementComponent bar && !(bar is IResultTendonComponent) ? bar.Id : -1;

        /// <summary>Gets the id of the tendon with the greatest tension; -1 where there is none.</summary>
        public int ResultComponentWithEpsttId => this.resULSCheckResponseOneCombi.Extremes.Epstt is IResultTendonComponent tendon ? tendon.Id : -1;

        public double CheckValue => this.resULSCheckResponseOneCombi.CheckValue;

        public double LimitCheckValue => this.resULSCheckResponseOneCombi.LimitCheckValue;

        public GALVENO.Results.Checks.CheckResult Result => this.resULSCheckResponseOneCombi.Result;
    }
}

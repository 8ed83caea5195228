/*
 * Builds the concrete check results view for one check type. It derives a header from the type,
 * then creates either a summary table or a table for that specific check from the same member
 * results, keyed by member number.
 */
namespace PrideZa.SMember.ViewModels.Results.Concrete
{
    using GALVENO.Results;
    using GALVENO.UI.Services.Concrete.Results;
    using PrideZa.SMemberStore.States;
    using Redux;

    internal class ConcreteRcsResultsViewModel : ResultItemsViewModel
    {
        #region public properties

        public string ResultType { get; set; }

        public bool SummaryResultTableEnabled { get; set; }

        public SummaryResultsViewModel Summary { get; set; }

        public SpecificResultViewModel Specific { get; set; }

        #endregion

        #region constructor

        public ConcreteRcsResultsViewModel(IStore<SMemberState> memberStore, CheckResultInx type, GALVENO.CountryCode code, System.Collections.Generic.Dictionary<int, GALVENO.Services.CheckResults.ICheckResult1DKey> results)
        {
            this.ResultType = GetHeaderFromCheckResultInx(type);
            // Only the Summary type turns on the summary table. Exactly one of Summary and
            // Specific is then created, and the other stays null.
            this.SummaryResultTableEnabled = type == CheckResultInx.Summary;

            if (this.SummaryResultTableEnabled)
            {
                this.Summary = new SummaryResultsViewModel(memberStore, code, results);
            }
            else
            {
                this.Specific = new SpecificResultViewModel(memberStore, type, code, results);
            }
        }

        #endregion
    }
}

/*
 * Builds the SIA steel non-conformity setup by extending NonConformitySetup and registering a
 * fixed set of eleven issue objects whenever an instance is constructed.
 */
using GALVENO.Services.NonConformity;
using GALVENO.Services.SteelSetup.NonConformityECSteel;

namespace GALVENO.Services.Steel.Setup.SIA.Nonconformity
{
    public class NCSetupSIASteel : NonConformitySetup
    {
        public NCSetupSIASteel():base()
        {
            // Runs after the base constructor has finished, so the issues are added to an already
            // constructed base setup.
            Init();
        }

        protected void Init()
        {
            // Each issue is created fresh here, so separate setup instances never share issue
            // objects.
            AddNonConformityIssue(new ApplicationInternalError());
            AddNonConformityIssue(new NonConformityIssueSteelClass4());
            AddNonConformityIssue(new NonConformityIssue634Failed());
            AddNonConformityIssue(new NCIssue4533ForNUMember());
            AddNonConformityIssue(new NCIssueCheckOfNUMember());
            AddNonConformityIssue(new NCIssueLambdaDLimitExceeded());
            AddNonConformityIssue(new NCIssueMzIn634());
            AddNonConformityIssue(new NCIssueUsed634());
            AddNonConformityIssue(new NCIssue634Skipped());
            AddNonConformityIssue(new NCIssueMzLimitNotExceeded());
            AddNonConformityIssue(new NCIssueTable6Skipped());
        }
    }
}

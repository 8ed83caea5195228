using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Issue of the DR 2D model: strength reduction factor included. Its text is the string of the same name.
    /// </summary>
    [Guid("bef8d905-0221-5ef3-a90b-6bc535f07d57")]
    public class IssueStrengthReductionFactorIncluded : NonConformityIssue
    {
        public IssueStrengthReductionFactorIncluded()
        {
            this.Severity = NonConformitySeverity.Warning;
        }

        public override string Description
        {
            get
            {
                return Resources.ResourceManager.GetString(nameof(IssueStrengthReductionFactorIncluded));
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(IssueStrengthReductionFactorIncluded).GUID;
        }
    }
}

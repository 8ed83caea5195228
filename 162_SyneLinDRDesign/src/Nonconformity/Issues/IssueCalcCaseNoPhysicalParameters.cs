using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Issue of the DR 2D model: calc case no physical parameters. Its text is the string of the same name.
    /// </summary>
    [Guid("49ef5e2e-1c1c-5634-8c44-1c5eb8b6bfb2")]
    public class IssueCalcCaseNoPhysicalParameters : NonConformityIssue
    {
        public IssueCalcCaseNoPhysicalParameters()
        {
            this.Severity = NonConformitySeverity.Error;
        }

        public override string Description
        {
            get
            {
                return Resources.ResourceManager.GetString(nameof(IssueCalcCaseNoPhysicalParameters));
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(IssueCalcCaseNoPhysicalParameters).GUID;
        }
    }
}

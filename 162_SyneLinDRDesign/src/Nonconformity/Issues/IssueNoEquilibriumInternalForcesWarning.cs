using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Issue of the DR 2D model: no equilibrium internal forces warning. Its text is the string of the same name.
    /// </summary>
    [Guid("f2f400a3-8410-5b19-b0c2-adcd7a4c5a10")]
    public class IssueNoEquilibriumInternalForcesWarning : NonConformityIssue
    {
        public IssueNoEquilibriumInternalForcesWarning()
        {
            this.Severity = NonConformitySeverity.Warning;
        }

        public override string Description
        {
            get
            {
                return Resources.ResourceManager.GetString(nameof(IssueNoEquilibriumInternalForcesWarning));
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(IssueNoEquilibriumInternalForcesWarning).GUID;
        }
    }
}

using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Issue of the DR 2D model: no equilibrium internal forces. Its text is the string of the same name.
    /// </summary>
    [Guid("eda9abcd-9bc0-5692-97fc-891e07d5d728")]
    public class IssueNoEquilibriumInternalForces : NonConformityIssue
    {
        public IssueNoEquilibriumInternalForces()
        {
            this.Severity = NonConformitySeverity.Error;
        }

        public override string Description
        {
            get
            {
                return Resources.ResourceManager.GetString(nameof(IssueNoEquilibriumInternalForces));
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(IssueNoEquilibriumInternalForces).GUID;
        }
    }
}

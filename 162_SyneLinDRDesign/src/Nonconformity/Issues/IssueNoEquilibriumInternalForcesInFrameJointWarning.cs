using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Issue of the DR 2D model: no equilibrium internal forces in frame joint warning. Its text is the string of the same name.
    /// </summary>
    [Guid("37f0fa39-c982-5726-9d85-09331b5e13df")]
    public class IssueNoEquilibriumInternalForcesInFrameJointWarning : NonConformityIssue
    {
        public IssueNoEquilibriumInternalForcesInFrameJointWarning()
        {
            this.Severity = NonConformitySeverity.Warning;
        }

        public override string Description
        {
            get
            {
                return Resources.ResourceManager.GetString(nameof(IssueNoEquilibriumInternalForcesInFrameJointWarning));
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(IssueNoEquilibriumInternalForcesInFrameJointWarning).GUID;
        }
    }
}

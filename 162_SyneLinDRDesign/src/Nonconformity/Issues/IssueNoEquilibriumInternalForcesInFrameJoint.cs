using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Issue of the DR 2D model: no equilibrium internal forces in frame joint. Its text is the string of the same name.
    /// </summary>
    [Guid("8f0cc655-0948-52de-a657-d7b0fdeaf8b3")]
    public class IssueNoEquilibriumInternalForcesInFrameJoint : NonConformityIssue
    {
        public IssueNoEquilibriumInternalForcesInFrameJoint()
        {
            this.Severity = NonConformitySeverity.Error;
        }

        public override string Description
        {
            get
            {
                return Resources.ResourceManager.GetString(nameof(IssueNoEquilibriumInternalForcesInFrameJoint));
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(IssueNoEquilibriumInternalForcesInFrameJoint).GUID;
        }
    }
}

using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Issue of the DR 2D model: optimization no reinforcement. Its text is the string of the same name.
    /// </summary>
    [Guid("a8bf89df-3caf-59ad-b393-6f05e8b860eb")]
    public class IssueOptimizationNoReinforcement : NonConformityIssue
    {
        public IssueOptimizationNoReinforcement()
        {
            this.Severity = NonConformitySeverity.Warning;
        }

        public override string Description
        {
            get
            {
                return Resources.ResourceManager.GetString(nameof(IssueOptimizationNoReinforcement));
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(IssueOptimizationNoReinforcement).GUID;
        }
    }
}

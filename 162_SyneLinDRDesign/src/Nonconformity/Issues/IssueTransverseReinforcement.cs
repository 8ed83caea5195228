using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Issue of the DR 2D model: transverse reinforcement. Its text is the string of the same name.
    /// </summary>
    [Guid("9fb62df9-ee5c-5336-99f0-2e8ba4239d8b")]
    public class IssueTransverseReinforcement : NonConformityIssue
    {
        public IssueTransverseReinforcement()
        {
            this.Severity = NonConformitySeverity.Warning;
        }

        public override string Description
        {
            get
            {
                return Resources.ResourceManager.GetString(nameof(IssueTransverseReinforcement));
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(IssueTransverseReinforcement).GUID;
        }
    }
}

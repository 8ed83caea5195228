using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Issue of the DR 2D model: no point. Its text is the string of the same name.
    /// </summary>
    [Guid("bf82e0ca-24fa-538d-9dae-67bf6e7f3f3c")]
    public class IssueNoPoint : NonConformityIssue
    {
        public IssueNoPoint()
        {
            this.Severity = NonConformitySeverity.Error;
        }

        public override string Description
        {
            get
            {
                return Resources.ResourceManager.GetString(nameof(IssueNoPoint));
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(IssueNoPoint).GUID;
        }
    }
}

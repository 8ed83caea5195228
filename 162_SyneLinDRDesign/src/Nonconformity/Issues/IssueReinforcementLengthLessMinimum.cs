using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Issue of the DR 2D model: reinforcement length less minimum. Its text is the string of the same name.
    /// </summary>
    [Guid("ec76f4c0-d619-57fa-b0ba-c109c89c4d00")]
    public class IssueReinforcementLengthLessMinimum : NonConformityIssue
    {
        public IssueReinforcementLengthLessMinimum()
        {
            this.Severity = NonConformitySeverity.Warning;
        }

        public override string Description
        {
            get
            {
                return Resources.ResourceManager.GetString(nameof(IssueReinforcementLengthLessMinimum));
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(IssueReinforcementLengthLessMinimum).GUID;
        }
    }
}

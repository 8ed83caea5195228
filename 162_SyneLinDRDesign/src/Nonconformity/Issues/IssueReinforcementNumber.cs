using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Issue of the DR 2D model: reinforcement number. Its text is the string of the same name.
    /// </summary>
    [Guid("2c0da1d1-081b-5e94-abeb-102595146d83")]
    public class IssueReinforcementNumber : NonConformityIssue
    {
        public IssueReinforcementNumber()
        {
            this.Severity = NonConformitySeverity.Warning;
        }

        public override string Description
        {
            get
            {
                return Resources.ResourceManager.GetString(nameof(IssueReinforcementNumber));
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(IssueReinforcementNumber).GUID;
        }
    }
}

using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Issue of the DR 2D model: reinforcement diameter. Its text is the string of the same name.
    /// </summary>
    [Guid("e376a711-56d4-558d-bc1b-7cb4cf9bf9c9")]
    public class IssueReinforcementDiameter : NonConformityIssue
    {
        public IssueReinforcementDiameter()
        {
            this.Severity = NonConformitySeverity.Warning;
        }

        public override string Description
        {
            get
            {
                return Resources.ResourceManager.GetString(nameof(IssueReinforcementDiameter));
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(IssueReinforcementDiameter).GUID;
        }
    }
}

using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Issue of the DR 2D model: reinforcement continuous end opening intersection. Its text is the string of the same name.
    /// </summary>
    [Guid("7cd68805-2575-57c7-a2da-3107fe6ee6c5")]
    public class IssueReinforcementContinuousEndOpeningIntersection : NonConformityIssue
    {
        public IssueReinforcementContinuousEndOpeningIntersection()
        {
            this.Severity = NonConformitySeverity.Warning;
        }

        public override string Description
        {
            get
            {
                return Resources.ResourceManager.GetString(nameof(IssueReinforcementContinuousEndOpeningIntersection));
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(IssueReinforcementContinuousEndOpeningIntersection).GUID;
        }
    }
}

using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Issue of the DR 2D model: reinforcement shape out model. Its text is the string of the same name.
    /// </summary>
    [Guid("4f02391f-69cd-55f4-850b-d2b81aa7e8ed")]
    public class IssueReinforcementShapeOutModel : NonConformityIssue
    {
        public IssueReinforcementShapeOutModel()
        {
            this.Severity = NonConformitySeverity.Error;
        }

        public override string Description
        {
            get
            {
                return Resources.ResourceManager.GetString(nameof(IssueReinforcementShapeOutModel));
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(IssueReinforcementShapeOutModel).GUID;
        }
    }
}

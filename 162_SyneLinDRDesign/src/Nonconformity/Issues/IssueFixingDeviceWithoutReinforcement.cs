using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Issue of the DR 2D model: fixing device without reinforcement. Its text is the string of the same name.
    /// </summary>
    [Guid("c4acb739-5eda-50b9-8083-6fe86ea031a6")]
    public class IssueFixingDeviceWithoutReinforcement : NonConformityIssue
    {
        public IssueFixingDeviceWithoutReinforcement()
        {
            this.Severity = NonConformitySeverity.Warning;
        }

        public override string Description
        {
            get
            {
                return Resources.ResourceManager.GetString(nameof(IssueFixingDeviceWithoutReinforcement));
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(IssueFixingDeviceWithoutReinforcement).GUID;
        }
    }
}

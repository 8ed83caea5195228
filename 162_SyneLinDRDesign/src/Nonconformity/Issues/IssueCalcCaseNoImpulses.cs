using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Issue of the DR 2D model: calc case no impulses. Its text is the string of the same name.
    /// </summary>
    [Guid("b10b4f5b-697c-5a0c-92c3-3f522937330c")]
    public class IssueCalcCaseNoImpulses : NonConformityIssue
    {
        public IssueCalcCaseNoImpulses()
        {
            this.Severity = NonConformitySeverity.Error;
        }

        public override string Description
        {
            get
            {
                return Resources.ResourceManager.GetString(nameof(IssueCalcCaseNoImpulses));
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(IssueCalcCaseNoImpulses).GUID;
        }
    }
}

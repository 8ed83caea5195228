using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Issue of the DR 2D model: opening outside model. Its text is the string of the same name.
    /// </summary>
    [Guid("bbede4dc-a574-5c8e-b0f2-efc28c1c94bf")]
    public class IssueOpeningOutsideModel : NonConformityIssue
    {
        public IssueOpeningOutsideModel()
        {
            this.Severity = NonConformitySeverity.Error;
        }

        public override string Description
        {
            get
            {
                return Resources.ResourceManager.GetString(nameof(IssueOpeningOutsideModel));
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(IssueOpeningOutsideModel).GUID;
        }
    }
}

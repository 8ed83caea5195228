using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Issue of the DR 2D model: diagram inclined branch. Its text is the string of the same name.
    /// </summary>
    [Guid("393afa86-2056-5044-bc12-2e9696a38409")]
    public class IssueDiagramInclinedBranch : NonConformityIssue
    {
        public IssueDiagramInclinedBranch()
        {
            this.Severity = NonConformitySeverity.Warning;
        }

        public override string Description
        {
            get
            {
                return Resources.ResourceManager.GetString(nameof(IssueDiagramInclinedBranch));
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(IssueDiagramInclinedBranch).GUID;
        }
    }
}

using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Issue of the DR 2D model: prestress diagram inclined branch. Its text is the string of the same name.
    /// </summary>
    [Guid("4a0555dd-f708-5c80-9bf2-ef3b4ca34eb6")]
    public class IssuePrestressDiagramInclinedBranch : NonConformityIssue
    {
        public IssuePrestressDiagramInclinedBranch()
        {
            this.Severity = NonConformitySeverity.Warning;
        }

        public override string Description
        {
            get
            {
                return Resources.ResourceManager.GetString(nameof(IssuePrestressDiagramInclinedBranch));
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(IssuePrestressDiagramInclinedBranch).GUID;
        }
    }
}

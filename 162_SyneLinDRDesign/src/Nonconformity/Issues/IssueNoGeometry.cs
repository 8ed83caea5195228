using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Issue of the DR 2D model: no geometry. Its text is the string of the same name.
    /// </summary>
    [Guid("4c439b7a-5e95-54af-8599-025ef544cad8")]
    public class IssueNoGeometry : NonConformityIssue
    {
        public IssueNoGeometry()
        {
            this.Severity = NonConformitySeverity.Error;
        }

        public override string Description
        {
            get
            {
                return Resources.ResourceManager.GetString(nameof(IssueNoGeometry));
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(IssueNoGeometry).GUID;
        }
    }
}

using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Issue of the DR 2D model: no material. Its text is the string of the same name.
    /// </summary>
    [Guid("c41cb867-b444-545b-bf38-e24256eb9001")]
    public class IssueNoMaterial : NonConformityIssue
    {
        public IssueNoMaterial()
        {
            this.Severity = NonConformitySeverity.Error;
        }

        public override string Description
        {
            get
            {
                return Resources.ResourceManager.GetString(nameof(IssueNoMaterial));
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(IssueNoMaterial).GUID;
        }
    }
}

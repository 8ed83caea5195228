using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Issue of the DR 2D model: excessive tensile strain. Its text is the string of the same name.
    /// </summary>
    [Guid("cdda757a-08c1-51ce-8140-ae8db6172c33")]
    public class IssueExcessiveTensileStrain : NonConformityIssue
    {
        public IssueExcessiveTensileStrain()
        {
            this.Severity = NonConformitySeverity.Warning;
        }

        public override string Description
        {
            get
            {
                return Resources.ResourceManager.GetString(nameof(IssueExcessiveTensileStrain));
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(IssueExcessiveTensileStrain).GUID;
        }
    }
}

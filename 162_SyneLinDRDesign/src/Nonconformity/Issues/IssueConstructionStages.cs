using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Issue of the DR 2D model: construction stages. Its text is the string of the same name.
    /// </summary>
    [Guid("44928c68-6996-562e-a744-8a4e615e64cc")]
    public class IssueConstructionStages : NonConformityIssue
    {
        public IssueConstructionStages()
        {
            this.Severity = NonConformitySeverity.Warning;
        }

        public override string Description
        {
            get
            {
                return Resources.ResourceManager.GetString(nameof(IssueConstructionStages));
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(IssueConstructionStages).GUID;
        }
    }
}

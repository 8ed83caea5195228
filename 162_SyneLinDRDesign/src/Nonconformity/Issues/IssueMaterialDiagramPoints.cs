using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Issue of the DR 2D model: material diagram points. Its text is the string of the same name.
    /// </summary>
    [Guid("d112a566-0d50-56cc-baaa-3d4f08e3b022")]
    public class IssueMaterialDiagramPoints : NonConformityIssue
    {
        public IssueMaterialDiagramPoints()
        {
            this.Severity = NonConformitySeverity.Warning;
        }

        public override string Description
        {
            get
            {
                return Resources.ResourceManager.GetString(nameof(IssueMaterialDiagramPoints));
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(IssueMaterialDiagramPoints).GUID;
        }
    }
}

using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Issue of the DR 2D model: material diagram function. Its text is the string of the same name.
    /// </summary>
    [Guid("1120a12b-51d3-5cd8-8259-301bc24c9ddf")]
    public class IssueMaterialDiagramFunction : NonConformityIssue
    {
        public IssueMaterialDiagramFunction()
        {
            this.Severity = NonConformitySeverity.Warning;
        }

        public override string Description
        {
            get
            {
                return Resources.ResourceManager.GetString(nameof(IssueMaterialDiagramFunction));
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(IssueMaterialDiagramFunction).GUID;
        }
    }
}

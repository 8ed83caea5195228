using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Issue of the DR 2D model: material diagram zero point. Its text is the string of the same name.
    /// </summary>
    [Guid("2ef1ad47-ac15-5202-b24b-df131c1faa91")]
    public class IssueMaterialDiagramZeroPoint : NonConformityIssue
    {
        public IssueMaterialDiagramZeroPoint()
        {
            this.Severity = NonConformitySeverity.Warning;
        }

        public override string Description
        {
            get
            {
                return Resources.ResourceManager.GetString(nameof(IssueMaterialDiagramZeroPoint));
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(IssueMaterialDiagramZeroPoint).GUID;
        }
    }
}

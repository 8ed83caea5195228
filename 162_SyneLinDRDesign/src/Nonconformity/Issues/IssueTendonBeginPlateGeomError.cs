using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Issue of the DR 2D model: tendon begin plate geom error. Its text is the string of the same name.
    /// </summary>
    [Guid("a55e9e9f-0960-5bf0-a868-7adc6ba7509e")]
    public class IssueTendonBeginPlateGeomError : NonConformityIssue
    {
        public IssueTendonBeginPlateGeomError()
        {
            this.Severity = NonConformitySeverity.Error;
        }

        public override string Description
        {
            get
            {
                return Resources.ResourceManager.GetString(nameof(IssueTendonBeginPlateGeomError));
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(IssueTendonBeginPlateGeomError).GUID;
        }
    }
}

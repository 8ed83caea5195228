using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Issue of the DR 2D model: tendon end plate geom error. Its text is the string of the same name.
    /// </summary>
    [Guid("9192d786-ed19-592c-8e5f-159baade47c9")]
    public class IssueTendonEndPlateGeomError : NonConformityIssue
    {
        public IssueTendonEndPlateGeomError()
        {
            this.Severity = NonConformitySeverity.Error;
        }

        public override string Description
        {
            get
            {
                return Resources.ResourceManager.GetString(nameof(IssueTendonEndPlateGeomError));
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(IssueTendonEndPlateGeomError).GUID;
        }
    }
}

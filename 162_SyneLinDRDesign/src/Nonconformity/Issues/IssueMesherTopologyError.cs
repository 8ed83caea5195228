using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Issue of the DR 2D model: mesher topology error. Its text is the string of the same name.
    /// </summary>
    [Guid("47639421-78e0-5156-b007-dda735ea2446")]
    public class IssueMesherTopologyError : NonConformityIssue
    {
        public IssueMesherTopologyError()
        {
            this.Severity = NonConformitySeverity.Error;
        }

        public override string Description
        {
            get
            {
                return Resources.ResourceManager.GetString(nameof(IssueMesherTopologyError));
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(IssueMesherTopologyError).GUID;
        }
    }
}

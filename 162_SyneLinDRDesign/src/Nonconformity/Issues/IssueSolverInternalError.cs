using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Issue of the DR 2D model: solver internal error. Its text is the string of the same name.
    /// </summary>
    [Guid("65ac687a-bd30-5c8b-b348-6f899d693974")]
    public class IssueSolverInternalError : NonConformityIssue
    {
        public IssueSolverInternalError()
        {
            this.Severity = NonConformitySeverity.Error;
        }

        public override string Description
        {
            get
            {
                return Resources.ResourceManager.GetString(nameof(IssueSolverInternalError));
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(IssueSolverInternalError).GUID;
        }
    }
}

using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Issue of the DR 2D model: solver convergence error. Its text is the string of the same name.
    /// </summary>
    [Guid("8d5fe280-5c8d-56d6-a0bc-3e7ee866be3a")]
    public class IssueSolverConvergenceError : NonConformityIssue
    {
        public IssueSolverConvergenceError()
        {
            this.Severity = NonConformitySeverity.Error;
        }

        public override string Description
        {
            get
            {
                return Resources.ResourceManager.GetString(nameof(IssueSolverConvergenceError));
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(IssueSolverConvergenceError).GUID;
        }
    }
}

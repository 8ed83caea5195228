using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Issue of the DR 2D model: solver stopped at its maximum number of iterations. Its text is the string of the same name.
    /// </summary>
    [Guid("0d01bb35-81ad-5634-939f-dac20210cb43")]
    public class IssueSolverSol207MaxIter : NonConformityIssue
    {
        public IssueSolverSol207MaxIter()
        {
            this.Severity = NonConformitySeverity.Warning;
        }

        public override string Description
        {
            get
            {
                return Resources.ResourceManager.GetString(nameof(IssueSolverSol207MaxIter));
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(IssueSolverSol207MaxIter).GUID;
        }
    }
}

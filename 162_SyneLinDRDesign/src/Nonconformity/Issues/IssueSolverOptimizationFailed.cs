using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Issue of the DR 2D model: solver optimization failed. Its text is the string of the same name.
    /// </summary>
    [Guid("40865d27-5976-51b9-b945-a398c24fde5b")]
    public class IssueSolverOptimizationFailed : NonConformityIssue
    {
        public IssueSolverOptimizationFailed()
        {
            this.Severity = NonConformitySeverity.Error;
        }

        public override string Description
        {
            get
            {
                return Resources.ResourceManager.GetString(nameof(IssueSolverOptimizationFailed));
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(IssueSolverOptimizationFailed).GUID;
        }
    }
}

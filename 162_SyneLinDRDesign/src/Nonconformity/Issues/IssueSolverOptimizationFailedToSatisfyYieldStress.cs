using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Issue of the DR 2D model: solver optimization failed to satisfy yield stress. Its text is the string of the same name.
    /// </summary>
    [Guid("795bc143-435b-5fe8-a8b8-43a838d5c94d")]
    public class IssueSolverOptimizationFailedToSatisfyYieldStress : NonConformityIssue
    {
        public IssueSolverOptimizationFailedToSatisfyYieldStress()
        {
            this.Severity = NonConformitySeverity.Error;
        }

        public override string Description
        {
            get
            {
                return Resources.ResourceManager.GetString(nameof(IssueSolverOptimizationFailedToSatisfyYieldStress));
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(IssueSolverOptimizationFailedToSatisfyYieldStress).GUID;
        }
    }
}

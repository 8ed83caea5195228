using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Issue of the DR 2D model: solver optimization failed to satisfy max displacement. Its text is the string of the same name.
    /// </summary>
    [Guid("ffabae79-0608-5e9c-a752-1b7f9997eb22")]
    public class IssueSolverOptimizationFailedToSatisfyMaxDisplacement : NonConformityIssue
    {
        public IssueSolverOptimizationFailedToSatisfyMaxDisplacement()
        {
            this.Severity = NonConformitySeverity.Error;
        }

        public override string Description
        {
            get
            {
                return Resources.ResourceManager.GetString(nameof(IssueSolverOptimizationFailedToSatisfyMaxDisplacement));
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(IssueSolverOptimizationFailedToSatisfyMaxDisplacement).GUID;
        }
    }
}

using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Issue of the DR 2D model: solver u crit error. Its text is the string of the same name.
    /// </summary>
    [Guid("445261e0-dfc1-5a03-b58a-ee390ce36fc6")]
    public class IssueSolverUCritError : NonConformityIssue
    {
        public IssueSolverUCritError()
        {
            this.Severity = NonConformitySeverity.Error;
        }

        public override string Description
        {
            get
            {
                return Resources.ResourceManager.GetString(nameof(IssueSolverUCritError));
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(IssueSolverUCritError).GUID;
        }
    }
}

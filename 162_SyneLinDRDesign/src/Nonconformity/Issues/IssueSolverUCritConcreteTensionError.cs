using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Issue of the DR 2D model: solver u crit concrete tension error. Its text is the string of the same name.
    /// </summary>
    [Guid("44aa8fcc-cea7-5121-a12c-f308a3f80383")]
    public class IssueSolverUCritConcreteTensionError : NonConformityIssue
    {
        public IssueSolverUCritConcreteTensionError()
        {
            this.Severity = NonConformitySeverity.Error;
        }

        public override string Description
        {
            get
            {
                return Resources.ResourceManager.GetString(nameof(IssueSolverUCritConcreteTensionError));
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(IssueSolverUCritConcreteTensionError).GUID;
        }
    }
}

using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Issue of the DR 2D model: solver unable apply full load. Its text is the string of the same name.
    /// </summary>
    [Guid("bbc6ba59-ec91-546f-8dfc-3f3af38e5078")]
    public class IssueSolverUnableApplyFullLoad : NonConformityIssue
    {
        public IssueSolverUnableApplyFullLoad()
        {
            this.Severity = NonConformitySeverity.Warning;
        }

        public override string Description
        {
            get
            {
                return Resources.ResourceManager.GetString(nameof(IssueSolverUnableApplyFullLoad));
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(IssueSolverUnableApplyFullLoad).GUID;
        }
    }
}

using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Issue of the DR 2D model: material no diagram. Its text is the string of the same name.
    /// </summary>
    [Guid("d2a71dc6-308b-52ff-9f01-bd0cfe570b19")]
    public class IssueMaterialNoDiagram : NonConformityIssue
    {
        public IssueMaterialNoDiagram()
        {
            this.Severity = NonConformitySeverity.Error;
        }

        public override string Description
        {
            get
            {
                return Resources.ResourceManager.GetString(nameof(IssueMaterialNoDiagram));
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(IssueMaterialNoDiagram).GUID;
        }
    }
}

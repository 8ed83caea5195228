using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Issue of the DR 2D model: concrete material strain values. Its text is the string of the same name.
    /// </summary>
    [Guid("a33c4e5a-4427-5625-b59e-0ed1aacaa29a")]
    public class IssueConcreteMaterialStrainValues : NonConformityIssue
    {
        public IssueConcreteMaterialStrainValues()
        {
            this.Severity = NonConformitySeverity.Warning;
        }

        public override string Description
        {
            get
            {
                return Resources.ResourceManager.GetString(nameof(IssueConcreteMaterialStrainValues));
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(IssueConcreteMaterialStrainValues).GUID;
        }
    }
}

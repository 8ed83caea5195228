using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Issue of the DR 2D model: concrete material lx values. Its text is the string of the same name.
    /// </summary>
    [Guid("7a430293-f62e-5117-ae8f-16681bc0982a")]
    public class IssueConcreteMaterialLxValues : NonConformityIssue
    {
        public IssueConcreteMaterialLxValues()
        {
            this.Severity = NonConformitySeverity.Warning;
        }

        public override string Description
        {
            get
            {
                return Resources.ResourceManager.GetString(nameof(IssueConcreteMaterialLxValues));
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(IssueConcreteMaterialLxValues).GUID;
        }
    }
}

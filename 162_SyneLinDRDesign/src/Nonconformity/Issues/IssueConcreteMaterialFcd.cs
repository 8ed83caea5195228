using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Issue of the DR 2D model: concrete material fcd. Its text is the string of the same name.
    /// </summary>
    [Guid("e4de65c1-8682-5105-af63-f5479b3bc1da")]
    public class IssueConcreteMaterialFcd : NonConformityIssue
    {
        public IssueConcreteMaterialFcd()
        {
            this.Severity = NonConformitySeverity.Warning;
        }

        public override string Description
        {
            get
            {
                return Resources.ResourceManager.GetString(nameof(IssueConcreteMaterialFcd));
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(IssueConcreteMaterialFcd).GUID;
        }
    }
}

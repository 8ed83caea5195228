using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Issue of the DR 2D model: prestress license not available. Its text is the string of the same name.
    /// </summary>
    [Guid("9f1e95b7-bcc3-576c-8e9c-6e801c08241a")]
    public class IssuePrestressLicenseNotAvailable : NonConformityIssue
    {
        public IssuePrestressLicenseNotAvailable()
        {
            this.Severity = NonConformitySeverity.Error;
        }

        public override string Description
        {
            get
            {
                return Resources.ResourceManager.GetString(nameof(IssuePrestressLicenseNotAvailable));
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(IssuePrestressLicenseNotAvailable).GUID;
        }
    }
}

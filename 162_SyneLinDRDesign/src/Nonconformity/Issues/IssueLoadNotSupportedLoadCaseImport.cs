using System;
using System.Runtime.InteropServices;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Properties;

namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Issue of the DR 2D model: load not supported load case import. Its text is the string of the same name.
    /// </summary>
    [Guid("1c2014dd-1b62-52b6-9402-5f49c4744b45")]
    public class IssueLoadNotSupportedLoadCaseImport : NonConformityIssue
    {
        public IssueLoadNotSupportedLoadCaseImport()
        {
            this.Severity = NonConformitySeverity.Warning;
        }

        public override string Description
        {
            get
            {
                return Resources.ResourceManager.GetString(nameof(IssueLoadNotSupportedLoadCaseImport));
            }
        }

        protected override Guid GetMyGuid()
        {
            return typeof(IssueLoadNotSupportedLoadCaseImport).GUID;
        }
    }
}

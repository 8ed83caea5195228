/*
 * Builds one VersionData record from the executing assembly's file version and from entries in
 * LicenseDataProvider.Instance.Values, then appends it to the given list. Each integer key is read
 * with TryGetValue and copied only when present, so missing keys leave the matching property at
 * its default. A null list is replaced with a new one, so callers must use the returned list
 * rather than the argument.
 */
using SyneLin.LTools.Data;
using SyneLin.WsBasicTypes.Data;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace App.Licensing
{
    internal static class VersionDataBuilder
    {
        internal static List<VersionData> AppendVersionEntry(List<VersionData> versions, string applicationName = "")
        {
            VersionData versionData = new VersionData();
            versionData.DotNetFramework = new DotNetFramework();
            versionData.ApplicationName = applicationName;
            // The version is read from the file of the assembly containing this code, not from the
            // process's entry executable.
            versionData.ApplicationDetail = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
            object licenseValue;
            // Each value found is cast directly to its expected type: LData here, string or bool
            // below. A value of any other type throws InvalidCastException.
            LicenseDataProvider.Instance.Values.TryGetValue(868, out licenseValue);
            object typeValue, detailValue, userValue, companyValue, computerValue, networkValue;
            if (licenseValue != null)
            {
                LData licenseData = (LData)licenseValue;
                versionData.LicenseInfo = licenseData.ToString();
            }

            LicenseDataProvider.Instance.Values.TryGetValue(867, out typeValue);
            if (typeValue != null)
            {
                versionData.LicenseType = (string)typeValue;
            }

            LicenseDataProvider.Instance.Values.TryGetValue(864, out detailValue);
            if (detailValue != null)
            {
                // Appends to whatever key 868 produced, so this lookup must stay after that one.
                // string.Concat treats null as empty, so without key 868 LicenseInfo is just this
                // text.
                versionData.LicenseInfo = string.Concat(versionData.LicenseInfo, (string)detailValue);
            }

            LicenseDataProvider.Instance.Values.TryGetValue(877, out userValue);
            if (userValue != null)
            {
                versionData.UserName = (string)userValue;
            }

            LicenseDataProvider.Instance.Values.TryGetValue(878, out companyValue);
            if (companyValue != null)
            {
                versionData.CompanyName = (string)companyValue;
            }

            LicenseDataProvider.Instance.Values.TryGetValue(879, out computerValue);
            if (computerValue != null)
            {
                versionData.ComputerName = (string)computerValue;
            }

            LicenseDataProvider.Instance.Values.TryGetValue(875, out networkValue);
            // A missing key gives false rather than throwing.
            versionData.IsNetworkLicense = networkValue != null && (bool)networkValue;
            versions ??= new List<VersionData>();
            versions.Add(versionData);
            return versions;
        }
    }
}

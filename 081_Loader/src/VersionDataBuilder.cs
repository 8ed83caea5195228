/*
 * Builds one VersionData record for this machine and the running assembly, fills optional fields
 * from ServerSettings.Current.Values by integer key, and appends it to a list. Each value is read
 * with TryGetValue and applied only when it is not null, so missing settings leave their fields at
 * defaults.
 */
using SyneLin.LTools.Data;
using SyneLin.WsBasicTypes.Data;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Loader
{
    internal static class VersionDataBuilder
    {
        /// <summary>
        /// The list may be null; in that case a new list is created, so callers must use the
        /// returned list rather than the one they passed in.
        /// </summary>
        internal static List<VersionData> AddVersionData(List<VersionData> versions, string assemblyPath = "")
        {
            VersionData newData = new VersionData();
            newData.NodeId = Environment.MachineName;
            newData._Path = assemblyPath;
            newData.Name = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            // versionData and newData refer to the same object, so every later assignment changes
            // the record being built.
            VersionData versionData = newData;
            object licenseValue = null;
            ServerSettings.Current.Values.TryGetValue(868, ref licenseValue);
            if (licenseValue != null)
            {
                // The stored value must be an LData; its string form becomes the initial License.
                LData licenseData = (LData)licenseValue;
                versionData.License = licenseData.ToString();
            }

            object descriptionValue = null;
            ServerSettings.Current.Values.TryGetValue(867, ref descriptionValue);
            if (descriptionValue != null)
            {
                versionData.Description = (string)descriptionValue;
            }

            object licenseSuffixValue = null;
            ServerSettings.Current.Values.TryGetValue(864, ref licenseSuffixValue);
            if (licenseSuffixValue != null)
            {
                // This runs after key 868 is read, so the suffix is appended to that license. If
                // no license was set, string.Concat treats null as empty, giving just the suffix.
                versionData.License = string.Concat(versionData.License, (string)licenseSuffixValue);
            }

            object serverNameValue = null;
            ServerSettings.Current.Values.TryGetValue(877, ref serverNameValue);
            if (serverNameValue != null)
            {
                versionData.ServerName = (string)serverNameValue;
            }

            object serverAddressValue = null;
            ServerSettings.Current.Values.TryGetValue(878, ref serverAddressValue);
            if (serverAddressValue != null)
            {
                versionData.ServerAddress = (string)serverAddressValue;
            }

            object serverPortValue = null;
            ServerSettings.Current.Values.TryGetValue(879, ref serverPortValue);
            if (serverPortValue != null)
            {
                versionData.ServerPort = (string)serverPortValue;
            }

            object isServiceValue = null;
            ServerSettings.Current.Values.TryGetValue(875, ref isServiceValue);
            // IsService is false when the key is absent; otherwise the stored value must be a
            // boxed bool.
            versionData.IsService = isServiceValue != null && (Boolean)isServiceValue;

            if (versions == null)
            {
                versions = new List<VersionData>();
            }

            // No check for duplicates is made, so each call adds one more entry for the same
            // machine.
            versions.Add(versionData);


            return versions;
        }
    }
}

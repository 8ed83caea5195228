/*
 * Builds one version record from the executing assembly's version, the current time and values
 * read by numeric key from the application license info, then appends it to a version list. Each
 * license value comes back through a ref object and is applied only when non-null, so absent
 * values leave those fields at their defaults.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using SyneLin.WsBasicTypes;

namespace GALVENO.SteelServiceOne
{
    internal static class VersionDataBuilder
    {
        /// <summary>
        /// Returns the passed list with one record added to it in place; a null list is replaced by
        /// a new one-entry list.
        /// </summary>
        internal static List<SyneLin.WsBasicTypes.Data.VersionData> AddCurrentVersion(List<SyneLin.WsBasicTypes.Data.VersionData> oldVersions, string newVersion = "")
        {
            SyneLin.WsBasicTypes.Data.VersionData oVersion = new SyneLin.WsBasicTypes.Data.VersionData();
            oVersion.Date = DateTime.Now;
            oVersion.NewVersion = newVersion;
            oVersion.AssemblyVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            object xProducts = null;
            ApplicationLicense.Instance.Info.GetValue(868, ref xProducts);
            if (xProducts != null)
            {
                // This cast throws InvalidCastException if the value is not LData; Product takes
                // its ToString text.
                SyneLin.LTools.Data.LData l_oProducts = (SyneLin.LTools.Data.LData)xProducts;
                oVersion.Product = l_oProducts.ToString();
            }

            object arg1 = null;
            ApplicationLicense.Instance.Info.GetValue(867, ref arg1);
            if (arg1 != null)
                oVersion.Version = (string)arg1;

            object consoleEdition = null;
            ApplicationLicense.Instance.Info.GetValue(864, ref consoleEdition);
            // This must run after Product is set from key 868, because it appends to that text; if
            // 868 is absent, string.Concat treats the null as empty and Product is just this
            // value.
            if (consoleEdition != null)
                oVersion.Product = string.Concat(oVersion.Product, (string)consoleEdition);

            object vendorInformation = null;
            ApplicationLicense.Instance.Info.GetValue(877, ref vendorInformation);
            if (vendorInformation != null)
                oVersion.Vendor = (string)vendorInformation;

            object arg35 = null;
            ApplicationLicense.Instance.Info.GetValue(878, ref arg35);
            if (arg35 != null)
                oVersion.Owner = (string)arg35;

            object arg36 = null;
            ApplicationLicense.Instance.Info.GetValue(879, ref arg36);
            if (arg36 != null)
                oVersion.Expiration = (string)arg36;

            object endPoint = null;
            ApplicationLicense.Instance.Info.GetValue(875, ref endPoint);
            // A null value yields false; a non-null value that is not a bool throws on unboxing.
            oVersion.IsEndPoint = endPoint != null && (bool)endPoint;

            if (oldVersions == null)
                oldVersions = new List<SyneLin.WsBasicTypes.Data.VersionData>();
            oldVersions.Add(oVersion);
            return oldVersions;
        }
    }
}

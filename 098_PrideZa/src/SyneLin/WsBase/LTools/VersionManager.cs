/*
 * Builds one VersionData with the current time, the caller tag and the executing assembly's
 * version. It fills further fields from values stored under fixed integer keys in
 * DE.Instance.Data, then appends the record to the list, creating the list when it is null.
 */
namespace SyneLin.WsBase.LTools
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using CI.Common;
    using global::SyneLin.LTools.Data;
    using WsBasicTypes.Data;

    internal static class VersionManager
    {
        /// <summary>
        /// adds actual verison to list
        /// </summary>
        /// <param name="list">list to modify, will be modified and returned, if not set, will generate new one </param>
        /// <param name="from">from where the check was issued</param>
        /// <returns>list with actual version.h information</returns>
        internal static List<VersionData> SetActualVersion(List<VersionData> list, string from = "")
        {
            var e = new VersionData
            {
                Date = DateTime.Now,
                From = from,
                Vs = Assembly.GetExecutingAssembly().GetName().Version.ToString()
            };

            // The lookups below all reuse o; a null result leaves the matching field as it is.
            object o;
            CI.Common.DE.Instance.Data.TryGetValue(868, out o);
            if (o != null)
            {
                var ld = (LData)o;
                e.Name = ld.CName;
            }

            CI.Common.DE.Instance.Data.TryGetValue(867, out o);
            if (o != null)
            {
                e.ID = (string)o;
            }

            // This value is appended to Name, so it must come after the LData lookup. If that
            // entry was absent, Name is null, and the concatenation treats null as an empty
            // string.
            CI.Common.DE.Instance.Data.TryGetValue(864, out o);
            if (o != null)
            {
                e.Name += (string)o;
            }

            CI.Common.DE.Instance.Data.TryGetValue(877, out o);
            if (o != null)
            {
                e.NALicenseType = (string)o;
            }

            CI.Common.DE.Instance.Data.TryGetValue(878, out o);
            if (o != null)
            {
                e.NAActivationType = (string)o;
            }

            CI.Common.DE.Instance.Data.TryGetValue(879, out o);
            if (o != null)
            {
                e.NALicenseCode = (string)o;
            }

            CI.Common.DE.Instance.Data.TryGetValue(875, out o);

            // Is is true only when the value exists and is true; an absent value gives false.
            e.Is = o != null && (bool)o;

            // A passed-in list is modified in place and returned, so the caller's own list gains
            // the record.
            if (list == null)
            {
                list = new List<VersionData>();
            }

            list.Add(e);

            return list;
        }
    }
}

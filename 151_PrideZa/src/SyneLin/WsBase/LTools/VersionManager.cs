/*
 * Builds one VersionData record for the running assembly's version and the current time, and
 * appends it to the given list, creating the list when null is passed. The other fields come from
 * keyed entries in CI.Common.DE.Instance.Data. A missing or null entry leaves its field unset, and
 * a stored value of another type makes the cast throw.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using SyneLin.LTools.Data;
using SyneLin.WsBasicTypes.Data;

namespace SyneLin.WsBase.LTools
{
    internal static class VersionManager {
        internal static List<VersionData> SetActualVersion(List<VersionData> list, String from = "") {
            VersionData act = new VersionData() {
                Date = DateTime.Now,
                From = from,
                Vs = Assembly.GetExecutingAssembly().GetName().Version.ToString()
            };
            object dat;
            if (CI.Common.DE.Instance.Data.TryGetValue(868, out dat) && dat != null) {
                LData ld = (LData)dat;
                // Key 864's string is appended after this, so when 868 is absent Name is just that
                // string, because null concatenated with a string gives the string.
                act.Name = ld.CName;
            }
            if (CI.Common.DE.Instance.Data.TryGetValue(867, out dat) && dat != null) {
                act.ID = (String)dat;
            }
            if (CI.Common.DE.Instance.Data.TryGetValue(864, out dat) && dat != null) {
                act.Name += (String)dat;
            }
            if (CI.Common.DE.Instance.Data.TryGetValue(877, out dat) && dat != null) {
                act.NALicenseType = (String)dat;
            }
            if (CI.Common.DE.Instance.Data.TryGetValue(878, out dat) && dat != null) {
                act.NAActivationType = (String)dat;
            }
            if (CI.Common.DE.Instance.Data.TryGetValue(879, out dat) && dat != null) {
                act.NALicenseCode = (String)dat;
            }
            if (CI.Common.DE.Instance.Data.TryGetValue(875, out dat)) {
                // Is is false when key 875 is missing, stored as null or false.
                act.Is = dat != null && (Boolean)dat;
            }
            else {
                act.Is = false;
            }
            if (list == null) {
                list = new List<VersionData>();
            }
            list.Add(act);
            return list;
        }
    }
}

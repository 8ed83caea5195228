/*
 * Appends an audit entry to a version history list. The entry carries the current time, the
 * caller-supplied origin, the executing assembly's version, and whichever licence and user values
 * are present in DE.Instance.Data. Values that are missing from that store simply leave their
 * fields unset. A null list is replaced by a new one, and the list that was changed is returned.
 */
using CI.Common;
using CI.WSTransmitter;
using SyneLin.LTools.Data;
using SyneLin.WsBasicTypes.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace SyneLin.WsBase.LTools
{
  internal static class VersionManager
  {
    internal static List<VersionData> SetActualVersion(List<VersionData> list, string from = "")
    {
      VersionData v = new VersionData
      {
        Date = DateTime.Now,
        From = from,
        Vs = Assembly.GetExecutingAssembly().GetName().Version.ToString()
      };

      DE.Instance.Data.TryGetValue((int)WellKnownProperties.Lic_Name, out object LName);
      if (LName != null)
      {
        // The entry is cast directly, so a stored value of another type throws
        // InvalidCastException.
        LData lData = (LData)LName;
        v.Name = lData.CName;
      }

      DE.Instance.Data.TryGetValue((int)WellKnownProperties.Lic_Id, out object LID);
      if (LID != null)
        v.ID = (string)LID;

      DE.Instance.Data.TryGetValue((int)WellKnownProperties.UserName, out object UName);
      // Appends to Name with no separator: a CName of "A" and a user name of "b" give "Ab", and
      // with no CName, Name is just the user name.
      if (UName != null)
        v.Name += (string)UName;

      DE.Instance.Data.TryGetValue((int)WellKnownProperties.NALicenseType, out object NALicenseType);
      if (NALicenseType != null)
        v.NALicenseType = (string)NALicenseType;

      DE.Instance.Data.TryGetValue((int)WellKnownProperties.NAActivationType, out object NAActivType);
      if (NAActivType != null)
        v.NAActivationType = (string)NAActivType;

      DE.Instance.Data.TryGetValue((int)WellKnownProperties.NALicenseCode, out object NALicCode);
      if (NALicCode != null)
        v.NALicenseCode = (string)NALicCode;

      DE.Instance.Data.TryGetValue((int)WellKnownProperties.IsUserAuthenticated, out object uName);
      // True only when the entry exists and unboxes to true; an absent entry gives false.
      v.Is = uName != null && (bool)uName;

      if (list == null)
        list = new List<VersionData>();
      list.Add(v);
      return list;
    }
  }
}

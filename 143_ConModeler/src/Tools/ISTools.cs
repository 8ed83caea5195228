/*
 * Maintains an IsStudent flag, a random token and a SHA-256 security string on a ConDataContract,
 * and mirrors the flag into DE.Instance.Data. UpdateISInfo raises the flag from the licence entry,
 * draws a new token and hashes the data. CheckISInfo recomputes that hash; on a mismatch it
 * refreshes the values and appends a history entry, and on a match it only mirrors the flag.
 */
using CI.Common;
using CI.Common.Tools;
using CI.WSTransmitter;
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;
using SyneLin.IdeaProject;
using SyneLin.IdeaProject.ProjectFile;
using SyneLin.LTools.Data;
using SyneLin.OpenModel;
using SyneLin.WsBase.LTools;
using System;
using System.Collections.Generic;

namespace ConModeler.Tools
{
  public static class ISTools
  {
    public static void UpdateISInfo_CurrentProject(ConDataContract data)
    {
      if (data != null)
        DE.Instance.Data[(int)WellKnownProperties.IsUserAuthenticated] = data.IsStudent;
    }

    public static void UpdateISInfo(ConDataContract data, int actualVersion = 0)
    {
      DE.Instance.Data.TryGetValue((int)WellKnownProperties.IsStudentConnectionCheck, out object std);
      // The |= only ever raises IsStudent and never clears it. The stored value is unboxed as
      // uint, so any other boxed type throws.
      data.IsStudent |= (std != null && (uint)std != 0);

      // The token has to be set before the hash, because GetStringForISVersion includes it; each
      // update therefore yields a different security string.
      data.Token = KeyGenerator.GetUniqueKey(200);
      data.SecurityString = HashGenerator.GetHashSha256(GetStringForISVersion(data, actualVersion));
      UpdateISInfo_CurrentProject(data);
    }


    public static void CheckISInfo(ConDataContract data)
    {
      object std = null;
      DE.Instance.Data.TryGetValue((int)WellKnownProperties.IsStudentConnectionCheck, out std);
      data.IsStudent |= (std != null && (uint)std != 0);

      //if license is student but datafile is not -> repair that
      if (std != null && (uint)std > 0 && !data.IsStudent)
      {
        UpdateISInfo(data);
        return;
      }
      // Verification hashes with actualVersion left at 0, so data.Version is used; a hash written
      // with a positive actualVersion that differs from data.Version will not match.
      if (data.SecurityString != HashGenerator.GetHashSha256(GetStringForISVersion(data)))
      {
        UpdateISInfo(data);
        data.UsersHistory = VersionManager.SetActualVersion(data.UsersHistory);
      }
      else
      {
        UpdateISInfo_CurrentProject(data);
      }
    }

    public static string GetStringForISVersion(ConDataContract data, int actualVersion = 0)
    {
      string strToReturn = "";
      foreach (KeyValuePair<int, ConnData> item in data.Connections)
      {
        ConnData cKey = item.Value;
        foreach (KeyValuePair<int, BeamData> ibeam in cKey.Beams)
        {
          BeamData beam = ibeam.Value;
          strToReturn = strToReturn + beam.Name + beam.IsBearing.ToString();
        }

        foreach (KeyValuePair<int, OpCommandData> iOpCommandData in cKey.OpCommands)
        {
          OpCommandData opCommandData = iOpCommandData.Value;
          strToReturn = strToReturn + opCommandData.Name + opCommandData.IsActive.ToString();
        }
      }

      // A positive actualVersion replaces data.Version. For example, token "t", IsStudent false,
      // version 3, a beam "B1" with IsBearing true and a command "Op" with IsActive false give
      // "tFalse3B1TrueOpFalse".
      return (data.Token + data.IsStudent.ToString() + (actualVersion > 0 ? actualVersion : data.Version).ToString() + strToReturn);
    }
  }
}

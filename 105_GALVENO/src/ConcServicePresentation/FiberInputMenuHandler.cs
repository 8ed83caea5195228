/*
 * Loads a menu manager type from a shared UI library assembly on first use and forwards each menu
 * call to the public static method of the same name on it by reflection. The wrapper methods pass
 * their own name and arguments, and they cast the result to int. Separately, version records are
 * built from the current time, this assembly's version and values read from the program settings
 * by numeric key. Each record is appended to a caller's list, which is created when null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using SyneLin.LTools.Data;
using SyneLin.WsBasicTypes.Data;

namespace GALVENO.ConcServicePresentation
{
  /// <summary>
  /// Forwards the menu requests to the menu manager of the common UI library
  /// </summary>
  internal static class MenuList
  {
    #region Fields

    private static object menuManager;

    private static readonly object syncRoot = new object();

    #endregion Fields

    #region Methods

    /// <summary>
    /// The manager is loaded once with double-checked locking. The outer null test skips the lock
    /// after the first load, and the inner test stops two threads that both saw null from loading
    /// it twice. The method is then looked up by name as public static, so a name with no match
    /// makes GetMethod return null and the call throw.
    /// </summary>
    private static object CallMenuManager(string methodName, object[] args)
    {
      if (menuManager == null)
      {
        lock (syncRoot)
        {
          if (menuManager == null)
          {
            UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
            string directory = Path.GetDirectoryName(Uri.UnescapeDataString(string.Concat(uri.Path, uri.Fragment)));
            string assemblyFile = "CI.CommonUI.dll";
            string libraryName = "CI.CommonUI";
            string assemblyFile64 = "CI.CommonUI.x64.dll";
            Assembly assembly;
            // The process bitness picks the 64-bit or plain build of the same library, both under
            // Bin\<library name>\ beside this assembly.
            if (Environment.Is64BitProcess)
            {
              assembly = Assembly.LoadFrom(Path.Combine(directory, "Bin", libraryName, assemblyFile64));
            }
            else
            {
              assembly = Assembly.LoadFrom(Path.Combine(directory, "Bin", libraryName, assemblyFile));
            }

            menuManager = assembly.CreateInstance(string.Concat(string.Empty, libraryName, ".MenuManager"));
          }
        }
      }

      // The instance only supplies the type, since Invoke ignores the target object for a static
      // method.
      return menuManager.GetType().GetMethod(methodName, BindingFlags.Static | BindingFlags.Public).Invoke(menuManager, args);
    }

    public static int DoInitialize(string product, string ver, string storage)
    {
      // The wrapper's own name selects the method that is called, so renaming a wrapper breaks its
      // dispatch. The result is unboxed, so the target method must return int.
      return (int)CallMenuManager(
        MethodBase.GetCurrentMethod().Name, new object[] { product, ver, storage });
    }

    public static int DoPhdl_SAC(int arg)
    {
      return (int)CallMenuManager(
        MethodBase.GetCurrentMethod().Name, new object[] { arg });
    }

    public static int DoPhdl_StaCS()
    {
      return (int)CallMenuManager(
        MethodBase.GetCurrentMethod().Name, null);
    }

    public static int DoPhdl_StoCS()
    {
      return (int)CallMenuManager(
        MethodBase.GetCurrentMethod().Name, null);
    }

    public static int DoPhdl_SDOTF()
    {
      return (int)CallMenuManager(
        MethodBase.GetCurrentMethod().Name, null);
    }

    public static int DoPhdl_SDOTFA()
    {
      return (int)CallMenuManager(
        MethodBase.GetCurrentMethod().Name, null);
    }

    public static int DoPhdl_RAIW(string msg, bool overwrite)
    {
      return (int)CallMenuManager(
        MethodBase.GetCurrentMethod().Name, new object[] { msg, overwrite });
    }

    public static int DoPhdl_RVLIW(string msg, bool overwrite)
    {
      return (int)CallMenuManager(
        MethodBase.GetCurrentMethod().Name, new object[] { msg, overwrite });
    }

    public static int DoPhdl_RPLIW(string msg, string name, bool overwrite)
    {
      return (int)CallMenuManager(
        MethodBase.GetCurrentMethod().Name, new object[] { msg, name, overwrite });
    }
    #endregion Methods
  }

  #region VersionDataList

  internal static class VersionDataList
  {
    // returns the list with the created version data added
    internal static List<VersionData> AddVersionData(
      List<VersionData> versions, string name = "")
    {
      VersionData versionData = new VersionData();
      versionData.Date = DateTime.Now;
      versionData.Name = name;
      versionData.Version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

      object licence = null;
      ProgramSettings.Instance.Values.GetValue(868, ref licence);
      if (licence != null)
      {
        // The cast throws if the value stored under this key is not an LData.
        LData licenceData = (LData)licence;
        versionData.Licence = licenceData.Name;
      }

      object user = null;
      ProgramSettings.Instance.Values.GetValue(867, ref user);
      if (user != null)
      {
        versionData.User = (string)user;
      }

      object licenceSuffix = null;
      ProgramSettings.Instance.Values.GetValue(864, ref licenceSuffix);
      // The suffix is read after the licence so that it is appended: "Pro" with "-X" gives
      // "Pro-X". With no licence, Concat treats the null as empty and the suffix stands alone.
      if (licenceSuffix != null)
      {
        versionData.Licence = string.Concat(versionData.Licence, (string)licenceSuffix);
      }

      object company = null;
      ProgramSettings.Instance.Values.GetValue(877, ref company);
      if (company != null)
      {
        versionData.Company = (string)company;
      }

      object address = null;
      ProgramSettings.Instance.Values.GetValue(878, ref address);
      if (address != null)
      {
        versionData.Address = (string)address;
      }

      object country = null;
      ProgramSettings.Instance.Values.GetValue(879, ref country);
      if (country != null)
      {
        versionData.Country = (string)country;
      }

      object isEducational = null;
      ProgramSettings.Instance.Values.GetValue(875, ref isEducational);
      // A missing value counts as false rather than throwing on the unboxing cast.
      versionData.IsEducational = isEducational != null && (bool)isEducational;

      // A null list is replaced by a new one, so callers must use the returned list rather than
      // the one they passed.
      if (versions == null)
      {
        versions = new List<VersionData>();
      }

      versions.Add(versionData);
      return versions;
    }
  }
  #endregion VersionDataList
}

using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace SAP2000v21PlugIn_IDEA_Connection
{
  /// <summary>
  /// The SAP2000 v21 connection link, as far as the link checker (034) uses it: where SAP2000 21,
  /// 22 or 23 is installed (the three versions take the v21 plug-in). Its v20 counterpart is 241's
  /// SAPConnection.
  /// </summary>
  public class SAPConnection
  {
    const string MsUnistallKeyName = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall";
    const string DisplayValName = "DisplayName";
    const string InstallLocValName = "InstallLocation";

    /// <summary>
    /// Returns the install location of the first uninstall entry whose display name holds
    /// "SAP2000 21"; ex_x64 tells whether it is the 64-bit one. Without one, licError says so and
    /// null is returned.
    /// </summary>
    public string GetInstalationSAP_API(ref string licError, ref bool ex_x64)
    {
      return GetInstalation("SAP2000 21", ref licError, ref ex_x64);
    }

    /// <summary>
    /// As <see cref="GetInstalationSAP_API"/>, for SAP2000 22.
    /// </summary>
    public string GetInstalationSAP_APIv22(ref string licError, ref bool ex_x64)
    {
      return GetInstalation("SAP2000 22", ref licError, ref ex_x64);
    }

    /// <summary>
    /// As <see cref="GetInstalationSAP_API"/>, for SAP2000 23.
    /// </summary>
    public string GetInstalationSAP_APIv23(ref string licError, ref bool ex_x64)
    {
      return GetInstalation("SAP2000 23", ref licError, ref ex_x64);
    }

    private static string GetInstalation(string product, ref string licError, ref bool ex_x64)
    {
      ex_x64 = false;
      bool x64 = System.Environment.Is64BitOperatingSystem;
      using (RegistryKey k = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, x64 ? RegistryView.Registry64 : RegistryView.Registry32).OpenSubKey(MsUnistallKeyName))
      {
        Regex namePattern = new Regex(Regex.Escape(product), RegexOptions.IgnoreCase);

        foreach (string name in k?.GetSubKeyNames() ?? new string[0])
        {
          using (RegistryKey subkey = k.OpenSubKey(name, false))
          {
            string subkeyDisplayName = (string)subkey?.GetValue(DisplayValName, string.Empty);
            if (!string.IsNullOrEmpty(subkeyDisplayName) && namePattern.IsMatch(subkeyDisplayName))
            {
              if (subkeyDisplayName.Contains("64-bit"))
                ex_x64 = true;

              return (string)subkey.GetValue(InstallLocValName, string.Empty);
            }
          }
        }

        licError = product + " is not instaled";
      }

      return null;
    }
  }
}

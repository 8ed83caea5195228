using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace SAP2000v20PlugIn_IDEA_Connection
{
  /// <summary>
  /// The SAP2000 v20 connection link, as far as the link checker (034) uses it: where SAP2000 20
  /// is installed. Its v21 counterpart is 072's SAPConnection.
  /// </summary>
  public class SAPConnection
  {
    const string MsUnistallKeyName = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall";
    const string DisplayValName = "DisplayName";
    const string InstallLocValName = "InstallLocation";

    /// <summary>
    /// Returns the install location of the first uninstall entry whose display name holds
    /// "SAP2000 20"; ex_x64 tells whether it is the 64-bit one. Without one, licError says so and
    /// null is returned.
    /// </summary>
    public string GetInstalationSAP_API(ref string licError, ref bool ex_x64)
    {
      ex_x64 = false;
      bool x64 = System.Environment.Is64BitOperatingSystem;
      using (RegistryKey k = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, x64 ? RegistryView.Registry64 : RegistryView.Registry32).OpenSubKey(MsUnistallKeyName))
      {
        Regex SAP2000V20NamePattern = new Regex(@"SAP2000 20", RegexOptions.IgnoreCase);

        foreach (string name in k?.GetSubKeyNames() ?? new string[0])
        {
          using (RegistryKey subkey = k.OpenSubKey(name, false))
          {
            string subkeyDisplayName = (string)subkey?.GetValue(DisplayValName, string.Empty);
            if (!string.IsNullOrEmpty(subkeyDisplayName) && SAP2000V20NamePattern.IsMatch(subkeyDisplayName))
            {
              if (subkeyDisplayName.Contains("64-bit"))
                ex_x64 = true;

              return (string)subkey.GetValue(InstallLocValName, string.Empty);
            }
          }
        }

        licError = "SAP2000 20 is not instaled";
      }

      return null;
    }
  }
}

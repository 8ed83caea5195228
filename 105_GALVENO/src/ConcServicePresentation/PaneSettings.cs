using System;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Text;

namespace GALVENO.ConcServicePresentation
{
  internal class PaneSettings
  {
    private static byte[] versionHeader;

    [DebuggerNonUserCode]
    [DebuggerStepThrough]
    internal static string NavigateIcon(string versionHeader)
    {
      // Unprotects the UTF-16 bytes of the text itself, not Base64. Null returns null, and a
      // failed unprotect throws.
      return versionHeader == null ? null : Encoding.Unicode.GetString(ProtectedData.Unprotect(Encoding.Unicode.GetBytes(versionHeader), PaneSettings.versionHeader, DataProtectionScope.CurrentUser));
    }

    [DebuggerStepThrough]
    [DebuggerNonUserCode]
    internal static string Resolve(string versionHeader)
    {
      // Null, empty, bad Base64 or data protected for another user all return an empty string.
      if (string.IsNullOrEmpty(versionHeader))
        return string.Empty;
      try
      {
        byte[] inArray = Convert.FromBase64String(versionHeader);
        byte[] entropy = PaneSettings.versionHeader;
        return Encoding.Unicode.GetString(ProtectedData.Unprotect(inArray, entropy, DataProtectionScope.CurrentUser));
      }
      catch
      {
        return string.Empty;
      }
    }
  }
}

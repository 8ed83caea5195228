using System;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace GALVENO.ConcServicePresentation
{
  internal class BuilderSerializer
  {
    [DebuggerNonUserCode]
    [DebuggerStepThrough]
    internal string NavigateIcon(Func<byte[]> versionHeader, byte currentOptions, char urlCollection = '\0')
    {
      Encoding encoding = Encoding.Unicode;
      // '8' selects UTF-8; any other char keeps UTF-16 little-endian.
      if (urlCollection == '8')
        encoding = Encoding.UTF8;
      byte[] numArray1 = versionHeader();
      byte[] numArray2 = new byte[numArray1.Length];
      for (int index = 0; index < numArray1.Length; ++index)
      {
        numArray2[index] = (byte) ((uint) numArray1[index] ^ currentOptions);
        // The key steps up by one and wraps after 254 to 0, so 255 appears only as a start value.
        // Example: a start of 252 gives keys 252, 253, 254, 0, 1.
        if (currentOptions > (byte) 253)
          currentOptions = (byte) 0;
        else
          ++currentOptions;
      }
      return encoding.GetString(numArray2);
    }

    [DebuggerStepThrough]
    [DebuggerNonUserCode]
    internal string NavigateIcon(string versionHeader, byte currentOptions, char urlCollection = '\0')
    {
      Encoding encoding = Encoding.Unicode;
      if (urlCollection == '8')
        encoding = Encoding.UTF8;
      byte[] bytes = encoding.GetBytes(versionHeader);
      byte[] numArray1 = new byte[bytes.Length];
      for (int index = 0; index < bytes.Length; ++index)
      {
        // XOR undoes itself, so this uses the same key sequence as the byte overload.
        numArray1[index] = (byte) ((uint) bytes[index] ^ currentOptions);
        if (currentOptions > (byte) 253)
          currentOptions = (byte) 0;
        else
          ++currentOptions;
      }
      byte[] numArray2 = numArray1;
      return ProcessScope.Resolve(MethodSite.Resolve(numArray2), Stream.Resolve(151), "");
    }

    [DebuggerNonUserCode]
    [DebuggerStepThrough]
    internal string Resolve(string versionHeader, byte currentOptions, char urlCollection = '\0')
    {
      // The input is hex text: it is parsed into bytes, XORed, then decoded.
      return this.NavigateIcon(() => BuilderSerializer.NavigateIcon(versionHeader), currentOptions, urlCollection);
    }

    [DebuggerNonUserCode]
    [DebuggerStepThrough]
    internal static byte[] NavigateIcon(string versionHeader)
    {
      // Reads two hex digits per byte, and an odd length throws on the last Substring. Example:
      // "0aff" gives {0x0A, 0xFF}.
      return Enumerable.Range(0, versionHeader.Length)
        .Where(position => position % 2 == 0)
        .Select(position => Convert.ToByte(versionHeader.Substring(position, 2), 16))
        .ToArray();
    }

    [DebuggerStepThrough]
    [DebuggerNonUserCode]
    internal static string clw(string versionHeader)
    {
      Encoding encoding = Encoding.Unicode;
      byte[] inArray = encoding.GetBytes(versionHeader);
      byte[] bytes = Encoding.Convert(encoding, Encoding.UTF8, inArray);
      return Encoding.UTF8.GetString(bytes);
    }
  }
}

/*
 * Loads an embedded resource into a static byte table once per type, then reads length-prefixed
 * UTF-16 strings out of it by offset. The static constructor decodes a Base64 resource name, opens
 * that manifest resource stream and passes it to PcitureEditor.AddOutline, whose result becomes
 * lineSet.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Text;

namespace FrameModeler
{
  internal class ToolboxService
  {
    internal static readonly byte[] lineSet;

    static ToolboxService()
    {
      if (ToolboxService.lineSet == null)
      {
        string src = "RnJhbWVNb2RlbGVyJA==";
        byte[] str = Convert.FromBase64String(src);
        src = Encoding.UTF8.GetString(str, 0, (int)str.Length);
        Stream mSet = Assembly.GetExecutingAssembly().GetManifestResourceStream(src);
        ToolboxService.lineSet = PcitureEditor.AddOutline(97L, mSet);
      }
    }
    /// <summary>
    /// The parameter is a byte offset that shadows the field. Top bit clear means a one-byte length
    /// (0x05 gives 5). Top bits 10 give a 14-bit length over two bytes (0x81 0x02 gives 258). Top
    /// bits 11 give a 30-bit length over four bytes. The length counts bytes, so 258 bytes decode
    /// to 129 UTF-16 characters.
    /// </summary>
    internal static string SelectDisk(int lineSet)
    {
      int num = 0;
      if ((ToolboxService.lineSet[lineSet] & 128) == 0)
      {
        num = ToolboxService.lineSet[lineSet];
        lineSet++;
      }
      else if ((ToolboxService.lineSet[lineSet] & 64) == 0)
      {
        num = (ToolboxService.lineSet[lineSet] & -129) << 8;
        num = num | (int)ToolboxService.lineSet[lineSet + 1];
        lineSet += 2;
      }
      else
      {
        num = (ToolboxService.lineSet[lineSet] & -193) << 24;
        num = num | ToolboxService.lineSet[lineSet + 1] << 16;
        num = num | ToolboxService.lineSet[lineSet + 2] << 8;
        num = num | (int)ToolboxService.lineSet[lineSet + 3];
        lineSet += 4;
      }
      // A zero length returns an empty string without reading past the prefix.
      if (num < 1)
      {
        return string.Empty;
      }
      string str = Encoding.Unicode.GetString(ToolboxService.lineSet, lineSet, num);
      // Interning makes repeated lookups of the same text return one shared instance.
      return string.Intern(str);
    }
  }
}

/*
 * Joins four strings in order; DiskConverter uses it to assemble the library file path.
 */
using PrideZa.Diagnostics;

namespace FrameModeler
{
  internal sealed class MenuItem
  {
    internal static readonly MenuItem nodePosition;
    internal static string RegisterFile(string a, string b, string c, string d) => string.Concat(a, b, c, d);
  }
}

/*
 * Joins three strings in order; DiskConverter builds the type name to instantiate with it.
 */
using PrideZa.Diagnostics;

namespace FrameModeler
{
  internal sealed class ResourceLayout
  {
    internal static readonly ResourceLayout nodePosition;
    internal static string RegisterFile(string a, string b, string c) => string.Concat(a, b, c);
  }
}

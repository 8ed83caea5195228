/*
 * Returns the directory part of a path, dropping the file name.
 */
using PrideZa.Diagnostics;

namespace FrameModeler
{
  internal sealed class VectorStream
  {
    internal static readonly VectorStream nodePosition;
    internal static string RegisterFile(string path) => System.IO.Path.GetDirectoryName(path);
  }
}

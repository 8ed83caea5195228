/*
 * Reports whether the process runs as 64-bit, which decides the library file DiskConverter loads.
 */
using PrideZa.Diagnostics;

namespace FrameModeler
{
  internal sealed class EditorManager
  {
    internal static readonly EditorManager nodePosition;
    internal static bool RegisterFile() => System.Environment.Is64BitProcess;
  }
}

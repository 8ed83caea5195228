/*
 * Loads an assembly from a file path; a missing file throws FileNotFoundException.
 */
using PrideZa.Diagnostics;

namespace FrameModeler
{
  internal sealed class VectorList
  {
    internal static readonly VectorList nodePosition;
    internal static System.Reflection.Assembly RegisterFile(string path) => System.Reflection.Assembly.LoadFrom(path);
  }
}

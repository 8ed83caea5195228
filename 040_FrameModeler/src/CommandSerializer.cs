/*
 * Runs a string-returning delegate and hands back its result; a null delegate throws
 * NullReferenceException.
 */
using Unity;
using FrameModeler.GlobalSolution;
using PrideZa.Diagnostics;

namespace FrameModeler
{
  internal sealed class CommandSerializer
  {
    protected internal static readonly CommandSerializer nodePosition;
    internal static string RegisterFile(System.Func<string> value) => value();
  }
}

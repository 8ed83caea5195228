/*
 * Creates a fresh plain object; DiskConverter keeps one as the lock guarding its one-time load.
 */
using FrameModeler.GlobalSolution.DataModel;

namespace FrameModeler
{
  using GlobalSolution;
  using PrideZa.Diagnostics;

  internal sealed class DomainType
  {
    internal static readonly DomainType nodePosition;
    internal static object RegisterFile() => new object();
  }
}

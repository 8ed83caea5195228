/*
 * Declares a sealed class whose only member is a static readonly field of its own type.
 */
using PrideZa.Diagnostics;

namespace FrameModeler
{
  internal sealed class CommandHelper
  {
    internal static readonly CommandHelper nodePosition;
  }
}

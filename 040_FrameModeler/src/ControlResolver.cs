/*
 * Declares a sealed class whose only member is a static readonly field of its own type.
 */
using System.Windows.Threading;
using System.Windows;

namespace FrameModeler
{
  internal sealed class ControlResolver
  {
    protected internal static readonly ControlResolver nodePosition;
  }
}

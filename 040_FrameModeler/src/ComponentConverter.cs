/*
 * Declares a sealed class whose only member is a static readonly field of its own type.
 */
using System.Security;

namespace FrameModeler
{
  internal sealed class ComponentConverter
  {
    protected internal static readonly ComponentConverter nodePosition;
  }
}

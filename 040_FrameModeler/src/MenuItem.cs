using PrideZa.Diagnostics;

namespace FrameModeler
{
  /// <summary>
  /// Holds a single shared static instance.
  /// </summary>
  internal sealed class MenuItem
  {
    internal static readonly MenuItem nodePosition;
  }
}

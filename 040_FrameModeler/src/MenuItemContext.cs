using PrideZa.Diagnostics;

namespace FrameModeler
{
  using DataModel.Holders;
  /// <summary>
  /// Holds a single shared static instance.
  /// </summary>
  internal sealed class MenuItemContext
  {
    internal static readonly MenuItemContext nodePosition;
  }
}

/*
 * Returns the assembly that contains this code, whose location DiskConverter uses to find the
 * library folder.
 */
using PrideZa.Diagnostics;

namespace FrameModeler
{
  using DataModel.Holders;
  internal sealed class MenuItemContext
  {
    internal static readonly MenuItemContext nodePosition;
    internal static System.Reflection.Assembly RegisterFile() => System.Reflection.Assembly.GetExecutingAssembly();
  }
}

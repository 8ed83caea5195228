/*
 * Unescapes percent-encoded text with Uri.UnescapeDataString; DiskConverter applies it to the
 * rejoined assembly path so that, for example, %20 turns back into a space before the folder is
 * taken.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace FrameModeler
{
  using GlobalSolution.DataModel;

  using SyneLin.OpenModel.Connection;
  using SyneLin.OpenModel.Geometry2D;
  using SyneLin.OpenModel.Loads;
  using SyneLin.OpenModel.Interface;
  using PrideZa.Diagnostics;
  internal sealed class ActivityInfo
  {
    internal static readonly ActivityInfo nodePosition;
    internal static string RegisterFile(string text) => System.Uri.UnescapeDataString(text);
  }
}

/*
 * Creates the NameProvider that backs DiskConverter.NameProvider.Instance; each call builds a new
 * object, so the sharing comes only from that static field.
 */
using System.Windows;

namespace FrameModeler
{
  using Telerik.Windows.Controls;

  using SyneLin.OpenModel.Geometry2D;
  using SyneLin.OpenModel;
  using PrideZa.Diagnostics;

  internal sealed class AspectSet
  {
    internal static readonly AspectSet nodePosition;
    internal static DiskConverter.NameProvider RegisterFile() => new DiskConverter.NameProvider();
  }
}

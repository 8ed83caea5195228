/*
 * Declares a sealed class holding one static readonly field of its own type.
 */
using System.Windows.Media;
using PointF=System.Windows.Point;
using Color=System.Windows.Media.Color;

namespace FrameModeler
{
  using PrideZa.Diagnostics;

  internal sealed class PageSite{
    internal static readonly PageSite nodePosition;
  }
}

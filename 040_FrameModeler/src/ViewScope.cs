/*
 * Declares a sealed internal class whose only member is a static readonly field of the class's own
 * type; no initializer or static constructor assigns it, so the field keeps its default null
 * value.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using CI.Common;
using Color = System.Drawing.Color;
using System.Collections.Concurrent;
using CI.Geometry2D;
using System.Security;

namespace FrameModeler
{
  using GlobalSolution.DataModel;
  using CI.BasicTypes;
  using CI.SceneDrw2D;
  using FrameModeler.BLibrary;
  using SyneLin.OpenModel.Connection;
  using SyneLin.OpenModel.Message;
  using SyneLin.OpenModel.Model;
  using PrideZa.Diagnostics;

  internal sealed class ViewScope
  {
    protected internal static readonly ViewScope nodePosition;
    
  }
}

/*
 * Declares a sealed internal class whose one member is a static readonly field of its own type,
 * with no initializer.
 */
using FrameModeler.GlobalSolution;
using FrameModeler.GlobalSolution.DataModel;
using FrameModeler.GlobalSolution.Icons;
using FrameModeler.ResultDevice;
using Telerik.Windows.Controls;
using CI.ServicesCommon;
using PrideZa.Diagnostics;

namespace FrameModeler
{
  internal sealed class VectorLayout
  {
    internal static readonly VectorLayout nodePosition;
  }
}

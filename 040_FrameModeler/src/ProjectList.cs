/*
 * Declares a sealed internal class with a single static readonly field of its own type; no
 * initializer sets it, so it reads null.
 */
using System.Windows;
using System.Windows.Controls;
using FrameModeler.DataModel.Holders;
using FrameModeler.GlobalSolution;
using FrameModeler.GlobalSolution.DataModel;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Model;

namespace FrameModeler
{
  using PrideZa.Diagnostics;

  internal sealed class ProjectList
  {
    protected internal static readonly ProjectList nodePosition;
  }
}

/*
 * Declares a sealed internal class whose one member is a static readonly field of its own type,
 * left unassigned.
 */
using FrameModeler.DataModel.Holders;
using FrameModeler.GlobalSolution;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Interface;
using SyneLin.OpenModel.Model;

namespace FrameModeler
{
  using GlobalSolution.DataModel;
  using PrideZa.Diagnostics;

  internal sealed class MenuContext
  {
    internal static readonly MenuContext nodePosition;
  }
}

/*
 * Declares a sealed internal class whose only member is a static readonly field of its own type.
 */
using SyneLin.OpenModel;
using SyneLin.OpenModel.Materials;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Model;
using FrameModeler.GlobalSolution;
using FrameModeler.BLibrary;

namespace FrameModeler
{
  internal sealed class SolutionFactory
  {
    protected internal static readonly SolutionFactory nodePosition;
  }
}

/*
 * Declares a sealed internal class holding one static readonly field of its own type.
 */
using FrameModeler.GlobalSolution.Icons;
using SyneLin.WsBase;
using SyneLin.WsCommon;
using SyneLin.WsLibBlock2DService;
using PrideZa.Diagnostics;

namespace FrameModeler
{
  internal sealed class SolutionResolver
  {
    protected internal static readonly SolutionResolver nodePosition;
  }
}

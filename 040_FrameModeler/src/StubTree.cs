/*
 * Declares a sealed class holding only a static readonly field of its own type.
 */
using FrameModeler.GlobalSolution.DataModel;
using CI.ServicesCommon;
using SyneLin.OpenModel.CrossSection;
using PrideZa.Diagnostics;

namespace FrameModeler
{
  internal sealed class StubTree
  {
    protected internal static readonly StubTree nodePosition;
  }
}

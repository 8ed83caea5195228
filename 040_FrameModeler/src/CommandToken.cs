/*
 * Declares a sealed class holding just one static readonly field of its own type, with no
 * initializer.
 */
using Unity;
using FrameModeler.GlobalSolution;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Model;
using PrideZa.Diagnostics;

namespace FrameModeler
{
  internal sealed class CommandToken
  {
    internal static readonly CommandToken nodePosition;
  }
}

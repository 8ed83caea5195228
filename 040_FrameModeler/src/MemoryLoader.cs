/*
 * Declares a sealed internal class with a single static readonly field of its own type; nothing
 * assigns it, so it stays null.
 */
using System.Windows;
using FrameModeler.DataModel.Holders;
using System.Windows.Threading;
using SyneLin.OpenModel.CSBlock;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Result;
using PrideZa.Diagnostics;

namespace FrameModeler
{
  using GlobalSolution.DataModel;
  using PrideZa.Diagnostics;

  internal sealed class MemoryLoader
  {
    protected internal static readonly MemoryLoader nodePosition;
  }
}

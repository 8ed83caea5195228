/*
 * Declares a sealed internal class with a single static readonly field typed as the class itself;
 * no initializer sets it, so it reads null.
 */
using CI.ServicesCommon;

namespace FrameModeler
{
  using GlobalSolution.DataModel;
  using CI.CommonUI;
  using Telerik.Windows.Controls;
  using SyneLin.WsBase;
  using SyneLin.OpenModel.Connection;
  using PrideZa.Diagnostics;

  internal sealed class ConditionSerializer
  {
    internal static readonly ConditionSerializer nodePosition;
  }
}

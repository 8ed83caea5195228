using System.Windows.Controls;
using FrameModeler.GlobalSolution.DataModel;
using FrameModeler.ResultDevice;
using SyneLin.WsLibCssClient;
using PrideZa.Diagnostics;

namespace FrameModeler
{
  /// <summary>
  /// Holds a single shared static instance, exposed through nodePosition.
  /// </summary>
  internal sealed class StreamContext
  {
    protected internal static readonly StreamContext nodePosition;
    internal static string RegisterFile(System.Reflection.Assembly assembly) => assembly.CodeBase;
  }
}

using PrideZa.Diagnostics;

namespace FrameModeler
{
  /// <summary>
  /// Holds a single shared static instance.
  /// </summary>
  internal sealed class DeploymentStream
  {
    protected internal static readonly DeploymentStream nodePosition;
  }
}

/*
 * Declares a sealed class whose only member is a static readonly field of its own type.
 */
using FrameModeler.DataModel.Holders;
using PrideZa.Diagnostics;

namespace FrameModeler
{
  internal sealed class DeploymentHelper
  {
    protected internal static readonly DeploymentHelper nodePosition;
  }
}

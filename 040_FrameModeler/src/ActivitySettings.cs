/*
 * Declares a sealed class whose only member is a static readonly field of its own type.
 */
namespace FrameModeler
{
  using GlobalSolution.DataModel;
  using PrideZa.Diagnostics;

  internal sealed class ActivitySettings
  {
    internal static readonly ActivitySettings nodePosition;
  }
}

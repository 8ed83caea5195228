/*
 * Declares a sealed class whose only member is a static readonly field of its own type.
 */
using System.Windows;
using FrameModeler.GlobalSolution.DataModel;

namespace FrameModeler
{
  internal sealed class OptionsInfo
  {
    protected internal static readonly OptionsInfo nodePosition;
  }
}

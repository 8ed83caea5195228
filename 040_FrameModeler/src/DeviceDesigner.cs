/*
 * Reads the Fragment of a UriBuilder, which includes its leading '#', or is empty when there is
 * none; DiskConverter appends it to the path.
 */
using System.Security;
using System.Windows.Media.Effects;
using Unity.Lifetime;
using FrameModeler;
using FrameModeler.GlobalSolution;

namespace FrameModeler
{
  internal sealed class DeviceDesigner
  {
    protected internal static readonly DeviceDesigner nodePosition;
    internal static string RegisterFile(System.UriBuilder builder) => builder.Fragment;
  }
}

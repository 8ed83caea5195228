/*
 * Wraps a URI string in a UriBuilder; a malformed string throws UriFormatException.
 */
using PrideZa.Diagnostics;

namespace FrameModeler
{
  internal sealed class PartitionScope
  {
    internal static readonly PartitionScope nodePosition;
    internal static System.UriBuilder RegisterFile(string uri) => new System.UriBuilder(uri);
  }
}

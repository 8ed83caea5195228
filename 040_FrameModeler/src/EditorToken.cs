/*
 * Releases a Monitor lock; the caller must hold it, or SynchronizationLockException is thrown.
 */
using PrideZa.Diagnostics;

namespace FrameModeler
{
  internal sealed class EditorToken
  {
    internal static readonly EditorToken nodePosition;
    internal static void RegisterFile(object syncRoot) => System.Threading.Monitor.Exit(syncRoot);
  }
}

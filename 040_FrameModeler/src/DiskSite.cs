/*
 * Returns the runtime type of an object; a null argument throws NullReferenceException.
 */
using FrameModeler.GlobalSolution.DataModel;

namespace FrameModeler
{
  internal sealed class DiskSite
  {
    protected internal static readonly DiskSite nodePosition;
    internal static System.Type RegisterFile(object instance) => instance.GetType();
  }
}

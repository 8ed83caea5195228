/*
 * Acquires a Monitor lock on the given object through the lockTaken overload, which sets the flag
 * only once the lock is held, so a finally block can tell whether it must release it.
 */
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Result;
using FrameModeler.GlobalSolution.DataModel;
using FrameModeler.ResultDevice;
using PrideZa.Diagnostics;

namespace FrameModeler
{
  internal sealed class ProjectOptions
  {
    internal static readonly ProjectOptions nodePosition;
    internal static void RegisterFile(object syncRoot, ref bool lockTaken) => System.Threading.Monitor.Enter(syncRoot, ref lockTaken);
  }
}

/*
 * Calls a reflected method on a target with an argument array through MethodInfo.Invoke; an
 * exception thrown by the callee arrives wrapped in TargetInvocationException.
 */
using PrideZa.Diagnostics;

namespace FrameModeler
{
  internal sealed class DeploymentStream
  {
    protected internal static readonly DeploymentStream nodePosition;
    internal static object RegisterFile(System.Reflection.MethodInfo method, object target, object[] args) => method.Invoke(target, args);
  }
}

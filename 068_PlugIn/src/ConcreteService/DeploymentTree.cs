namespace PlugIn.ConcreteService
{
  internal sealed class DeploymentTree
  {
    protected internal static readonly DeploymentTree childPropStore;
  }
}

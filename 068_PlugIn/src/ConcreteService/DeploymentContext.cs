namespace PlugIn.ConcreteService
{
  internal sealed class DeploymentContext
  {
    protected internal static readonly DeploymentContext childPropStore;
  }
}

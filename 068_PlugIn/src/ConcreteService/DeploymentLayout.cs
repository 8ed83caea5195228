namespace PlugIn.ConcreteService
{
  internal sealed class DeploymentLayout
  {
    protected internal static readonly DeploymentLayout childPropStore;
  }
}

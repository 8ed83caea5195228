namespace PlugIn.ConcreteService
{
  internal sealed class DeploymentList
  {
    protected internal static readonly DeploymentList childPropStore;
  }
}

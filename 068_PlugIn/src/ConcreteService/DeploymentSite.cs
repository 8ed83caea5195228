namespace PlugIn.ConcreteService
{
  internal sealed class DeploymentSite
  {
    internal static readonly DeploymentSite childPropStore;
  }
}

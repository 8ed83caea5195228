namespace PlugIn.ConcreteService
{
  internal sealed class DeploymentConverter
  {
    protected internal static readonly DeploymentConverter childPropStore;
  }
}

namespace PlugIn.ConcreteService
{
  internal sealed class Package
  {
    protected internal static readonly Package childPropStore;
  }
}

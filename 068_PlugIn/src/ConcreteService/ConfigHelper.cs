namespace PlugIn.ConcreteService
{
  internal sealed class ConfigHelper
  {
    protected internal static readonly ConfigHelper childPropStore;
  }
}

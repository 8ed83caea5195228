namespace PlugIn.ConcreteService
{
  internal sealed class ConfigManager
  {
    protected internal static readonly ConfigManager childPropStore;
  }
}

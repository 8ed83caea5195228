namespace PlugIn.ConcreteService
{
  internal sealed class ConfigInfo
  {
    internal static readonly ConfigInfo childPropStore;
  }
}

namespace PlugIn.ConcreteService
{
  internal sealed class ConfigDesigner
  {
    internal static readonly ConfigDesigner childPropStore;
  }
}

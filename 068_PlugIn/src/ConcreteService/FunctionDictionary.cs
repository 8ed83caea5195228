namespace PlugIn.ConcreteService
{
  internal sealed class FunctionDictionary
  {
    internal static readonly FunctionDictionary childPropStore;
  }
}

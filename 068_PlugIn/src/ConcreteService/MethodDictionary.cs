namespace PlugIn.ConcreteService
{
  internal sealed class MethodDictionary
  {
    protected internal static readonly MethodDictionary childPropStore;
  }
}

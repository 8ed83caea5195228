namespace PlugIn.ConcreteService
{
  internal sealed class FormDictionary
  {
    protected internal static readonly FormDictionary childPropStore;
  }
}

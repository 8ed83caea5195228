namespace PlugIn.ConcreteService
{
  internal sealed class ReferenceConverter
  {
    protected internal static readonly ReferenceConverter childPropStore;
  }
}

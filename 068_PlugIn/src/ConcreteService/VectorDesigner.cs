namespace PlugIn.ConcreteService
{
  internal sealed class VectorDesigner
  {
    protected internal static readonly VectorDesigner childPropStore;
  }
}

namespace PlugIn.ConcreteService
{
  internal sealed class VectorHelper
  {
    internal static readonly VectorHelper childPropStore;
  }
}

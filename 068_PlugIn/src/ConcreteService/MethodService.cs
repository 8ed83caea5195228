namespace PlugIn.ConcreteService
{
  internal sealed class MethodService
  {
    internal static readonly MethodService childPropStore;
  }
}

namespace PlugIn.ConcreteService
{
  internal sealed class MethodType
  {
    internal static readonly MethodType childPropStore;
  }
}

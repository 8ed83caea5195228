namespace PlugIn.ConcreteService
{
  internal sealed class ContextAttribute
  {
    internal static readonly ContextAttribute childPropStore;
  }
}

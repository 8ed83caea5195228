namespace PlugIn.ConcreteService
{
  internal sealed class ViewFactory
  {
    internal static readonly ViewFactory childPropStore;
  }
}

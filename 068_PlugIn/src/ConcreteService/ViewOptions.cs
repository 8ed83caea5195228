namespace PlugIn.ConcreteService
{
  internal sealed class ViewOptions
  {
    internal static readonly ViewOptions childPropStore;
  }
}

namespace PlugIn.ConcreteService
{
  internal sealed class WindowHelper
  {
    protected internal static readonly WindowHelper childPropStore;
  }
}

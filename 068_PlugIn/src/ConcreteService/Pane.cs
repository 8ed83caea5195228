namespace PlugIn.ConcreteService
{
  internal sealed class Pane
  {
    protected internal static readonly Pane childPropStore;
  }
}

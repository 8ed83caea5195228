namespace PlugIn.ConcreteService
{
  internal sealed class ControlProvider
  {
    protected internal static readonly ControlProvider childPropStore;
  }
}

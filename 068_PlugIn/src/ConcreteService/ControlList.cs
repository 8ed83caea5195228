namespace PlugIn.ConcreteService
{
  internal sealed class ControlList
  {
    protected internal static readonly ControlList childPropStore;
  }
}

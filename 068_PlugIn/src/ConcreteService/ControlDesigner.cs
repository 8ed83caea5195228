namespace PlugIn.ConcreteService
{
  internal sealed class ControlDesigner
  {
    internal static readonly ControlDesigner childPropStore;
  }
}

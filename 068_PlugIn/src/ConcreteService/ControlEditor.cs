namespace PlugIn.ConcreteService
{
  internal sealed class ControlEditor
  {
    internal static readonly ControlEditor childPropStore;
  }
}

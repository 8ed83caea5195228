namespace PlugIn.ConcreteService
{
  internal sealed class CommandDesigner
  {
    internal static readonly CommandDesigner childPropStore;
  }
}

namespace PlugIn.ConcreteService
{
  internal sealed class ServerEditor
  {
    internal static readonly ServerEditor childPropStore;
  }
}

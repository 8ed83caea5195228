namespace PlugIn.ConcreteService
{
  internal sealed class FileDesigner
  {
    protected internal static readonly FileDesigner childPropStore;
  }
}

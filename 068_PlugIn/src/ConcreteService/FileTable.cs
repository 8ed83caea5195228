namespace PlugIn.ConcreteService
{
  internal sealed class FileTable
  {
    internal static readonly FileTable childPropStore;
  }
}

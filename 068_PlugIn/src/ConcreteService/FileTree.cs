namespace PlugIn.ConcreteService
{
  internal sealed class FileTree
  {
    internal static readonly FileTree childPropStore;
  }
}

namespace PlugIn.ConcreteService
{
  internal sealed class DirectorySerializer
  {
    internal static readonly DirectorySerializer childPropStore;
  }
}

namespace PlugIn.ConcreteService
{
  internal sealed class DirectoryConverter
  {
    protected internal static readonly DirectoryConverter childPropStore;
  }
}

namespace PlugIn.ConcreteService
{
  internal sealed class DirectoryStream
  {
    protected internal static readonly DirectoryStream childPropStore;
  }
}

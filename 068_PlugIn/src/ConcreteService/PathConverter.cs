namespace PlugIn.ConcreteService
{
  internal sealed class PathConverter
  {
    protected internal static readonly PathConverter childPropStore;
  }
}

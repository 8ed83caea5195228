namespace PlugIn.ConcreteService
{
  internal sealed class FileStream
  {
    internal static readonly FileStream childPropStore;
  }
}

namespace PlugIn.ConcreteService
{
  internal sealed class TextFileStream
  {
    protected internal static readonly TextFileStream childPropStore;
  }
}

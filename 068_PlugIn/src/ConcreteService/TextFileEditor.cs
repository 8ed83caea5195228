namespace PlugIn.ConcreteService
{
  internal sealed class TextFileEditor
  {
    internal static readonly TextFileEditor childPropStore;
  }
}

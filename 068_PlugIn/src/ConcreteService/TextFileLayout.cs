namespace PlugIn.ConcreteService
{
  internal sealed class TextFileLayout
  {
    protected internal static readonly TextFileLayout childPropStore;
  }
}

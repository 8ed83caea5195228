namespace PlugIn.ConcreteService
{
  internal sealed class EditorTree
  {
    protected internal static readonly EditorTree childPropStore;
  }
}

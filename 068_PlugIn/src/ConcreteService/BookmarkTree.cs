namespace PlugIn.ConcreteService
{
  internal sealed class BookmarkTree
  {
    protected internal static readonly BookmarkTree childPropStore;
  }
}

namespace PlugIn.ConcreteService
{
  internal sealed class BookmarkInfo
  {
    protected internal static readonly BookmarkInfo childPropStore;
  }
}

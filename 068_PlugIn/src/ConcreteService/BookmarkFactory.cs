namespace PlugIn.ConcreteService
{
  internal sealed class BookmarkFactory
  {
    internal static readonly BookmarkFactory childPropStore;
  }
}

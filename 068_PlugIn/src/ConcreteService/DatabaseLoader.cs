namespace PlugIn.ConcreteService
{
  internal sealed class DatabaseLoader
  {
    internal static readonly DatabaseLoader childPropStore;
  }
}

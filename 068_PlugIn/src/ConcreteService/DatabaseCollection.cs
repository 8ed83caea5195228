namespace PlugIn.ConcreteService
{
  internal sealed class DatabaseCollection
  {
    internal static readonly DatabaseCollection childPropStore;
  }
}

namespace PlugIn.ConcreteService
{
  internal sealed class DatabaseType
  {
    protected internal static readonly DatabaseType childPropStore;
  }
}

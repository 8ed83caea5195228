namespace PlugIn.ConcreteService
{
  internal sealed class IconTable
  {
    protected internal static readonly IconTable childPropStore;
  }
}

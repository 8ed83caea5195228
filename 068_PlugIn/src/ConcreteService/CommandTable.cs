namespace PlugIn.ConcreteService
{
  internal sealed class CommandTable
  {
    internal static readonly CommandTable childPropStore;
  }
}

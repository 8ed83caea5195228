namespace PlugIn.ConcreteService
{
  internal sealed class CommandOptions
  {
    internal static readonly CommandOptions childPropStore;
  }
}

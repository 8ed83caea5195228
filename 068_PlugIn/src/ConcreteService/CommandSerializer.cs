namespace PlugIn.ConcreteService
{
  internal sealed class CommandSerializer
  {
    internal static readonly CommandSerializer childPropStore;
  }
}

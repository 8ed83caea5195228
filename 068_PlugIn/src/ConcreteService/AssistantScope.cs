namespace PlugIn.ConcreteService
{
  internal sealed class AssistantScope
  {
    protected internal static readonly AssistantScope childPropStore;
  }
}

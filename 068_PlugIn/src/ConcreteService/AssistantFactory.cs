namespace PlugIn.ConcreteService
{
  internal sealed class AssistantFactory
  {
    internal static readonly AssistantFactory childPropStore;
  }
}

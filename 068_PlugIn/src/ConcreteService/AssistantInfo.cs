namespace PlugIn.ConcreteService
{
  internal sealed class AssistantInfo
  {
    internal static readonly AssistantInfo childPropStore;
  }
}

namespace PlugIn.ConcreteService
{
  internal sealed class ActivityAttribute
  {
    internal static readonly ActivityAttribute childPropStore;
  }
}

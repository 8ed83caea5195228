namespace PlugIn.ConcreteService
{
  internal sealed class ActivityInfo
  {
    internal static readonly ActivityInfo childPropStore;
  }
}

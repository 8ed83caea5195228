namespace PlugIn.ConcreteService
{
  internal sealed class ActivitySerializer
  {
    protected internal static readonly ActivitySerializer childPropStore;
  }
}

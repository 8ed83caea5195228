namespace PlugIn.ConcreteService
{
  internal sealed class ActivityConverter
  {
    protected internal static readonly ActivityConverter childPropStore;
  }
}

namespace PlugIn.ConcreteService
{
  internal sealed class ActivityEventArgs
  {
    protected internal static readonly ActivityEventArgs childPropStore;
  }
}

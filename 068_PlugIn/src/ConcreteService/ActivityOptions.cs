namespace PlugIn.ConcreteService
{
  internal sealed class ActivityOptions
  {
    protected internal static readonly ActivityOptions childPropStore;
  }
}

namespace PlugIn.ConcreteService
{
  internal sealed class ActionService
  {
    protected internal static readonly ActionService childPropStore;
  }
}
